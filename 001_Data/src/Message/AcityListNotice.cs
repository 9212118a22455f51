/*
 * Protobuf-net contract for a notice carrying a list of Activity records plus a DataHandleType
 * that says how to apply them; the nested MsgID enum pairs it with id 800110.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"AcityListNotice")]
	[Serializable]
	public class AcityListNotice : IExtensible
	{
		public AcityListNotice() {}
		
		private DataHandleType _type = DataHandleType.add;
		/// <summary>
		/// A missing type field reads as add, and an add value is left off the wire because it
		/// equals the declared default.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private readonly System.Collections.Generic.List<Activity> _activityList = new System.Collections.Generic.List<Activity>();
		[ProtoMember(2, Name=@"activityList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Activity> activityList
		{
			get { return _activityList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800110)]
			eMsgID = 800110
		}
	}
}
