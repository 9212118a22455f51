/*
 * One payment row. Five ints come first, then price and icon, which are kept as raw strings.
 * desc_fitst and desc_next come last and are resolved through the language lookup whenever they
 * are read.
 */
namespace Data.Beans
{
	public class t_payBean
	{	
		private int m_t_id;
			
		private int m_type;
			
		private int m_diamond;
			
		private int m_firstgift;
			
		private int m_nextgift;
			
		public string price { get; set; }
			
		public string icon { get; set; }
			
		public string m_desc_fitst;
			
		public string m_desc_next;
			
		public t_payBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public int type
		{
			set { m_type = value; }
			get { return m_type; }
		}

		public int diamond
		{
			set { m_diamond = value; }
			get { return m_diamond; }
		}

		public int firstgift
		{
			set { m_firstgift = value; }
			get { return m_firstgift; }
		}

		public int nextgift
		{
			set { m_nextgift = value; }
			get { return m_nextgift; }
		}

		public string desc_fitst
		{
			set { m_desc_fitst = value; }
			
			get
			{
				int languageid;
	 			// When m_desc_fitst parses as an int, it is used as a language id. The stored text
	 			// is returned if parsing fails or if the lookup returns string.Empty.
	 			bool canchange = int.TryParse(m_desc_fitst, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_desc_fitst;
	           		}
	           		return languagestr;
	        	}
	        	return m_desc_fitst;	
			}
		}		

		public string desc_next
		{
			set { m_desc_next = value; }
			
			get
			{
				int languageid;
	 			// desc_next follows the same rule as desc_fitst.
	 			bool canchange = int.TryParse(m_desc_next, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_desc_next;
	           		}
	           		return languagestr;
	        	}
	        	return m_desc_next;	
			}
		}		

		/// <summary>
		/// The order is t_id, type, diamond, firstgift and nextgift as big-endian ints, then four
		/// length-prefixed UTF-8 strings. The description setters store the raw text, so
		/// translation waits until the getters run.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_type = dis.ReadInt();
				m_diamond = dis.ReadInt();
				m_firstgift = dis.ReadInt();
				m_nextgift = dis.ReadInt();
				price = dis.ReadUTF();
				icon = dis.ReadUTF();
				desc_fitst = dis.ReadUTF();
				desc_next = dis.ReadUTF();
			}
		}
	}
}
