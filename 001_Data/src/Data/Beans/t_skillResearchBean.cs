/*
 * Holds one skill-research row: ID, learnLimit, baseProgress, sourceProgress, armsLimit text,
 * qualityLimit, progress and learnArmsLimit text. LoadData reads them in that order: four
 * integers, a string, two integers and a string.
 */
namespace Data.Beans
{
	public class t_skillResearchBean
	{	
		/** 技能客户端ID  -  技能客户端ID */
		private int m_t_id;
			
		/** 学习上限  -  学习上限 */
		private int m_learnLimit;
			
		/** 基础进度值  -  基础进度值 */
		private int m_baseProgress;
			
		/** 起始进度值  -  起始进度值 */
		private int m_sourceProgress;
					
		/** 兵种限制  -  兵种限制 */
		public string armsLimit { get; set; }
			
		/** 品质限制  -  品质限制 */
		private int m_qualityLimit;
			
		/** 增加进度  -  增加进度 */
		private int m_progress;
					
		/** 兵种进度限制  -  兵种进度限制 */
		public string learnArmsLimit { get; set; }
		
		/// <summary>
		/// No values are set until LoadData or the setters run; integers start at 0 and strings at
		/// null.
		/// </summary>
		public t_skillResearchBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int learnLimit
		{
			set { m_learnLimit = value; }
			get { return m_learnLimit; }
		}							

		public int baseProgress
		{
			set { m_baseProgress = value; }
			get { return m_baseProgress; }
		}							

		public int sourceProgress
		{
			set { m_sourceProgress = value; }
			get { return m_sourceProgress; }
		}							

		public int qualityLimit
		{
			set { m_qualityLimit = value; }
			get { return m_qualityLimit; }
		}							

		public int progress
		{
			set { m_progress = value; }
			get { return m_progress; }
		}		
		
		/// <summary>
		/// A null dis skips all reads. The two limit strings are stored raw and not parsed here;
		/// that is left to callers.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_learnLimit = dis.ReadInt();
				m_baseProgress = dis.ReadInt();
				m_sourceProgress = dis.ReadInt();
				armsLimit = dis.ReadUTF();
				m_qualityLimit = dis.ReadInt();
				m_progress = dis.ReadInt();
				learnArmsLimit = dis.ReadUTF();
			}
		}
	}
}
