/*
 * A table row read by LoadData as id, name and picture, in that order. The name is translated
 * through the language table when read.
 */
namespace Data.Beans
{
	public class t_battleButtonBean
	{	
		private int m_t_id;
			
		public string m_name;
			
		public string pic { get; set; }
			
		public t_battleButtonBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string name
		{
			set { m_name = value; }
			
			// Numeric text such as "1001" returns that language entry's text; non-numeric text, or
			// an id with empty text, is returned as stored.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_name, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_name;
	           		}
	           		return languagestr;
	        	}
	        	return m_name;	
			}
		}		

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				name = dis.ReadUTF();
				pic = dis.ReadUTF();
			}
		}
	}
}
