/*
 * A table row read by LoadData as id, name, then six integers in a fixed order (hangType,
 * flyAction, flySpeed, hitType, hitEftId, isdelete). Here name is returned as stored, with no
 * language lookup.
 */
namespace Data.Beans
{
	public class t_battle_effectBean
	{	
		private int m_t_id;
			
		public string name { get; set; }

		public int hangType { get; set; }

		public int flyAction { get; set; }

		public int flySpeed { get; set; }

		public int hitType { get; set; }

		public int hitEftId { get; set; }

		public int isdelete { get; set; }
			
		public t_battle_effectBean(){}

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
				name = dis.ReadUTF();
				hangType = dis.ReadInt();
				flyAction = dis.ReadInt();
				flySpeed = dis.ReadInt();
				hitType = dis.ReadInt();
				hitEftId = dis.ReadInt();
				isdelete = dis.ReadInt();
			}
		}
	}
}
