/*
 * Holds one share row: ID, description, share type, share parameter and reward text. LoadData
 * reads them in that order. The description getter resolves numeric text to localized content
 * through BeanFactory.
 */
namespace Data.Beans
{
	public class t_shareBean
	{	
		/** 序列  -  序列 */
		private int m_t_id;
			
		/** 描述  -  描述 */
		public string m_t_desc;
			
		/** 分享类型  -  分享类型 */
		private int m_t_type;
			
		/** 分享参数  -  分享参数 */
		private int m_t_param;
					
		/** 奖励  -  奖励 */
		public string t_reward { get; set; }
		
		public t_shareBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							
					
		public string t_desc
		{
			set { m_t_desc = value; }
			
			// The lookup happens on each read. Stored "5001" returns the language entry for 5001
			// unless that entry is string.Empty, in which case "5001" itself is returned.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_t_desc, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_t_desc;
	           		}
	           		return languagestr;
	        	}
	        	return m_t_desc;	
			}
		}		

		public int t_type
		{
			set { m_t_type = value; }
			get { return m_t_type; }
		}							

		public int t_param
		{
			set { m_t_param = value; }
			get { return m_t_param; }
		}		
		
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				t_desc = dis.ReadUTF();
				m_t_type = dis.ReadInt();
				m_t_param = dis.ReadInt();
				t_reward = dis.ReadUTF();
			}
		}
	}
}
