/*
 * A table row read by LoadData as id, name, model name, reward, troop number and troop level, in
 * that fixed order; a null stream leaves every field unset.
 */
namespace Data.Beans
{
	public class t_Interstellar_caravanBean
	{	
		private int m_t_id;
			
		public string m_name;
			
		public string modelname { get; set; }
			
		public string reward { get; set; }
			
		private int m_troopsnumber;
			
		private int m_troopslv_Client;
			
		public t_Interstellar_caravanBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string name
		{
			set { m_name = value; }
			
			// A name that parses as an integer is treated as a language id, so "1001" returns that
			// entry's text. A non-numeric name, or an id whose text comes back empty, is returned
			// unchanged.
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

		public int troopsnumber
		{
			set { m_troopsnumber = value; }
			get { return m_troopsnumber; }
		}

		public int troopslv_Client
		{
			set { m_troopslv_Client = value; }
			get { return m_troopslv_Client; }
		}

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				// Goes through the name setter, which stores the raw text; the language lookup
				// happens only when name is read.
				name = dis.ReadUTF();
				modelname = dis.ReadUTF();
				reward = dis.ReadUTF();
				m_troopsnumber = dis.ReadInt();
				m_troopslv_Client = dis.ReadInt();
			}
		}
	}
}
