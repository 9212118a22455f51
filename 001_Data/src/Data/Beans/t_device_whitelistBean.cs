using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_device_whitelist 三十六、t_device_whitelist设备白名单
	/// </summary>
	public class t_device_whitelistBean
	{
		/// <summary>
		/// t_device_whitelist设备白名单
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_device_whitelist设备白名单
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 设备名稱()
		/// </summary>
		public string device { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves the fields unchanged.
            if(dis != null) {
				// Two reads in column order: the int id, then the device name as text.
				m_t_id	= dis.ReadInt();
				device	= dis.ReadUTF();
			}
		}
	}
}
