/*
 * A table row read by LoadData as id, code and picture, in that order; a null stream leaves all
 * three unset.
 */
namespace Data.Beans
{
	public class t_biaoqingBean
	{	
		private int m_t_id;
			
		public string code { get; set; }
			
		public string pic { get; set; }
			
		public t_biaoqingBean(){}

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
				code = dis.ReadUTF();
				pic = dis.ReadUTF();
			}
		}
	}
}
