/*
 * Holds one union level row: six ints followed by one resource string, all filled by LoadData from
 * a DataInputStream with no range checks or translation.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_unionBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        private int m_level;
        public int level
        {
            set { m_level = value; }
            get { return m_level; }
        }
        private int m_exp;
        public int exp
        {
            set { m_exp = value; }
            get { return m_exp; }
        }
        private int m_UpperLimit;
        public int UpperLimit
        {
            set { m_UpperLimit = value; }
            get { return m_UpperLimit; }
        }
        private int m_official;
        public int official
        {
            set { m_official = value; }
            get { return m_official; }
        }
        private int m_prestige;
        public int prestige
        {
            set { m_prestige = value; }
            get { return m_prestige; }
        }
        public string resource { get; set; }
        /// <summary>
        /// The six ReadInt calls come before the single ReadUTF, matching the declaration order.
        /// Adding a column means adding a read at the matching position, or every later value and
        /// the next record shift. A null stream reads nothing.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                m_t_id = dis.ReadInt();
                m_level = dis.ReadInt();
                m_exp = dis.ReadInt();
                m_UpperLimit = dis.ReadInt();
                m_official = dis.ReadInt();
                m_prestige = dis.ReadInt();
                resource = dis.ReadUTF();
            }
        }
    }
}
