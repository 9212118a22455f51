/*
 * Returns two repeated lists, NPCBelongInfo entries under tag 1 and Point entries under tag 2,
 * with message id 101205.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResMoonMap")]
	[Serializable]
	public class ResMoonMap : IExtensible
	{
		public ResMoonMap() {}
		
		/// <summary>
		/// The list has no setter and starts empty; deserialization appends one element for each
		/// tag-1 entry.
		/// </summary>
		private readonly System.Collections.Generic.List<NPCBelongInfo> _NPCBelongInfoList = new System.Collections.Generic.List<NPCBelongInfo>();
		[ProtoMember(1, Name=@"NPCBelongInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<NPCBelongInfo> NPCBelongInfoList
		{
			get { return _NPCBelongInfoList; }
		}
		
		/// <summary>
		/// This list uses the same Point message type as ReqTiledDetailInfo. Entries with tag 2 are
		/// appended in the order they are read.
		/// </summary>
		private readonly System.Collections.Generic.List<Point> _unionMemPosList = new System.Collections.Generic.List<Point>();
		[ProtoMember(2, Name=@"unionMemPosList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Point> unionMemPosList
		{
			get { return _unionMemPosList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101205)]
			eMsgID = 101205
		}
	}
}
