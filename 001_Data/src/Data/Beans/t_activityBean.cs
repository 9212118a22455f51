/*
 * A table row read by LoadData as id, name, title, description, rank, progress bar and end time,
 * in that fixed order. name and title hold raw text that is translated through the language table
 * when read; describe is returned as stored.
 */
namespace Data.Beans
{
	public class t_activityBean
	{	
		private int m_t_id;
			
		public string m_name;
			
		public string m_title;
			
		public string describe { get; set; }
			
		private int m_rank;
			
		private int m_progressbar;
			
		private int m_endTime;
			
		public t_activityBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string name
		{
			set { m_name = value; }
			
			// If the stored name parses as an integer, it is looked up as a language id, so "1001"
			// returns that entry's text. Otherwise, or when the lookup comes back empty, the raw
			// name is returned.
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

		public string title
		{
			set { m_title = value; }
			
			// Uses the same lookup as name: numeric text becomes language text, and anything else
			// is returned unchanged.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_title, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_title;
	           		}
	           		return languagestr;
	        	}
	        	return m_title;	
			}
		}		

		public int rank
		{
			set { m_rank = value; }
			get { return m_rank; }
		}

		public int progressbar
		{
			set { m_progressbar = value; }
			get { return m_progressbar; }
		}

		public int endTime
		{
			set { m_endTime = value; }
			get { return m_endTime; }
		}

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				// The field order must match the data stream; a read out of order shifts every
				// later field.
				m_t_id = dis.ReadInt();
				name = dis.ReadUTF();
				title = dis.ReadUTF();
				describe = dis.ReadUTF();
				m_rank = dis.ReadInt();
				m_progressbar = dis.ReadInt();
				m_endTime = dis.ReadInt();
			}
		}
	}
}
