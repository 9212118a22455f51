using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_daygift 四十五、t_day每日賞賜
	/// </summary>
	public class t_daygiftBean
	{
		/// <summary>
		/// t_day每日賞賜
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_day每日賞賜
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 第x天(1-7 根据价格排序)()
		/// </summary>
		private int m_t_day;

		/// <summary>
		/// 第x天(1-7 根据价格排序)()
		/// </summary>
		public int t_day
		{
			get{ return m_t_day; }
			set { m_t_day = value; }
		}

		/// <summary>
		/// 贈送內容1(value0-道具名称,value1-贈送數量;value0-道具名称,value1-贈送數量)()
		/// </summary>
		public string t_gift { get; set; }

		/// <summary>
		/// t_sort排序()
		/// </summary>
		private int m_t_sort;

		/// <summary>
		/// t_sort排序()
		/// </summary>
		public int t_sort
		{
			get{ return m_t_sort; }
			set { m_t_sort = value; }
		}


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field unchanged.
            if(dis != null) {
				// The gift string sits between the t_day and t_sort ints. Swapping reads would
				// misalign the record.
				m_t_id	= dis.ReadInt();
				m_t_day	= dis.ReadInt();
				// Kept as raw text. Per the column note, items and counts are separated by commas
				// and entries by semicolons.
				t_gift	= dis.ReadUTF();
				m_t_sort	= dis.ReadInt();
			}
		}
	}
}
