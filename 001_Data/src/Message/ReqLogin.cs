using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101119 that carries eighteen optional fields:
	/// account strings, server and platform numbers, a time value, and device and screen details.
	/// Strings start as empty and numbers as zero, and protobuf-net skips each one while it still
	/// holds that default. The binary format matches fields by their tag number, not by their Name,
	/// so tags 1 to 18 must stay as they are for a receiver to read this message correctly.
	/// </summary>
	[ProtoContract(Name=@"ReqLogin")]
	[Serializable]
	public class ReqLogin : IExtensible
	{
		public ReqLogin() {}
		
		/// <summary>
		/// Fields 1 and 2 are length-prefixed UTF-8 strings. An empty value is left off entirely.
		/// </summary>
		private string _SDKuid = "";
		[ProtoMember(1, IsRequired = false, Name=@"SDKuid", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string SDKuid
		{
			get { return _SDKuid; }
			set { _SDKuid = value; }
		}
		private string _LoginKey = "";
		[ProtoMember(2, IsRequired = false, Name=@"LoginKey", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string LoginKey
		{
			get { return _LoginKey; }
			set { _LoginKey = value; }
		}
		/// <summary>
		/// ServerId and PlatformId are int32 varints, written only when non-zero.
		/// </summary>
		private int _ServerId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"ServerId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int ServerId
		{
			get { return _ServerId; }
			set { _ServerId = value; }
		}
		private int _PlatformId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"PlatformId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int PlatformId
		{
			get { return _PlatformId; }
			set { _PlatformId = value; }
		}
		/// <summary>
		/// LoginTime is a 64-bit varint. Its unit is not fixed by this class.
		/// </summary>
		private long _LoginTime = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"LoginTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long LoginTime
		{
			get { return _LoginTime; }
			set { _LoginTime = value; }
		}
		private string _DeviceType = "";
		[ProtoMember(6, IsRequired = false, Name=@"DeviceType", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string DeviceType
		{
			get { return _DeviceType; }
			set { _DeviceType = value; }
		}
		private string _ActiveCode = "";
		[ProtoMember(7, IsRequired = false, Name=@"ActiveCode", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string ActiveCode
		{
			get { return _ActiveCode; }
			set { _ActiveCode = value; }
		}
		private string _MobileBrand = "";
		[ProtoMember(8, IsRequired = false, Name=@"MobileBrand", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string MobileBrand
		{
			get { return _MobileBrand; }
			set { _MobileBrand = value; }
		}
		private string _MobileModel = "";
		[ProtoMember(9, IsRequired = false, Name=@"MobileModel", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string MobileModel
		{
			get { return _MobileModel; }
			set { _MobileModel = value; }
		}
		private string _IOS = "";
		[ProtoMember(10, IsRequired = false, Name=@"IOS", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string IOS
		{
			get { return _IOS; }
			set { _IOS = value; }
		}
		/// <summary>
		/// Field 11 is the height and field 12 the width. Swapping the tags would swap the two
		/// values for any receiver that keeps the old numbering.
		/// </summary>
		private int _ScreenH = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"ScreenH", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int ScreenH
		{
			get { return _ScreenH; }
			set { _ScreenH = value; }
		}
		private int _ScreenW = default(int);
		[ProtoMember(12, IsRequired = false, Name=@"ScreenW", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int ScreenW
		{
			get { return _ScreenW; }
			set { _ScreenW = value; }
		}
		private string _UUID = "";
		[ProtoMember(13, IsRequired = false, Name=@"UUID", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string UUID
		{
			get { return _UUID; }
			set { _UUID = value; }
		}
		private string _CpuFrequency = "";
		[ProtoMember(14, IsRequired = false, Name=@"CpuFrequency", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string CpuFrequency
		{
			get { return _CpuFrequency; }
			set { _CpuFrequency = value; }
		}
		/// <summary>
		/// CpuType is an int, while the CPU frequency above travels as a string.
		/// </summary>
		private int _CpuType = default(int);
		[ProtoMember(15, IsRequired = false, Name=@"CpuType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int CpuType
		{
			get { return _CpuType; }
			set { _CpuType = value; }
		}
		/// <summary>
		/// Tags 16 to 18 are plain strings like the device fields above, and each is skipped while
		/// empty.
		/// </summary>
		private string _token = "";
		[ProtoMember(16, IsRequired = false, Name=@"token", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string token
		{
			get { return _token; }
			set { _token = value; }
		}
		private string _pushToken = "";
		[ProtoMember(17, IsRequired = false, Name=@"pushToken", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string pushToken
		{
			get { return _pushToken; }
			set { _pushToken = value; }
		}
		private string _deviceId = "";
		[ProtoMember(18, IsRequired = false, Name=@"deviceId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string deviceId
		{
			get { return _deviceId; }
			set { _deviceId = value; }
		}
		/// <summary>
		/// Keeps any fields beyond tag 18 that a newer sender adds, so they survive a read and
		/// re-write.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101119)]
			eMsgID = 101119
		}
	}
}
