using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_button 二十八、t_button按钮数据
	/// </summary>
	public class t_buttonBean
	{
		/// <summary>
		/// t_button按钮数据
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_button按钮数据
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 按钮归属0()
		/// </summary>
		private int m_owner0;

		/// <summary>
		/// 按钮归属0()
		/// </summary>
		public int owner0
		{
			get{ return m_owner0; }
			set { m_owner0 = value; }
		}

		/// <summary>
		/// 按钮0(value0-几个按钮|value1-按钮枚举)()
		/// </summary>
		public string buttonList0 { get; set; }

		/// <summary>
		/// 按钮归属1()
		/// </summary>
		private int m_owner1;

		/// <summary>
		/// 按钮归属1()
		/// </summary>
		public int owner1
		{
			get{ return m_owner1; }
			set { m_owner1 = value; }
		}

		/// <summary>
		/// 按钮1(value0-几个按钮|value1-按钮枚举)()
		/// </summary>
		public string buttonList1 { get; set; }

		/// <summary>
		/// 按钮归属2()
		/// </summary>
		private int m_owner2;

		/// <summary>
		/// 按钮归属2()
		/// </summary>
		public int owner2
		{
			get{ return m_owner2; }
			set { m_owner2 = value; }
		}

		/// <summary>
		/// 按钮2(value0-几个按钮|value1-按钮枚举)()
		/// </summary>
		public string buttonList2 { get; set; }

		/// <summary>
		/// 按钮归属3()
		/// </summary>
		private int m_owner3;

		/// <summary>
		/// 按钮归属3()
		/// </summary>
		public int owner3
		{
			get{ return m_owner3; }
			set { m_owner3 = value; }
		}

		/// <summary>
		/// 按钮3(value0-几个按钮|value1-按钮枚举)()
		/// </summary>
		public string buttonList3 { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field unchanged.
            if(dis != null) {
				// The reads alternate: an owner int, then its buttonList string, for slots 0 to 3.
				// The pairs must stay in this order to line up with the exported columns.
				m_t_id	= dis.ReadInt();
				m_owner0	= dis.ReadInt();
				// Each buttonList is kept as raw text. Per the column note, it holds a button
				// count and button enum values, and nothing here splits it.
				buttonList0	= dis.ReadUTF();
				m_owner1	= dis.ReadInt();
				buttonList1	= dis.ReadUTF();
				m_owner2	= dis.ReadInt();
				buttonList2	= dis.ReadUTF();
				m_owner3	= dis.ReadInt();
				buttonList3	= dis.ReadUTF();
			}
		}
	}
}
