/*
 * Request with one required string, des, numbered 101103; ResPersonalDes, numbered 101104, carries
 * a result flag and a des string back.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqPersonalDes")]
	[Serializable]
	public class ReqPersonalDes : IExtensible
	{
		public ReqPersonalDes() {}
		
		/// <summary>
		/// Strings go on the wire as UTF-8 bytes after a varint length.
		/// </summary>
		private string _des;
		[ProtoMember(1, IsRequired = true, Name=@"des", DataFormat = DataFormat.Default)]
		public string des
		{
			get { return _des; }
			set { _des = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101103)]
			eMsgID = 101103
		}
	}
}
