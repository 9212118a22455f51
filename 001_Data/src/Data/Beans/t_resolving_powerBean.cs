/*
 * Holds one screen-resolution row of five integers: ID, width, height, adaptive width and adaptive
 * height. LoadData reads them in that order from the stream, so the column order of the data must
 * match.
 */
namespace Data.Beans
{
	public class t_resolving_powerBean
	{	
		/** 序号  -  序号 */
		private int m_t_id;
			
		/** 宽度  -  宽度 */
		private int m_width;
			
		/** 高度  -  高度 */
		private int m_height;
			
		/** 自适应宽度  -  自适应宽度 */
		private int m_Adaptation_width;
			
		/** 自适应高度  -  自适应高度 */
		private int m_Adaptation_height;
		
		public t_resolving_powerBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int width
		{
			set { m_width = value; }
			get { return m_width; }
		}							

		public int height
		{
			set { m_height = value; }
			get { return m_height; }
		}							

		public int Adaptation_width
		{
			set { m_Adaptation_width = value; }
			get { return m_Adaptation_width; }
		}							

		public int Adaptation_height
		{
			set { m_Adaptation_height = value; }
			get { return m_Adaptation_height; }
		}		
		
		/// <summary>
		/// Each ReadInt consumes the next integer from dis. A null dis skips all reads and leaves
		/// the five values as they were.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_width = dis.ReadInt();
				m_height = dis.ReadInt();
				m_Adaptation_width = dis.ReadInt();
				m_Adaptation_height = dis.ReadInt();
			}
		}
	}
}
