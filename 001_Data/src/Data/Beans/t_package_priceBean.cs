/*
 * One row pairing an id with its t_price, which is kept as the string read from the table.
 */
namespace Data.Beans
{
	public class t_package_priceBean
	{	
		private int m_t_id;
			
		public string t_price { get; set; }
			
		public t_package_priceBean(){}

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
				t_price = dis.ReadUTF();
			}
		}
	}
}
