namespace Data.Beans
{
	public class t_mainmenuBean
	{	
		private int m_t_id;
			
		public t_mainmenuBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
			}
		}
	}
}
