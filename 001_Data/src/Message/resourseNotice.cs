/*
 * Sends coin, token, steel, H, water, crystal and blue values, Rise values for four of them, and a
 * resourceLimit, as one protobuf message of 12 optional ints. Each Rise field pairs by name with a
 * resource on tags 3/7, 4/8, 6/9 and 5/10, and the two sides are not ordered alike. Every field
 * defaults to 0 and is left out at 0. The nested MsgID enum holds the constant 800107 alongside
 * the message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"resourseNotice")]
	[Serializable]
	public class resourseNotice : IExtensible
	{
		public resourseNotice() {}
		
		/// <summary>
		/// When a reader merges this message into an existing instance, an omitted field keeps its
		/// old value, so a 0 sent here cannot overwrite a nonzero value that way. Decoding into a
		/// new instance yields 0.
		/// </summary>
		private int _coin = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"coin", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int coin
		{
			get { return _coin; }
			set { _coin = value; }
		}
		private int _token = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int token
		{
			get { return _token; }
			set { _token = value; }
		}
		private int _steel = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"steel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int steel
		{
			get { return _steel; }
			set { _steel = value; }
		}
		private int _H = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"H", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int H
		{
			get { return _H; }
			set { _H = value; }
		}
		private int _water = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"water", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int water
		{
			get { return _water; }
			set { _water = value; }
		}
		private int _crystal = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"crystal", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int crystal
		{
			get { return _crystal; }
			set { _crystal = value; }
		}
		/// <summary>
		/// steelRise is its own field; nothing here adds it to steel or checks it against
		/// resourceLimit.
		/// </summary>
		private int _steelRise = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"steelRise", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int steelRise
		{
			get { return _steelRise; }
			set { _steelRise = value; }
		}
		private int _HRise = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"HRise", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int HRise
		{
			get { return _HRise; }
			set { _HRise = value; }
		}
		private int _crystalRise = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"crystalRise", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int crystalRise
		{
			get { return _crystalRise; }
			set { _crystalRise = value; }
		}
		private int _waterRise = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"waterRise", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int waterRise
		{
			get { return _waterRise; }
			set { _waterRise = value; }
		}
		/// <summary>
		/// resourceLimit is sent beside the other values but is not applied to them by this class.
		/// A value larger than it is stored and sent unchanged.
		/// </summary>
		private int _resourceLimit = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"resourceLimit", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int resourceLimit
		{
			get { return _resourceLimit; }
			set { _resourceLimit = value; }
		}
		/// <summary>
		/// blue takes tag 12 after resourceLimit and has no Rise field in this message.
		/// </summary>
		private int _blue = default(int);
		[ProtoMember(12, IsRequired = false, Name=@"blue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int blue
		{
			get { return _blue; }
			set { _blue = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		/// <summary>
		/// MsgID is a nested enum with one member, so the constant reads as
		/// resourseNotice.MsgID.eMsgID and casts to 800107.
		/// </summary>
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800107)]
			eMsgID = 800107
		}
	}
}
