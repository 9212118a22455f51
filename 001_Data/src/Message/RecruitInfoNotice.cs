/*
 * Sends a DataHandleType together with a list of RecruitInfo entries under message number 800132.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RecruitInfoNotice")]
	[Serializable]
	public class RecruitInfoNotice : IExtensible
	{
		public RecruitInfoNotice() {}
		
		/// <summary>
		/// add is both the initializer and the DefaultValue, so it is never written and a notice
		/// without field 1 reads back as add.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// An empty list writes nothing, so together with a type of add the notice can arrive with
		/// no fields at all.
		/// </summary>
		private readonly System.Collections.Generic.List<RecruitInfo> _recruitInfo = new System.Collections.Generic.List<RecruitInfo>();
		[ProtoMember(2, Name=@"recruitInfo", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<RecruitInfo> recruitInfo
		{
			get { return _recruitInfo; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800132)]
			eMsgID = 800132
		}
	}
}
