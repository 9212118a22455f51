using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_guard_random 二十四、t_guard_random驻防随机奖励
	/// </summary>
	public class t_guard_randomBean
	{
		/// <summary>
		/// t_guard_random驻防随机奖励
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_guard_random驻防随机奖励
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 叠加数量()
		/// </summary>
		private int m_number;

		/// <summary>
		/// 叠加数量()
		/// </summary>
		public int number
		{
			get{ return m_number; }
			set { m_number = value; }
		}


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// Two int reads, in order: id, then the stack number. Swapping them would exchange
				// the two values.
				m_t_id	= dis.ReadInt();
				m_number	= dis.ReadInt();
			}
		}
	}
}
