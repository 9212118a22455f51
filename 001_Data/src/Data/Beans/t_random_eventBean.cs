/*
 * Holds one random-event row: ID, name, type, duration, reward text and description. LoadData
 * reads them in that order from a binary stream. The name and description getters resolve numeric
 * text to localized strings on every read.
 */
namespace Data.Beans
{
	public class t_random_eventBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 事件名称  -  事件名称 */
		public string m_name;
			
		/** 类型  -  类型 */
		private int m_type;
			
		/** 持续时间  -  持续时间 */
		private int m_durationtime;
					
		/** 事件奖励  -  事件奖励 */
		public string eventreward { get; set; }
					
		/** 事件描述  -  事件描述 */
		public string m_eventdescription;
		
		public t_random_eventBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							
					
		public string name
		{
			set { m_name = value; }
			
			// A numeric m_name such as "310" is looked up as a language ID, and falls back to the
			// raw text only when the lookup returns string.Empty. Text that does not parse is
			// returned unchanged.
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

		public int type
		{
			set { m_type = value; }
			get { return m_type; }
		}							

		public int durationtime
		{
			set { m_durationtime = value; }
			get { return m_durationtime; }
		}							
					
		/// <summary>
		/// Resolves the same way as name. Reading the public m_eventdescription field directly
		/// skips the lookup and yields the raw text.
		/// </summary>
		public string eventdescription
		{
			set { m_eventdescription = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_eventdescription, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_eventdescription;
	           		}
	           		return languagestr;
	        	}
	        	return m_eventdescription;	
			}
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				name = dis.ReadUTF();
				m_type = dis.ReadInt();
				m_durationtime = dis.ReadInt();
				eventreward = dis.ReadUTF();
				eventdescription = dis.ReadUTF();
			}
		}
	}
}
