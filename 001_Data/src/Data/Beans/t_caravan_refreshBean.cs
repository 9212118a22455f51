using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_caravan_refresh 二十九、t_caravan_refresh商船刷新時間
	/// </summary>
	public class t_caravan_refreshBean
	{
		/// <summary>
		/// t_caravan_refresh商船刷新時間
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_caravan_refresh商船刷新時間
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 商船()
		/// </summary>
		public string caravan { get; set; }

		/// <summary>
		/// 刷新時間()
		/// </summary>
		public string refreshtime { get; set; }

		/// <summary>
		/// 数量()
		/// </summary>
		public string quantity { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves all fields untouched.
            if(dis != null) {
				// One int id, then three strings in column order. Refresh time and quantity stay
				// unparsed text.
				m_t_id	= dis.ReadInt();
				caravan	= dis.ReadUTF();
				refreshtime	= dis.ReadUTF();
				quantity	= dis.ReadUTF();
			}
		}
	}
}
