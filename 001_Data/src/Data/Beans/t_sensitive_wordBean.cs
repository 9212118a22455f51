/*
 * Holds one sensitive-word row, an integer ID and the word text, read by LoadData in that order
 * from the stream.
 */
namespace Data.Beans
{
	public class t_sensitive_wordBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 名称  -  名称 */
		public string t_name { get; set; }
		
		public t_sensitive_wordBean(){}
	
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
				t_name = dis.ReadUTF();
			}
		}
	}
}
