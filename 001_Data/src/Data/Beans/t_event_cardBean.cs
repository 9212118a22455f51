using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_event_card 四十三、t_event_card运营卡池
	/// </summary>
	public class t_event_cardBean
	{
		/// <summary>
		/// t_event_card运营卡池
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_event_card运营卡池
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 开启卡片(成長卡;新手卡;月卡;季卡)()
		/// </summary>
		public string card { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// The card list is kept as one raw string and is not split into card names.
				m_t_id	= dis.ReadInt();
				card	= dis.ReadUTF();
			}
		}
	}
}
