/*
 * A protobuf-net request with message number 101161 that carries a user id, a star id and a nested
 * RectPoint message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqMapRefresh")]
	[Serializable]
	public class ReqMapRefresh : IExtensible
	{
		public ReqMapRefresh() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private int _starId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// The nested message defaults to null and is written only when set, as a length-prefixed
		/// submessage. A receiver that gets no field 3 sees null, not an empty RectPoint.
		/// </summary>
		private RectPoint _rectPoint = null;
		[ProtoMember(3, IsRequired = false, Name=@"rectPoint", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public RectPoint rectPoint
		{
			get { return _rectPoint; }
			set { _rectPoint = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101161)]
			eMsgID = 101161
		}
	}
}
