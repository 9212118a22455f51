using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResForceQuitGame")]
	[Serializable]
	public class ResForceQuitGame : IExtensible
	{
		public ResForceQuitGame() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101200)]
			eMsgID = 101200
		}
	}
}
