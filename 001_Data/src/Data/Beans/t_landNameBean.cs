/*
 * One land-name table row. level and value are plain ints. name, desc and tip are kept as read and
 * are resolved through BeanFactory.getLanguageContent each time they are read. LoadData must
 * consume the fields in the exact byte order of the table file.
 */
namespace Data.Beans
{
	public class t_landNameBean
	{	
		private int m_t_id;
			
		public string m_name;
			
		private int m_level;
			
		private int m_value;
			
		public string m_desc;
			
		public string m_tip;
			
		public t_landNameBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string name
		{
			set { m_name = value; }
			
			get
			{
				// A stored value that parses as an int is taken as a language id, so "1203" is
				// looked up. If the lookup gives string.Empty, the raw "1203" is returned. Text
				// such as "Mars", or null, fails to parse and is returned unchanged.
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

		public int level
		{
			set { m_level = value; }
			get { return m_level; }
		}

		public int value
		{
			set { m_value = value; }
			get { return m_value; }
		}

		public string desc
		{
			set { m_desc = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_desc, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_desc;
	           		}
	           		return languagestr;
	        	}
	        	return m_desc;	
			}
		}		

		public string tip
		{
			set { m_tip = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_tip, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_tip;
	           		}
	           		return languagestr;
	        	}
	        	return m_tip;	
			}
		}		

		/// <summary>
		/// The setters store the raw strings, so translation happens on later reads and not here.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				name = dis.ReadUTF();
				m_level = dis.ReadInt();
				m_value = dis.ReadInt();
				desc = dis.ReadUTF();
				tip = dis.ReadUTF();
			}
		}
	}
}
