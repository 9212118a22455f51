/*
 * Reply contract with a 64-bit curTime, an integer res and a string sessionToken. Each of these is
 * optional and dropped from the wire when it equals its default, and the contract also keeps
 * unknown fields through the extension slot and exposes a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResReconnect")]
	[Serializable]
	public class ResReconnect : IExtensible
	{
		public ResReconnect() {}
		
		private long _curTime = default(long);
		/// <summary>
		/// A long varint, so values beyond the int range survive; 0 is treated as absent.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"curTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long curTime
		{
			get { return _curTime; }
			set { _curTime = value; }
		}
		private int _res = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		private string _sessionToken = "";
		/// <summary>
		/// The empty string is the default, so an empty token is not sent and a reader sees its
		/// initial value rather than null.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name=@"sessionToken", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string sessionToken
		{
			get { return _sessionToken; }
			set { _sessionToken = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101122)]
			eMsgID = 101122
		}
	}
}
