/*
 * Holds one share-type row of an ID and a description. LoadData reads both, and t_desc resolves
 * numeric text through BeanFactory.
 */
namespace Data.Beans
{
	public class t_share_typeBean
	{	
		/** 序列  -  序列 */
		private int m_t_id;
			
		/** 描述  -  描述 */
		public string m_t_desc;
		
		public t_share_typeBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							
					
		public string t_desc
		{
			set { m_t_desc = value; }
			
			// Non-numeric or null stored text is returned unchanged. Numeric text is replaced by
			// its language entry unless that entry is string.Empty.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_t_desc, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_t_desc;
	           		}
	           		return languagestr;
	        	}
	        	return m_t_desc;	
			}
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				t_desc = dis.ReadUTF();
			}
		}
	}
}
