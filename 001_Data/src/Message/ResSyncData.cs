/*
 * Sync reply contract that combines a curTime integer, a repeated CityRecruit list and five
 * integer counters (steel, H, water, crystal, leadership) at tags 3 to 7. Every scalar is optional
 * and omitted when 0, so a receiver sees 0 both for an absent field and for a real zero. The
 * recruit list is created empty and filled in place on decode.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResSyncData")]
	[Serializable]
	public class ResSyncData : IExtensible
	{
		public ResSyncData() {}
		
		private int _curTime = default(int);
		/// <summary>
		/// Held as a 32-bit int here, unlike the long used for the same name in ResReconnect, so it
		/// cannot carry values above int.MaxValue.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"curTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int curTime
		{
			get { return _curTime; }
			set { _curTime = value; }
		}
		private readonly System.Collections.Generic.List<CityRecruit> _recruitList = new System.Collections.Generic.List<CityRecruit>();
		[ProtoMember(2, Name=@"recruitList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<CityRecruit> recruitList
		{
			get { return _recruitList; }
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
		/// <summary>
		/// The wire name is "H" as written; protobuf encodes the tag number 4, not the name, so
		/// renaming the property would not change the binary format.
		/// </summary>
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
		private int _leadership = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"leadership", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int leadership
		{
			get { return _leadership; }
			set { _leadership = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101181)]
			eMsgID = 101181
		}
	}
}
