/*
 * A table row read by LoadData as id, integer value, text and number font size, in that order; a
 * null stream leaves every field unset.
 */
namespace Data.Beans
{
	public class t_anythingBean
	{	
		private int m_t_id;
			
		private int m_value;
			
		public string text { get; set; }
			
		private int m_numberFontSize;
			
		public t_anythingBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		/// <summary>
		/// ChatCtr.getMaxSendCountConfig reads this value from row 300 plus the channel value.
		/// </summary>
		public int value
		{
			set { m_value = value; }
			get { return m_value; }
		}

		public int numberFontSize
		{
			set { m_numberFontSize = value; }
			get { return m_numberFontSize; }
		}

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_value = dis.ReadInt();
				text = dis.ReadUTF();
				m_numberFontSize = dis.ReadInt();
			}
		}
	}
}
