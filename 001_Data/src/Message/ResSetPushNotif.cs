/*
 * Reply contract that carries an integer res and a repeated list of PushNotifItem entries, plus
 * extension storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResSetPushNotif")]
	[Serializable]
	public class ResSetPushNotif : IExtensible
	{
		public ResSetPushNotif() {}
		
		private int _res = default(int);
		/// <summary>
		/// Varint; 0 is the default and is left off the wire, so a missing tag reads back as 0.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		private readonly System.Collections.Generic.List<PushNotifItem> _pushNotifList = new System.Collections.Generic.List<PushNotifItem>();
		/// <summary>
		/// Read-only list filled in place by the decoder; when there are no items, nothing is
		/// written for tag 2.
		/// </summary>
		[ProtoMember(2, Name=@"pushNotifList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PushNotifItem> pushNotifList
		{
			get { return _pushNotifList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=116002)]
			eMsgID = 116002
		}
	}
}
