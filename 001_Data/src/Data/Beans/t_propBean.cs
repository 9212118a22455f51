/*
 * Holds one item-definition row read from a binary stream. LoadData reads seven values in a fixed
 * order. The name getter turns a numeric stored name into localized text through BeanFactory each
 * time it is read.
 */
namespace Data.Beans
{
	public class t_propBean
	{	
		/** ID  -  ID */
		private int m_t_id;
			
		/** 类型  -  类型 */
		private int m_type;
			
		/** icon  -  icon */
		private int m_icon;
					
		/** 名称  -  名称 */
		public string m_name;
			
		/** 中文名称  -  中文名称 */
		public string chinesename { get; set; }
					
		/** 类型value  -  类型value */
		private int m_reward;
			
		/** 用途  -  用途 */
		private int m_purpose;
		
		public t_propBean(){}
	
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

		public int icon
		{
			set { m_icon = value; }
			get { return m_icon; }
		}							
					
		public string name
		{
			set { m_name = value; }
			
			// If the stored text parses as an integer, such as "2041", it is used as a language
			// ID. An empty lookup result falls back to the stored text, and any other result, null
			// included, is returned. Text that does not parse, or null text, is returned as
			// stored.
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
					
		public int reward
		{
			set { m_reward = value; }
			get { return m_reward; }
		}							

		public int purpose
		{
			set { m_purpose = value; }
			get { return m_purpose; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_type = dis.ReadInt();
				m_icon = dis.ReadInt();
				name = dis.ReadUTF();
				chinesename = dis.ReadUTF();
				m_reward = dis.ReadInt();
				m_purpose = dis.ReadInt();
			}
		}
	}
}
