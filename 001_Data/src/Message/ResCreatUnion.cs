/*
 * Returns an optional nested MyUnion message as field 1, under message id 101149.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResCreatUnion")]
	[Serializable]
	public class ResCreatUnion : IExtensible
	{
		public ResCreatUnion() {}
		
		/// <summary>
		/// myUnion is null by default and omitted when null, so a reader that gets no tag 1 sees a
		/// null myUnion.
		/// </summary>
		private MyUnion _myUnion = null;
		[ProtoMember(1, IsRequired = false, Name=@"myUnion", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public MyUnion myUnion
		{
			get { return _myUnion; }
			set { _myUnion = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101149)]
			eMsgID = 101149
		}
	}
}
