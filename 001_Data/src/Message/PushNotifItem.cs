/*
 * Pairs a cId with an isOpen flag as a protobuf message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"PushNotifItem")]
	[Serializable]
	public class PushNotifItem : IExtensible
	{
		public PushNotifItem() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		/// <summary>
		/// isOpen is an int, not a bool, so any value besides 0 and 1 passes through unchanged. A 0
		/// is omitted and is what a reader sees when the field is absent.
		/// </summary>
		private int _isOpen = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"isOpen", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int isOpen
		{
			get { return _isOpen; }
			set { _isOpen = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
