/*
 * Returns one repeated list of OccupiedUser entries as field 1, under message id 101165.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResOccupiedUser")]
	[Serializable]
	public class ResOccupiedUser : IExtensible
	{
		public ResOccupiedUser() {}
		
		/// <summary>
		/// The list starts empty and has no setter. Each tag-1 entry on the wire becomes one
		/// appended element, and if there are none the list stays empty.
		/// </summary>
		private readonly System.Collections.Generic.List<OccupiedUser> _occupiedUserList = new System.Collections.Generic.List<OccupiedUser>();
		[ProtoMember(1, Name=@"occupiedUserList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<OccupiedUser> occupiedUserList
		{
			get { return _occupiedUserList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101165)]
			eMsgID = 101165
		}
	}
}
