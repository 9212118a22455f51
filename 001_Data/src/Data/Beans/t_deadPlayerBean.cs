using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_deadPlayer 六十四、t_playerdead领地墓场
	/// </summary>
	public class t_deadPlayerBean
	{
		/// <summary>
		/// t_playerdead领地墓场
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_playerdead领地墓场
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 墓场声望消耗()
		/// </summary>
		public string t_prestige { get; set; }

		/// <summary>
		/// 墓场领取条件()
		/// </summary>
		public string t_conditions { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// One int id, then the prestige and conditions strings, both kept unparsed.
				m_t_id	= dis.ReadInt();
				t_prestige	= dis.ReadUTF();
				t_conditions	= dis.ReadUTF();
			}
		}
	}
}
