/*
 * Holds one timed gift row of three ints and a string, read by LoadData in the order t_id, t_time,
 * t_gift, t_sort.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_timegiftBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        private int m_t_time;
        public int t_time
        {
            set { m_t_time = value; }
            get { return m_t_time; }
        }
        public string t_gift { get; set; }
        private int m_t_sort;
        public int t_sort
        {
            set { m_t_sort = value; }
            get { return m_t_sort; }
        }
        /// <summary>
        /// The interleaved int, string, int reads must match the data layout; a null stream leaves
        /// every field at its default.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                m_t_id = dis.ReadInt();
                m_t_time = dis.ReadInt();
                t_gift = dis.ReadUTF();
                m_t_sort = dis.ReadInt();
            }
        }
    }
}
