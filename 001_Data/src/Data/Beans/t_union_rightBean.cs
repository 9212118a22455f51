/*
 * Holds one union rights row of sixteen ints: t_id first, then fifteen further ints, quit through
 * diplomacy. LoadData fills them with one ReadInt each in declaration order. None are strings, so
 * no language lookup or parsing applies. The class checks no values, so whatever numbers the data
 * holds are returned as is.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_union_rightBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        private int m_quit;
        public int quit
        {
            set { m_quit = value; }
            get { return m_quit; }
        }
        private int m_dissolve;
        public int dissolve
        {
            set { m_dissolve = value; }
            get { return m_dissolve; }
        }
        private int m_join;
        public int join
        {
            set { m_join = value; }
            get { return m_join; }
        }
        private int m_invite;
        public int invite
        {
            set { m_invite = value; }
            get { return m_invite; }
        }
        private int m_kick;
        public int kick
        {
            set { m_kick = value; }
            get { return m_kick; }
        }
        private int m_transfer;
        public int transfer
        {
            set { m_transfer = value; }
            get { return m_transfer; }
        }
        private int m_appoint_officer;
        public int appoint_officer
        {
            set { m_appoint_officer = value; }
            get { return m_appoint_officer; }
        }
        private int m_appoint_deputy;
        public int appoint_deputy
        {
            set { m_appoint_deputy = value; }
            get { return m_appoint_deputy; }
        }
        private int m_appoint_executive;
        public int appoint_executive
        {
            set { m_appoint_executive = value; }
            get { return m_appoint_executive; }
        }
        private int m_mail;
        public int mail
        {
            set { m_mail = value; }
            get { return m_mail; }
        }
        private int m_mark;
        public int mark
        {
            set { m_mark = value; }
            get { return m_mark; }
        }
        private int m_notice;
        public int notice
        {
            set { m_notice = value; }
            get { return m_notice; }
        }
        private int m_donate;
        public int donate
        {
            set { m_donate = value; }
            get { return m_donate; }
        }
        private int m_declare;
        public int declare
        {
            set { m_declare = value; }
            get { return m_declare; }
        }
        private int m_diplomacy;
        public int diplomacy
        {
            set { m_diplomacy = value; }
            get { return m_diplomacy; }
        }
        /// <summary>
        /// Reads exactly sixteen ints. Because every field has the same type, a misordered read
        /// raises no error; two swapped lines, say kick and transfer, would silently exchange those
        /// values. This order must therefore mirror the data column for column.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                // t_id comes first; the container keys its dictionary on it after this method
                // returns.
                m_t_id = dis.ReadInt();
                // quit begins the fifteen remaining ints, each taken as a single value with no
                // conversion.
                m_quit = dis.ReadInt();
                m_dissolve = dis.ReadInt();
                m_join = dis.ReadInt();
                m_invite = dis.ReadInt();
                m_kick = dis.ReadInt();
                m_transfer = dis.ReadInt();
                // The three appoint values are separate columns read one after another; keep them
                // in this order.
                m_appoint_officer = dis.ReadInt();
                m_appoint_deputy = dis.ReadInt();
                m_appoint_executive = dis.ReadInt();
                m_mail = dis.ReadInt();
                m_mark = dis.ReadInt();
                m_notice = dis.ReadInt();
                m_donate = dis.ReadInt();
                m_declare = dis.ReadInt();
                // diplomacy is the last value; after it the stream is positioned at the next
                // record.
                m_diplomacy = dis.ReadInt();
            }
        }
    }
}
