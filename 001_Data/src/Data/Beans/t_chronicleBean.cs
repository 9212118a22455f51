/*
 * Holds one row of the chronicle table, read from a binary stream. LoadData reads 17 values, 9
 * ints and 8 strings, in a fixed order that must match how the data was written. Three text fields
 * (name, targetDescription and objectiveDescription) keep a raw value that may be a language id.
 * They resolve it through BeanFactory.getLanguageContent on every read and fall back to the raw
 * text. Other fields are stored as read, without checks.
 */
using UnityEngine;

namespace Data.Beans
{
    /// <summary>
    /// T_chronicle 七、t_chronicle編年史
    /// </summary>
    public class t_chronicleBean
    {
        /// <summary>
        /// t_chronicle編年史
        /// </summary>
        private int m_t_id;

        /// <summary>
        /// t_chronicle編年史
        /// </summary>
        public int t_id
        {
            get { return m_t_id; }
            set { m_t_id = value; }
        }

        /// <summary>
        /// 名稱()
        /// </summary>
        public string m_name;

        /// <summary>
        /// If m_name parses as an int, such as "2301", the text for id 2301 is returned, or "2301"
        /// itself when that lookup gives an empty string. Non-numeric or null values come back
        /// unchanged, and reading m_name directly skips the lookup.
        /// </summary>
        public string name
        {
            get
            {
                int id = 0;

                // Null, empty, non-numeric or out-of-range strings fail here, so no lookup is made
                // for them.
                if(int.TryParse(m_name, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    // When the lookup yields an empty string, the id itself is returned instead of
                    // a blank label.
                    if(str == string.Empty) return m_name;

                    return str;
                }

                return m_name;
            }
            set { m_name = value; }
        }

        /// <summary>
        /// 分類()
        /// </summary>
        private int m_category;

        /// <summary>
        /// 分類()
        /// </summary>
        public int category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        /// <summary>
        /// 編年史類型()
        /// </summary>
        private int m_type;

        /// <summary>
        /// 編年史類型()
        /// </summary>
        public int type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// 解鎖()
        /// </summary>
        private int m_unlock;

        /// <summary>
        /// 解鎖()
        /// </summary>
        public int unlock
        {
            get { return m_unlock; }
            set { m_unlock = value; }
        }

        /// <summary>
        /// 前置編年史id()
        /// </summary>
        private int m_predecessors;

        /// <summary>
        /// 前置編年史id()
        /// </summary>
        public int predecessors
        {
            get { return m_predecessors; }
            set { m_predecessors = value; }
        }

        /// <summary>
        /// 編年史目標內容(Value0類型 Value1:Value2:...)()
        /// </summary>
        public string chronicletarget { get; set; }

        /// <summary>
        /// 目標數值()
        /// </summary>
        private int m_targetValue;

        /// <summary>
        /// 目標數值()
        /// </summary>
        public int targetValue
        {
            get { return m_targetValue; }
            set { m_targetValue = value; }
        }

        /// <summary>
        /// 跑馬燈()
        /// </summary>
        private int m_marquee;

        /// <summary>
        /// 跑馬燈()
        /// </summary>
        public int marquee
        {
            get { return m_marquee; }
            set { m_marquee = value; }
        }

        /// <summary>
        /// 目標顯示()
        /// </summary>
        public string target_display { get; set; }

        /// <summary>
        /// 開啟功能一欄()
        /// </summary>
        public string openfunction { get; set; }

        /// <summary>
        /// 有效期(单位/秒)()
        /// </summary>
        private int m_time;

        /// <summary>
        /// 有效期(单位/秒)()
        /// </summary>
        public int time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        /// <summary>
        /// 任務獎勵保存時間(单位/秒)()
        /// </summary>
        private int m_reward_range;

        /// <summary>
        /// 任務獎勵保存時間(单位/秒)()
        /// </summary>
        public int reward_range
        {
            get { return m_reward_range; }
            set { m_reward_range = value; }
        }

        /// <summary>
        /// 編年史獎勵()
        /// </summary>
        public string targetReward { get; set; }

        /// <summary>
        /// 功能介面顯示()
        /// </summary>
        public string function_display { get; set; }

        /// <summary>
        /// 目標描述()
        /// </summary>
        public string m_targetDescription;

        /// <summary>
        /// Applies the same id-or-text resolution as name to m_targetDescription; the lookup runs
        /// on every get, not at load time.
        /// </summary>
        public string targetDescription
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_targetDescription, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_targetDescription;

                    return str;
                }

                return m_targetDescription;
            }
            set { m_targetDescription = value; }
        }

        /// <summary>
        /// 目标完成描述()
        /// </summary>
        public string m_objectiveDescription;

        /// <summary>
        /// Repeats the pattern for m_objectiveDescription, so both description fields follow the
        /// current language table when read.
        /// </summary>
        public string objectiveDescription
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_objectiveDescription, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_objectiveDescription;

                    return str;
                }

                return m_objectiveDescription;
            }
            set { m_objectiveDescription = value; }
        }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field untouched, and nothing reports that no row was
            // read.
            if(dis != null) {
                // The reads must follow the stream's column order exactly; one missing or extra
                // read shifts all later fields.
                m_t_id = dis.ReadInt();
                // Stored raw through the setter; resolution waits for the getter.
                name = dis.ReadUTF();
                m_category = dis.ReadInt();
                m_type = dis.ReadInt();
                m_unlock = dis.ReadInt();
                m_predecessors = dis.ReadInt();
                // chronicletarget, target_display, openfunction, targetReward and function_display
                // are kept as the raw strings read here; this class does not split or parse them.
                chronicletarget = dis.ReadUTF();
                m_targetValue = dis.ReadInt();
                m_marquee = dis.ReadInt();
                target_display = dis.ReadUTF();
                openfunction = dis.ReadUTF();
                // time and reward_range are read as ints, in this order, between openfunction and
                // targetReward.
                m_time = dis.ReadInt();
                m_reward_range = dis.ReadInt();
                targetReward = dis.ReadUTF();
                function_display = dis.ReadUTF();
                // The last two reads go through setters that store raw text, so the descriptions
                // are localized later by their getters.
                targetDescription = dis.ReadUTF();
                objectiveDescription = dis.ReadUTF();
            }
        }
    }
}
