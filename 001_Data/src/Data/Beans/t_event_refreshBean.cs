using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_event_refresh 四十六、t_event_refresh活动刷新配置表
	/// </summary>
	public class t_event_refreshBean
	{
		/// <summary>
		/// t_event_refresh活动刷新配置表
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_event_refresh活动刷新配置表
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 活动名稱()
		/// </summary>
		public string evt { get; set; }

		/// <summary>
		/// 刷新時間(value0-开始时间,value1-结束时间)()
		/// </summary>
		public string refreshtime { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// One int, then two strings. Per its note, refreshtime holds start and end values
				// and is not parsed here.
				m_t_id	= dis.ReadInt();
				evt	= dis.ReadUTF();
				refreshtime	= dis.ReadUTF();
			}
		}
	}
}
