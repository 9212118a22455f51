/*
 * One NPC city row. name and desc are translated at read time through
 * BeanFactory.getLanguageContent. The other fields, including the starId string and coordX/coordY,
 * are returned as stored.
 */
namespace Data.Beans
{
	public class t_npcCityInfoBean
	{	
		private int m_t_id;
			
		public string m_name;
			
		public string m_desc;
			
		private int m_level;
			
		private int m_cityType;
			
		private int m_executiveLevel;
			
		public string starId { get; set; }
			
		private int m_coordX;
			
		private int m_coordY;
			
		public t_npcCityInfoBean(){}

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
				int languageid;
	 			// A value such as "88" parses and is looked up, and an empty lookup result gives
	 			// back "88". Non-numeric text or null skips the lookup entirely.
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

		public int level
		{
			set { m_level = value; }
			get { return m_level; }
		}

		public int cityType
		{
			set { m_cityType = value; }
			get { return m_cityType; }
		}

		public int executiveLevel
		{
			set { m_executiveLevel = value; }
			get { return m_executiveLevel; }
		}

		public int coordX
		{
			set { m_coordX = value; }
			get { return m_coordX; }
		}

		public int coordY
		{
			set { m_coordY = value; }
			get { return m_coordY; }
		}

		/// <summary>
		/// The layout is an int, two strings, three ints, a string, then two ints for the
		/// coordinates. Reading any field out of order would shift every field after it.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				name = dis.ReadUTF();
				desc = dis.ReadUTF();
				m_level = dis.ReadInt();
				m_cityType = dis.ReadInt();
				m_executiveLevel = dis.ReadInt();
				// starId is read as a string, not an int, between executiveLevel and coordX.
				starId = dis.ReadUTF();
				m_coordX = dis.ReadInt();
				m_coordY = dis.ReadInt();
			}
		}
	}
}
