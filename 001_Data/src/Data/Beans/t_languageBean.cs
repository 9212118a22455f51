/*
 * One row with an id and two strings, chinese and english, which are returned exactly as read.
 */
namespace Data.Beans
{
	public class t_languageBean
	{	
		private int m_t_id;
			
		private string m_chinese;
			
		private string m_english;
			
		public t_languageBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public string chinese
		{
			set { m_chinese = value; }
			get { return m_chinese; }
		}

		public string english
		{
			set { m_english = value; }
			get { return m_english; }
		}

		/// <summary>
		/// The byte order is an int followed by two length-prefixed strings, and nothing is
		/// translated here.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_chinese = dis.ReadUTF();
				m_english = dis.ReadUTF();
			}
		}
	}
}
