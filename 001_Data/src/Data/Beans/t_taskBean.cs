/*
 * Holds one task row, filled by LoadData from a DataInputStream in a fixed sequence of ints and
 * strings. Two properties translate on each read, name and taskDescription: text that parses as an
 * integer is passed to BeanFactory.getLanguageContent, and the raw text is returned when that
 * gives an empty string. objectiveDescription, target, the two value strings and taskReward are
 * returned as read. The predecessors1 and predecessors2 ints are stored with no checks on their
 * values.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_taskBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        public string m_name;
        public string name
        {
            set { m_name = value; }
            get
            {
                // Example: m_name "4005" yields getLanguageContent(4005) unless that is empty, in
                // which case "4005" is returned; "x1" fails TryParse and is returned as is.
                int m_nameid;
                if (int.TryParse(m_name, out m_nameid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_nameid);
                    if (language_content == string.Empty)
                        return m_name;
                    else
                        return language_content;
                }
                else
                    return m_name;
            }
        }
        private int m_category;
        public int category
        {
            set { m_category = value; }
            get { return m_category; }
        }
        private int m_type;
        public int type
        {
            set { m_type = value; }
            get { return m_type; }
        }
        private int m_link;
        public int link
        {
            set { m_link = value; }
            get { return m_link; }
        }
        private int m_unlock;
        public int unlock
        {
            set { m_unlock = value; }
            get { return m_unlock; }
        }
        private int m_predecessors1;
        public int predecessors1
        {
            set { m_predecessors1 = value; }
            get { return m_predecessors1; }
        }
        private int m_predecessors2;
        public int predecessors2
        {
            set { m_predecessors2 = value; }
            get { return m_predecessors2; }
        }
        public string target { get; set; }
        public string taskValue { get; set; }
        public string taskShowValue { get; set; }
        /// <summary>
        /// objectiveDescription gets no lookup, so a numeric key stored here is returned as digits,
        /// unlike taskDescription below.
        /// </summary>
        public string objectiveDescription { get; set; }
        /// <summary>
        /// Public raw store behind taskDescription; reading the field skips translation.
        /// </summary>
        public string m_taskDescription;
        public string taskDescription
        {
            set { m_taskDescription = value; }
            get
            {
                int m_taskDescriptionid;
                if (int.TryParse(m_taskDescription, out m_taskDescriptionid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_taskDescriptionid);
                    if (language_content == string.Empty)
                        return m_taskDescription;
                    else
                        return language_content;
                }
                else
                    return m_taskDescription;
            }
        }
        public string taskReward { get; set; }
        /// <summary>
        /// Each read consumes the next value, so this order must match the data exactly. The name
        /// and taskDescription setters store raw text, and translation waits for the getters. A
        /// null stream leaves all fields at their defaults.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                m_t_id = dis.ReadInt();
                name = dis.ReadUTF();
                m_category = dis.ReadInt();
                m_type = dis.ReadInt();
                m_link = dis.ReadInt();
                m_unlock = dis.ReadInt();
                m_predecessors1 = dis.ReadInt();
                m_predecessors2 = dis.ReadInt();
                target = dis.ReadUTF();
                taskValue = dis.ReadUTF();
                taskShowValue = dis.ReadUTF();
                objectiveDescription = dis.ReadUTF();
                taskDescription = dis.ReadUTF();
                taskReward = dis.ReadUTF();
            }
        }
    }
}
