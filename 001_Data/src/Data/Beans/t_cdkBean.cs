using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_cdk 二十五、t_cdk激活码
	/// </summary>
	public class t_cdkBean
	{
		/// <summary>
		/// t_cdk激活码
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_cdk激活码
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 激活码总數()
		/// </summary>
		private int m_t_cdk_limit;

		/// <summary>
		/// 激活码总數()
		/// </summary>
		public int t_cdk_limit
		{
			get{ return m_t_cdk_limit; }
			set { m_t_cdk_limit = value; }
		}

		/// <summary>
		/// 个人激活码使用次数()
		/// </summary>
		private int m_t_player_limit;

		/// <summary>
		/// 个人激活码使用次数()
		/// </summary>
		public int t_player_limit
		{
			get{ return m_t_player_limit; }
			set { m_t_player_limit = value; }
		}

		/// <summary>
		/// 獎勵()
		/// </summary>
		public string t_reward { get; set; }

		/// <summary>
		/// 贈送體力()
		/// </summary>
		private int m_t_tongshuaili;

		/// <summary>
		/// 贈送體力()
		/// </summary>
		public int t_tongshuaili
		{
			get{ return m_t_tongshuaili; }
			set { m_t_tongshuaili = value; }
		}


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field as it was.
            if(dis != null) {
				// Column order is three ints, the reward string, then the trailing int for
				// t_tongshuaili. Reading it before t_reward would misalign the record.
				m_t_id	= dis.ReadInt();
				m_t_cdk_limit	= dis.ReadInt();
				m_t_player_limit	= dis.ReadInt();
				t_reward	= dis.ReadUTF();
				m_t_tongshuaili	= dis.ReadInt();
			}
		}
	}
}
