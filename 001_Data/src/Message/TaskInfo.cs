/*
 * Protobuf-net contract for one task: an int id, a finished flag and a repeated int list.
 * TaskNotice.TaskList uses it as its element type.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TaskInfo")]
	[Serializable]
	public class TaskInfo : IExtensible
	{
		public TaskInfo() {}
		
		private int _taskId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"taskId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int taskId
		{
			get { return _taskId; }
			set { _taskId = value; }
		}
		private bool _isFinished = default(bool);
		/// <summary>
		/// False is the DefaultValue, so only a true flag is written to the wire.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"isFinished", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isFinished
		{
			get { return _isFinished; }
			set { _isFinished = value; }
		}
		/// <summary>
		/// Repeated ints under tag 3, exposed read-only. Deserializing appends the values, and
		/// without packing each one is written as its own tagged entry.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _rateList = new System.Collections.Generic.List<int>();
		[ProtoMember(3, Name=@"rateList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> rateList
		{
			get { return _rateList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
