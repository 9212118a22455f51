/*
 * Protobuf-net contract for one union's entry in a ranking: an int rank, an int star id, the union
 * name and a long union id, each optional.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionInfoInRank")]
	[Serializable]
	public class UnionInfoInRank : IExtensible
	{
		public UnionInfoInRank() {}
		
		/// <summary>
		/// Int position. Because 0 is the DefaultValue, rank 0 is not sent and a missing rank also
		/// reads as 0.
		/// </summary>
		private int _rank = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private int _starId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private string _unionName = "";
		[ProtoMember(3, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		/// <summary>
		/// Here unionId sits at tag 4, after the name, while UnionDetailInfo puts it at tag 1. Tags
		/// are per message, so each class must be read with its own contract.
		/// </summary>
		private long _unionId = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
