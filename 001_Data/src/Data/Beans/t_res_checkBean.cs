/*
 * Holds one resource-check row: ID, resource name and two stored hash strings, read by LoadData in
 * that order. The strings are kept as read; nothing here computes or compares them.
 */
namespace Data.Beans
{
	public class t_res_checkBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 资源名称  -  资源名称 */
		public string t_res_name { get; set; }
					
		/** 加密后的md5 1-  加密后的md5 1- */
		public string t_md5_1 { get; set; }
					
		/** 加密后的md5 2  -  加密后的md5 2 */
		public string t_md5_2 { get; set; }
		
		public t_res_checkBean(){}
	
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
				t_res_name = dis.ReadUTF();
				t_md5_1 = dis.ReadUTF();
				t_md5_2 = dis.ReadUTF();
			}
		}
	}
}
