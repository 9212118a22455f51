/*
 * One row of an icon table, filled field by field from a DataInputStream by LoadData.
 */
namespace Data.Beans
{
	public class t_iconListBean
	{	
		private int m_t_id;
			
		public string type { get; set; }
			
		private int m_typeId;
			
		public string pic { get; set; }
			
		public t_iconListBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public int typeId
		{
			set { m_typeId = value; }
			get { return m_typeId; }
		}

		/// <summary>
		/// Reads int, string, int, string in that order; a null stream leaves every field at its
		/// default.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				type = dis.ReadUTF();
				m_typeId = dis.ReadInt();
				pic = dis.ReadUTF();
			}
		}
	}
}
