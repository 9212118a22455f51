/*
 * Holds one row of the code-award table, read from a binary stream as four ints and two strings in
 * a fixed order. The t_text property resolves a numeric stored value to localized text through
 * BeanFactory.getLanguageContent, falling back to the raw value. t_item is returned exactly as
 * read.
 */
using UnityEngine;

namespace Data.Beans
{
    /// <summary>
    /// T_code_award 五十、t_code_award激活码奖励
    /// </summary>
    public class t_code_awardBean
    {
        /// <summary>
        /// t_code_award激活码奖励
        /// </summary>
        private int m_t_id;

        /// <summary>
        /// t_code_award激活码奖励
        /// </summary>
        public int t_id
        {
            get { return m_t_id; }
            set { m_t_id = value; }
        }

        /// <summary>
        /// 类型()
        /// </summary>
        private int m_t_type;

        /// <summary>
        /// 类型()
        /// </summary>
        public int t_type
        {
            get { return m_t_type; }
            set { m_t_type = value; }
        }

        /// <summary>
        /// 处理()
        /// </summary>
        private int m_t_deal;

        /// <summary>
        /// 处理()
        /// </summary>
        public int t_deal
        {
            get { return m_t_deal; }
            set { m_t_deal = value; }
        }

        /// <summary>
        /// 描述()
        /// </summary>
        public string m_t_text;

        /// <summary>
        /// For example, if m_t_text is "88", the language text for id 88 is returned, or "88" if
        /// that text is empty. Non-numeric or null values are returned unchanged.
        /// </summary>
        public string t_text
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_t_text, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_t_text;

                    return str;
                }

                return m_t_text;
            }
            set { m_t_text = value; }
        }

        /// <summary>
        /// 数量()
        /// </summary>
        private int m_t_number;

        /// <summary>
        /// 数量()
        /// </summary>
        public int t_number
        {
            get { return m_t_number; }
            set { m_t_number = value; }
        }

        /// <summary>
        /// 道具名称()
        /// </summary>
        public string t_item { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // The reads must stay in this order to match the stream; a null stream leaves the
            // fields as they were.
            if(dis != null) {
                m_t_id = dis.ReadInt();
                m_t_type = dis.ReadInt();
                m_t_deal = dis.ReadInt();
                // The setter stores the raw string; the lookup happens when t_text is read.
                t_text = dis.ReadUTF();
                m_t_number = dis.ReadInt();
                t_item = dis.ReadUTF();
            }
        }
    }
}
