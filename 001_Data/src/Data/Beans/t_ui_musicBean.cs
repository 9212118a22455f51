/*
 * Holds one row pairing an int t_id with a t_music string, read in that order by LoadData; a null
 * stream reads nothing.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_ui_musicBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        public string t_music { get; set; }
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                m_t_id = dis.ReadInt();
                t_music = dis.ReadUTF();
            }
        }
    }
}
