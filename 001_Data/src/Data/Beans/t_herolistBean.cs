/*
 * One table row read by LoadData in a fixed order: id, name and description, then seventeen
 * integers from rank through makeSkill, then tag, tag text and three picture names. name, desc and
 * tagText store raw text and are translated through the language table when read. tag and the
 * picture fields are returned as stored.
 */
namespace Data.Beans
{
	public class t_herolistBean
	{	
		private int m_t_id;
			
		/// <summary>
		/// Raw stored text; the name property translates it when read.
		/// </summary>
		public string m_name;
			
		public string m_desc;
			
		private int m_rank;
			
		private int m_cost;
			
		private int m_amrs;
			
		private int m_range;
			
		private int m_attackRatio;
			
		private int m_attackGrow;
			
		private int m_armorRatio;
			
		private int m_armorGrow;
			
		private int m_siegeRatio;
			
		private int m_siegeGrow;
			
		private int m_speed;
			
		private int m_speedGrow;
			
		private int m_technic;
			
		private int m_technicGrow;
			
		private int m_skill;
			
		private int m_makeSkill;
			
		/// <summary>
		/// Returned as stored, unlike tagText, which goes through the language lookup.
		/// </summary>
		public string tag { get; set; }
			
		public string m_tagText;
			
		public string cardPic { get; set; }
			
		public string big_card { get; set; }
			
		public string avatarBattle { get; set; }
			
		public t_herolistBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string name
		{
			set { m_name = value; }
			
			// If the stored name parses as an integer, it is looked up as a language id, so "1001"
			// returns that entry's text. Otherwise, or when the lookup gives empty text, the raw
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

		public string desc
		{
			set { m_desc = value; }
			
			// Same lookup as name: numeric text becomes language text, and anything else is
			// returned unchanged.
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

		public int rank
		{
			set { m_rank = value; }
			get { return m_rank; }
		}

		public int cost
		{
			set { m_cost = value; }
			get { return m_cost; }
		}

		public int amrs
		{
			set { m_amrs = value; }
			get { return m_amrs; }
		}

		public int range
		{
			set { m_range = value; }
			get { return m_range; }
		}

		public int attackRatio
		{
			set { m_attackRatio = value; }
			get { return m_attackRatio; }
		}

		public int attackGrow
		{
			set { m_attackGrow = value; }
			get { return m_attackGrow; }
		}

		public int armorRatio
		{
			set { m_armorRatio = value; }
			get { return m_armorRatio; }
		}

		public int armorGrow
		{
			set { m_armorGrow = value; }
			get { return m_armorGrow; }
		}

		public int siegeRatio
		{
			set { m_siegeRatio = value; }
			get { return m_siegeRatio; }
		}

		public int siegeGrow
		{
			set { m_siegeGrow = value; }
			get { return m_siegeGrow; }
		}

		public int speed
		{
			set { m_speed = value; }
			get { return m_speed; }
		}

		public int speedGrow
		{
			set { m_speedGrow = value; }
			get { return m_speedGrow; }
		}

		public int technic
		{
			set { m_technic = value; }
			get { return m_technic; }
		}

		public int technicGrow
		{
			set { m_technicGrow = value; }
			get { return m_technicGrow; }
		}

		public int skill
		{
			set { m_skill = value; }
			get { return m_skill; }
		}

		public int makeSkill
		{
			set { m_makeSkill = value; }
			get { return m_makeSkill; }
		}

		public string tagText
		{
			set { m_tagText = value; }
			
			// Same lookup as name, applied to the raw tag text.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_tagText, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_tagText;
	           		}
	           		return languagestr;
	        	}
	        	return m_tagText;	
			}
		}		

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				// The reads must follow the stream's column order exactly; one read out of place
				// shifts every field after it. The text columns go through their setters, which
				// store raw text; translation happens only when the getters are read.
				m_t_id = dis.ReadInt();
				name = dis.ReadUTF();
				desc = dis.ReadUTF();
				m_rank = dis.ReadInt();
				m_cost = dis.ReadInt();
				m_amrs = dis.ReadInt();
				m_range = dis.ReadInt();
				m_attackRatio = dis.ReadInt();
				m_attackGrow = dis.ReadInt();
				m_armorRatio = dis.ReadInt();
				m_armorGrow = dis.ReadInt();
				m_siegeRatio = dis.ReadInt();
				m_siegeGrow = dis.ReadInt();
				m_speed = dis.ReadInt();
				m_speedGrow = dis.ReadInt();
				m_technic = dis.ReadInt();
				m_technicGrow = dis.ReadInt();
				m_skill = dis.ReadInt();
				m_makeSkill = dis.ReadInt();
				tag = dis.ReadUTF();
				tagText = dis.ReadUTF();
				cardPic = dis.ReadUTF();
				big_card = dis.ReadUTF();
				avatarBattle = dis.ReadUTF();
			}
		}
	}
}
