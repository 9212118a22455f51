/*
 * Reports a change to one city: its number, whether it was added, modified or removed, and
 * optionally the City data under tag 3. The nested MsgID constant is 800117.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityChangeNotice")]
	[Serializable]
	public class CityChangeNotice : IExtensible
	{
		public CityChangeNotice() {}
		
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		/// <summary>
		/// Defaults to add, the zero value, so an add notice writes no tag 2, and a reader that
		/// finds none treats the change as an add.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Null by default and left out when null, so a reader must check it for null before using
		/// it.
		/// </summary>
		private City _City = null;
		[ProtoMember(3, IsRequired = false, Name=@"City", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public City City
		{
			get { return _City; }
			set { _City = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800117)]
			eMsgID = 800117
		}
	}
}
