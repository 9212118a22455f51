/*
 * One notification row. t_title is a plain int. t_title_desc and t_content are translated on each
 * read when their stored text is a numeric language id. t_day_of_week and t_notify_time stay raw
 * strings.
 */
namespace Data.Beans
{
	public class t_notifyBean
	{	
		private int m_t_id;
			
		private int m_t_title;
			
		public string m_t_title_desc;
			
		public string m_t_content;
			
		public string t_day_of_week { get; set; }
			
		public string t_notify_time { get; set; }
			
		public t_notifyBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public int t_title
		{
			set { m_t_title = value; }
			get { return m_t_title; }
		}

		public string t_title_desc
		{
			set { m_t_title_desc = value; }
			
			get
			{
				int languageid;
	 			// Parses the text to an int and looks it up, keeping the stored string when
	 			// parsing fails or the lookup gives string.Empty.
	 			bool canchange = int.TryParse(m_t_title_desc, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_t_title_desc;
	           		}
	           		return languagestr;
	        	}
	        	return m_t_title_desc;	
			}
		}		

		public string t_content
		{
			set { m_t_content = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_t_content, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_t_content;
	           		}
	           		return languagestr;
	        	}
	        	return m_t_content;	
			}
		}		

		/// <summary>
		/// Reads two ints and then four length-prefixed strings. Any change to the table layout
		/// must be mirrored here in the same order.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_t_title = dis.ReadInt();
				t_title_desc = dis.ReadUTF();
				t_content = dis.ReadUTF();
				t_day_of_week = dis.ReadUTF();
				t_notify_time = dis.ReadUTF();
			}
		}
	}
}
