using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_facebook_url 三十三、t_facebook facebook
	/// </summary>
	public class t_facebook_urlBean
	{
		/// <summary>
		/// t_facebook facebook
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_facebook facebook
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 分享鏈接()
		/// </summary>
		public string url { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// Two reads in column order: the int id, then the share text as a string.
				m_t_id	= dis.ReadInt();
				url	= dis.ReadUTF();
			}
		}
	}
}
