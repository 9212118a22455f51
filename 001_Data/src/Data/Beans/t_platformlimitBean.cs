/*
 * Holds one row of a platform limit table: an integer ID, a name and an integer limit. LoadData
 * fills them from a stream in that fixed order.
 */
namespace Data.Beans
{
	public class t_platformlimitBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 枚举名  -  枚举名 */
		public string t_name { get; set; }
					
		/** 数量  -  数量 */
		private int m_t_limit;
		
		public t_platformlimitBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int t_limit
		{
			set { m_t_limit = value; }
			get { return m_t_limit; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				t_name = dis.ReadUTF();
				m_t_limit = dis.ReadInt();
			}
		}
	}
}
