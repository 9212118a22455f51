using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_Channel 二十四、t_channel渠道
	/// </summary>
	public class t_channelBean
	{
		/// <summary>
		/// t_channel渠道
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_channel渠道
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 系統()
		/// </summary>
		public string t_system { get; set; }

		/// <summary>
		/// 渠道名稱()
		/// </summary>
		public string t_name { get; set; }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field unchanged.
            if(dis != null) {
				// One int id followed by two strings. The order must match the exported columns.
				m_t_id	= dis.ReadInt();
				t_system	= dis.ReadUTF();
				t_name	= dis.ReadUTF();
			}
		}
	}
}
