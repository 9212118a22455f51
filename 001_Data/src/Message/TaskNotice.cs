/*
 * Wire message with a DataHandleType and a list of TaskInfo. A nested MsgID enum holds the value
 * 800140.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TaskNotice")]
	[Serializable]
	public class TaskNotice : IExtensible
	{
		public TaskNotice() {}
		
		/// <summary>
		/// Defaults to DataHandleType.add, which is also the DefaultValue. A notice of type add
		/// omits field 1, and an absent field reads as add.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private readonly System.Collections.Generic.List<TaskInfo> _TaskList = new System.Collections.Generic.List<TaskInfo>();
		[ProtoMember(2, Name=@"TaskList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<TaskInfo> TaskList
		{
			get { return _TaskList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800140)]
			eMsgID = 800140
		}
	}
}
