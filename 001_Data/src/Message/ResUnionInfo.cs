/*
 * Reply contract that wraps one optional UnionDetailInfo sub-message at tag 1, with extension
 * storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResUnionInfo")]
	[Serializable]
	public class ResUnionInfo : IExtensible
	{
		public ResUnionInfo() {}
		
		private UnionDetailInfo _unionInfo = null;
		/// <summary>
		/// Null by default and not written while null, so callers must check it before reading
		/// union details.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"unionInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public UnionDetailInfo unionInfo
		{
			get { return _unionInfo; }
			set { _unionInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101190)]
			eMsgID = 101190
		}
	}
}
