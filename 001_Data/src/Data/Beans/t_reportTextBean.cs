/*
 * Holds one battle-report text row: ID, language text and type, read in that order by LoadData.
 * The language getter localizes numeric text through BeanFactory.
 */
namespace Data.Beans
{
	public class t_reportTextBean
	{	
		/** 序号  -  序号 */
		private int m_t_id;
			
		/** 战报语言  -  战报语言 */
		public string m_language;
					
		/** 类型  -  类型 */
		public string type { get; set; }
		
		public t_reportTextBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							
					
		public string language
		{
			set { m_language = value; }
			
			// A numeric m_language such as "88" is looked up; an empty lookup result falls back to
			// "88". Non-numeric text is returned as stored.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_language, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_language;
	           		}
	           		return languagestr;
	        	}
	        	return m_language;	
			}
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				language = dis.ReadUTF();
				type = dis.ReadUTF();
			}
		}
	}
}
