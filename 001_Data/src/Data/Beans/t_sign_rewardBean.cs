/*
 * Holds one sign-in reward row: ID, round, day count and reward text. LoadData reads three
 * integers then one UTF string, so the stream must follow that layout.
 */
namespace Data.Beans
{
	public class t_sign_rewardBean
	{	
		/** 序列  -  序列 */
		private int m_t_id;
			
		/** 轮次  -  轮次 */
		private int m_round;
			
		/** 天数  -  天数 */
		private int m_days;
					
		/** 奖励内容  -  奖励内容 */
		public string reward { get; set; }
		
		public t_sign_rewardBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int round
		{
			set { m_round = value; }
			get { return m_round; }
		}							

		public int days
		{
			set { m_days = value; }
			get { return m_days; }
		}		
		
		/// <summary>
		/// A null stream leaves all four values untouched.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_round = dis.ReadInt();
				m_days = dis.ReadInt();
				reward = dis.ReadUTF();
			}
		}
	}
}
