/*
 * A table row holding an id and a reward string, read in that order by LoadData; a null stream
 * leaves both unset.
 */
namespace Data.Beans
{
	public class t_RewardBean
	{	
		private int m_t_id;
			
		public string reward { get; set; }
			
		public t_RewardBean(){}

		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}

		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				reward = dis.ReadUTF();
			}
		}
	}
}
