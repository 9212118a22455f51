using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_exercise 四十一、t_exercise功法秘籍
	/// </summary>
	public class t_exerciseBean
	{
		/// <summary>
		/// t_exercise功法秘籍
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_exercise功法秘籍
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 经验()
		/// </summary>
		private int m_exp;

		/// <summary>
		/// 经验()
		/// </summary>
		public int exp
		{
			get{ return m_exp; }
			set { m_exp = value; }
		}


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// Two int reads, in order: id, then exp. Both are signed 32-bit values.
				m_t_id	= dis.ReadInt();
				m_exp	= dis.ReadInt();
			}
		}
	}
}
