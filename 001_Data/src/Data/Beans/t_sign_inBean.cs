/*
 * Holds one sign-in row: ID, linked monster ID and gift text, read by LoadData in that order. The
 * gift string is kept raw and not parsed here.
 */
namespace Data.Beans
{
	public class t_sign_inBean
	{	
		/** 序列  -  序列 */
		private int m_t_id;
			
		/** 关联的怪物ID  -  关联的怪物ID */
		private int m_t_monster_id;
					
		/** 签到领取礼包  -  签到领取礼包 */
		public string t_gift { get; set; }
		
		public t_sign_inBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int t_monster_id
		{
			set { m_t_monster_id = value; }
			get { return m_t_monster_id; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_t_monster_id = dis.ReadInt();
				t_gift = dis.ReadUTF();
			}
		}
	}
}
