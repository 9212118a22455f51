/*
 * One row of three ints, t_id, steps and next, which LoadData reads big-endian in that order.
 */
namespace Data.Beans
{
	public class t_newbieBean
	{	
		private int m_t_id;
			
		private int m_steps;
			
		private int m_next;
			
		public t_newbieBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public int steps
		{
			set { m_steps = value; }
			get { return m_steps; }
		}

		public int next
		{
			set { m_next = value; }
			get { return m_next; }
		}

		/// <summary>
		/// With a null stream all three fields stay zero.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_steps = dis.ReadInt();
				m_next = dis.ReadInt();
			}
		}
	}
}
