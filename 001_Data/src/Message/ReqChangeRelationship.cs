/*
 * Protobuf-net request that carries a target union id and a UnionRelationType, numbered 101146.
 * Both fields are optional varints.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqChangeRelationship")]
	[Serializable]
	public class ReqChangeRelationship : IExtensible
	{
		public ReqChangeRelationship() {}
		
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// Peace is the declared default, so choosing peace leaves field 2 out, and an absent field
		/// 2 reads back as peace whatever number peace has in the enum.
		/// </summary>
		private UnionRelationType _type = UnionRelationType.peace;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionRelationType.peace)]
		public UnionRelationType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101146)]
			eMsgID = 101146
		}
	}
}
