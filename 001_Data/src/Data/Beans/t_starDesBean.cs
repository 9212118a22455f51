/*
 * Holds one row of a star table, filled by LoadData from a DataInputStream in a fixed order. name
 * is the only translated field: integer-looking text is resolved through
 * BeanFactory.getLanguageContent, falling back to the raw text on an empty result. describe is
 * stored as an int and gets no lookup here, and the coordinate, quantity, scale and recommendCoord
 * strings are kept unparsed.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_starDesBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        private int m_PlayerCapacity;
        public int PlayerCapacity
        {
            set { m_PlayerCapacity = value; }
            get { return m_PlayerCapacity; }
        }
        public string m_name;
        public string name
        {
            set { m_name = value; }
            get
            {
                int m_nameid;
                // Example: "88" becomes getLanguageContent(88), or stays "88" if that is empty;
                // non-numeric or null text is returned as stored.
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
        /// <summary>
        /// Unlike name, describe is a raw int; this class does not translate it.
        /// </summary>
        private int m_describe;
        public int describe
        {
            set { m_describe = value; }
            get { return m_describe; }
        }
        public string icon { get; set; }
        private int m_xLength;
        public int xLength
        {
            set { m_xLength = value; }
            get { return m_xLength; }
        }
        private int m_yLength;
        public int yLength
        {
            set { m_yLength = value; }
            get { return m_yLength; }
        }
        public string quantity { get; set; }
        public string coordinate { get; set; }
        public string scale { get; set; }
        private int m_type;
        public int type
        {
            set { m_type = value; }
            get { return m_type; }
        }
        private int m_maxCityCount;
        public int maxCityCount
        {
            set { m_maxCityCount = value; }
            get { return m_maxCityCount; }
        }
        public string recommendCoord { get; set; }
        /// <summary>
        /// Reads one record. Swapping any two reads, for example xLength and yLength, silently
        /// exchanges their values, and changing the count of reads misaligns the next record. A
        /// null stream leaves the defaults.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                m_t_id = dis.ReadInt();
                m_PlayerCapacity = dis.ReadInt();
                name = dis.ReadUTF();
                m_describe = dis.ReadInt();
                icon = dis.ReadUTF();
                m_xLength = dis.ReadInt();
                m_yLength = dis.ReadInt();
                quantity = dis.ReadUTF();
                coordinate = dis.ReadUTF();
                scale = dis.ReadUTF();
                m_type = dis.ReadInt();
                m_maxCityCount = dis.ReadInt();
                recommendCoord = dis.ReadUTF();
            }
        }
    }
}
