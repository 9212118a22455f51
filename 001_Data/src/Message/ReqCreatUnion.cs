/*
 * Protobuf-net request that carries a single optional name string, numbered 101148.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCreatUnion")]
	[Serializable]
	public class ReqCreatUnion : IExtensible
	{
		public ReqCreatUnion() {}
		
		/// <summary>
		/// An empty name equals the default and is not serialized, so the receiver cannot
		/// distinguish it from a name that was never set.
		/// </summary>
		private string _name = "";
		[ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101148)]
			eMsgID = 101148
		}
	}
}
