using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_exp 等级经验 二十表格、t_exp玩家升级經驗
	/// </summary>
	public class t_expBean
	{
		/// <summary>
		/// t_exp玩家升级經驗
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_exp玩家升级經驗
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 升级經驗()
		/// </summary>
		public string exp { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// exp is read as a string, not an int, so any numeric use needs parsing elsewhere.
				m_t_id	= dis.ReadInt();
				exp	= dis.ReadUTF();
			}
		}
	}
}
