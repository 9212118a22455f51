/*
 * One row made of an id and a single string named all, read in that order.
 */
namespace Data.Beans
{
	public class t_outputBean
	{	
		private int m_t_id;
			
		public string all { get; set; }
			
		public t_outputBean(){}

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
				all = dis.ReadUTF();
			}
		}
	}
}
