/*
 * Bounds a rectangle by two nested Point messages, leftTop and rightBottom.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RectPoint")]
	[Serializable]
	public class RectPoint : IExtensible
	{
		public RectPoint() {}
		
		/// <summary>
		/// Either corner may be null after reading, since a null Point is not written. Nothing here
		/// checks that leftTop lies above and to the left of rightBottom.
		/// </summary>
		private Point _leftTop = null;
		[ProtoMember(1, IsRequired = false, Name=@"leftTop", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point leftTop
		{
			get { return _leftTop; }
			set { _leftTop = value; }
		}
		private Point _rightBottom = null;
		[ProtoMember(2, IsRequired = false, Name=@"rightBottom", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point rightBottom
		{
			get { return _rightBottom; }
			set { _rightBottom = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
