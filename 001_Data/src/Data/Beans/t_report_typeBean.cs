/*
 * Holds one report-type row: an integer ID, type text and an integer classification, read by
 * LoadData in that order. A null stream leaves the instance unchanged.
 */
namespace Data.Beans
{
	public class t_report_typeBean
	{	
		/** 序号  -  序号 */
		private int m_t_id;
			
		/** 战报类型  -  战报类型 */
		public string t_report_type { get; set; }
			
		/** 分类  -  分类 */
		private int m_classify;
		
		public t_report_typeBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int classify
		{
			set { m_classify = value; }
			get { return m_classify; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				t_report_type = dis.ReadUTF();
				m_classify = dis.ReadInt();
			}
		}
	}
}
