/*
 * Holds one restraint row of three integers: ID, the arms2 value and a damage-reduction value,
 * read by LoadData in that order. The reduction is stored as read, with no scaling.
 */
namespace Data.Beans
{
	public class t_restraintBean
	{	
		/** 序号  -  序号 */
		private int m_t_id;
			
		/** 第二组兵种  -  第二组兵种 */
		private int m_arms2;
			
		/** 减伤率  -  减伤率 */
		private int m_damageReduce;
		
		public t_restraintBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int arms2
		{
			set { m_arms2 = value; }
			get { return m_arms2; }
		}							

		public int damageReduce
		{
			set { m_damageReduce = value; }
			get { return m_damageReduce; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_arms2 = dis.ReadInt();
				m_damageReduce = dis.ReadInt();
			}
		}
	}
}
