/*
 * Holds one server-function row of two integers, an ID and a switch value, read by LoadData in
 * that order. The switch value is stored without interpretation.
 */
namespace Data.Beans
{
	public class t_server_functionBean
	{	
		/** 序列  -  序列 */
		private int m_t_id;
			
		/** 开关  -  开关 */
		private int m_t_switch;
		
		public t_server_functionBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int t_switch
		{
			set { m_t_switch = value; }
			get { return m_t_switch; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_t_switch = dis.ReadInt();
			}
		}
	}
}
