/*
 * One table row holding an id and an iconSmall string, which LoadData reads from a DataInputStream
 * in that order.
 */
namespace Data.Beans
{
	public class t_icon_buildingBean
	{	
		private int m_t_id;
			
		public string iconSmall { get; set; }
			
		public t_icon_buildingBean(){}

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
				iconSmall = dis.ReadUTF();
			}
		}
	}
}
