/*
 * Sends a single MallCardInfo as a protobuf-net notice, tagged with its own nested MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MallCardNotice")]
	[Serializable]
	public class MallCardNotice : IExtensible
	{
		public MallCardNotice() {}
		
		/// <summary>
		/// info defaults to null and is not written when null, so a reader must handle a notice
		/// whose info is null.
		/// </summary>
		private MallCardInfo _info = null;
		[ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public MallCardInfo info
		{
			get { return _info; }
			set { _info = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114102)]
			eMsgID = 114102
		}
	}
}
