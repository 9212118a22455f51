/*
 * Holds only an id, read as one integer by LoadData; a null stream leaves it at 0.
 */
namespace Data.Beans
{
	public class t_buffBean
	{	
		private int m_t_id;
			
		public t_buffBean(){}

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
