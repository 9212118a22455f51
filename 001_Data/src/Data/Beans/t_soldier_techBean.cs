/*
 * Holds one soldier tech row read by LoadData from a DataInputStream in a fixed sequence. Only
 * tech_name translates on read: text that parses as an integer is looked up through
 * BeanFactory.getLanguageContent, and the raw text is returned when the lookup is empty. The plain
 * name and description properties, and every buff string, come back exactly as read.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_soldier_techBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        private int m_tech_id;
        public int tech_id
        {
            set { m_tech_id = value; }
            get { return m_tech_id; }
        }
        /// <summary>
        /// Public raw store for tech_name; the property getter, not this field, applies the
        /// language lookup, so "57" here may read back as translated text there.
        /// </summary>
        public string m_tech_name;
        public string tech_name
        {
            set { m_tech_name = value; }
            get
            {
                int m_tech_nameid;
                if (int.TryParse(m_tech_name, out m_tech_nameid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_tech_nameid);
                    if (language_content == string.Empty)
                        return m_tech_name;
                    else
                        return language_content;
                }
                else
                    return m_tech_name;
            }
        }
        private int m_soldier;
        public int soldier
        {
            set { m_soldier = value; }
            get { return m_soldier; }
        }
        private int m_max_level;
        public int max_level
        {
            set { m_max_level = value; }
            get { return m_max_level; }
        }
        private int m_level;
        public int level
        {
            set { m_level = value; }
            get { return m_level; }
        }
        private int m_unlock_t_id;
        public int unlock_t_id
        {
            set { m_unlock_t_id = value; }
            get { return m_unlock_t_id; }
        }
        public string battle_buff { get; set; }
        public string normal_buff { get; set; }
        public string normal_buff_parameter { get; set; }
        public string position { get; set; }
        /// <summary>
        /// name and description are auto-properties with no lookup, unlike tech_name, so numeric
        /// text in them is returned as digits.
        /// </summary>
        public string name { get; set; }
        public string description { get; set; }
        public string buff_number { get; set; }
        /// <summary>
        /// The read order must match the record layout field for field; a null stream leaves every
        /// field at its default.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                m_t_id = dis.ReadInt();
                m_tech_id = dis.ReadInt();
                tech_name = dis.ReadUTF();
                m_soldier = dis.ReadInt();
                m_max_level = dis.ReadInt();
                m_level = dis.ReadInt();
                m_unlock_t_id = dis.ReadInt();
                battle_buff = dis.ReadUTF();
                normal_buff = dis.ReadUTF();
                normal_buff_parameter = dis.ReadUTF();
                position = dis.ReadUTF();
                name = dis.ReadUTF();
                description = dis.ReadUTF();
                buff_number = dis.ReadUTF();
            }
        }
    }
}
