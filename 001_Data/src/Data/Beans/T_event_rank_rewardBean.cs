using UnityEngine;

namespace Data.Beans
{
	/// <summary>
	/// T_event_rank_rewardBean 四十八、t_event_rank_reward开服冲榜奖励表
	/// </summary>
	public class t_event_rank_rewardBean
	{
		/// <summary>
		/// t_event_rank_reward开服冲榜奖励表
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_event_rank_reward开服冲榜奖励表
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 活动ID()
		/// </summary>
		private int m_eventId;

		/// <summary>
		/// 活动ID()
		/// </summary>
		public int eventId
		{
			get{ return m_eventId; }
			set { m_eventId = value; }
		}

		/// <summary>
		/// 活动类型():1：占领冲榜；2：首通冲榜
        /// </summary>
		private int m_type;

		/// <summary>
		/// 活动类型():1：占领冲榜；2：首通冲榜
        /// </summary>
		public int type
		{
			get{ return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// 奖励标志():(任务完成|全部完成)
        /// </summary>
		public string sign { get; set; }

		/// <summary>
		/// 目标值()
		/// </summary>
		public string target { get; set; }

		/// <summary>
		/// 奖励()
		/// </summary>
		public string taskReward { get; set; }

		/// <summary>
		/// 活动说明():1：驻防声望；3：城市减甲；2：城市防御；4：城市不建议攻打
        /// </summary>
		private int m_explain;

		/// <summary>
		/// 活动说明():1：驻防声望；3：城市减甲；2：城市防御；4：城市不建议攻打
        /// </summary>
		public int explain
		{
			get{ return m_explain; }
			set { m_explain = value; }
		}


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field as it was (zero or null on a new object) and throws
            // nothing.
            if(dis != null) {
				// The reads must follow the table's column order: three ints, three strings, then
				// explain as a trailing int. Moving any line shifts every value after it.
				m_t_id	= dis.ReadInt();
				m_eventId	= dis.ReadInt();
				m_type	= dis.ReadInt();
				sign	= dis.ReadUTF();
				target	= dis.ReadUTF();
				taskReward	= dis.ReadUTF();
				m_explain	= dis.ReadInt();
			}
		}
	}
}
