/*
 * Holds one row of an ID and replacement text. LoadData reads an int then a UTF string, and a null
 * stream leaves both unset.
 */
namespace Data.Beans
{
	public class t_player_filterBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 替换内容  -  替换内容 */
		public string t_content { get; set; }
		
		public t_player_filterBean(){}
	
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
				t_content = dis.ReadUTF();
			}
		}
	}
}
