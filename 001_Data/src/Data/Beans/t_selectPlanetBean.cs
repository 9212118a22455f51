/*
 * Holds one planet-selection row: an integer ID, then four strings for the front and after
 * addresses, star ID and icon ID. LoadData reads them in that order, and the IDs stay strings and
 * are not parsed here.
 */
namespace Data.Beans
{
	public class t_selectPlanetBean
	{	
		/** 选择行星数据  -  选择行星数据 */
		private int m_t_id;
					
		/** 前面IP地址  -  前面IP地址 */
		public string frontIP { get; set; }
					
		/** 后面IP地址  -  后面IP地址 */
		public string AfterIP { get; set; }
					
		/** 星球ID  -  星球ID */
		public string starId { get; set; }
					
		/** 图像ID  -  图像ID */
		public string IconId { get; set; }
		
		public t_selectPlanetBean(){}
	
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
				frontIP = dis.ReadUTF();
				AfterIP = dis.ReadUTF();
				starId = dis.ReadUTF();
				IconId = dis.ReadUTF();
			}
		}
	}
}
