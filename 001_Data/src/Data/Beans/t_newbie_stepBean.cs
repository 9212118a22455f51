/*
 * One step row. describe is resolved through the language lookup on each read, while sound, guider
 * and fingermove are returned as stored.
 */
namespace Data.Beans
{
	public class t_newbie_stepBean
	{	
		private int m_t_id;
			
		public string m_describe;
			
		public string sound { get; set; }
			
		public string guider { get; set; }
			
		private int m_fingermove;
			
		public t_newbie_stepBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string describe
		{
			set { m_describe = value; }
			
			get
			{
				int languageid;
	 			// For example, m_describe "45" is looked up as id 45, and if that lookup yields
	 			// string.Empty, "45" itself is returned.
	 			bool canchange = int.TryParse(m_describe, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_describe;
	           		}
	           		return languagestr;
	        	}
	        	return m_describe;	
			}
		}		

		public int fingermove
		{
			set { m_fingermove = value; }
			get { return m_fingermove; }
		}

		/// <summary>
		/// The order on disk is an int, three strings, then an int. describe is assigned through
		/// its setter, which keeps the raw string.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				describe = dis.ReadUTF();
				sound = dis.ReadUTF();
				guider = dis.ReadUTF();
				m_fingermove = dis.ReadInt();
			}
		}
	}
}
