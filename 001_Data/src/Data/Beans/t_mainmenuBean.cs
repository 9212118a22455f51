/*
 * A menu row whose name goes through BeanFactory.getLanguageContent whenever its stored text
 * parses as an integer.
 */
namespace Data.Beans
{
	public class t_mainmenuBean
	{	
		private int m_t_id;
		private string m_name;
			
		public t_mainmenuBean(){}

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
				// Falls back to the raw m_name when parsing fails or when the lookup returns
				// string.Empty.
				if (int.TryParse(m_name, out languageid))
				{
					string languagestr = BeanFactory.getLanguageContent(languageid);
					if (languagestr != string.Empty)
					{
						return languagestr;
					}
				}
				return m_name;
			}
		}

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_name = dis.ReadUTF();
			}
		}
	}
}
