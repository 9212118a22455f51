/*
 * Holds one script row of an integer ID and a script name, read by LoadData in that order; a null
 * stream reads nothing.
 */
namespace Data.Beans
{
	public class t_scriptBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 脚本名称  -  脚本名称 */
		public string t_script_name { get; set; }
		
		public t_scriptBean(){}
	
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
				t_script_name = dis.ReadUTF();
			}
		}
	}
}
