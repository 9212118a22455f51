/*
 * Protobuf-net contract for one log line: a long time and a string word, both optional.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionLog")]
	[Serializable]
	public class UnionLog : IExtensible
	{
		public UnionLog() {}
		
		/// <summary>
		/// 0 is the DefaultValue, so a zero time is skipped on write and a missing one reads as 0.
		/// </summary>
		private long _time = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		/// <summary>
		/// Defaults to the empty string, so an empty word is not sent.
		/// </summary>
		private string _word = "";
		[ProtoMember(2, IsRequired = false, Name=@"word", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string word
		{
			get { return _word; }
			set { _word = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
