/*
 * Holds one row of the building-construction table, read from a binary data stream. LoadData fills
 * every field from one fixed sequence of ints and UTF strings, so the stream layout and the read
 * order here must stay in step. Five text fields (name, maxDesc, desc, functionDesc1,
 * functionDesc2) store a raw value that may be a numeric language id. Their getters resolve it
 * through BeanFactory.getLanguageContent on every read and fall back to the raw text. All other
 * members are plain stored values, with no checks or conversions.
 */
using UnityEngine;

namespace Data.Beans
{
    /// <summary>
    /// T_building 三十二、t_building籌建數據
    /// </summary>
    public class t_buildingBean
    {
        /// <summary>
        /// t_building籌建數據
        /// </summary>
        private int m_t_id;

        /// <summary>
        /// t_building籌建數據
        /// </summary>
        public int t_id
        {
            // Set from the first int of the record by LoadData; nothing in this class checks that
            // ids are unique or positive.
            get { return m_t_id; }
            set { m_t_id = value; }
        }

        /// <summary>
        /// 名字()
        /// </summary>
        public string m_name;

        /// <summary>
        /// Returns localized text when the stored value is a language id. For example, if m_name is
        /// "1005", it parses to 1005 and the text from getLanguageContent(1005) is returned; if
        /// that text is empty, the raw "1005" comes back instead. If m_name is "Hangar", parsing
        /// fails and the value is returned unchanged. Reading the public m_name field skips this
        /// step and gives the raw value.
        /// </summary>
        public string name
        {
            get
            {
                // Only a holder for the out argument; when parsing fails, its value is not used.
                int id = 0;

                // Parsing uses the default integer style, so a leading sign or surrounding
                // whitespace still counts as an id. Null, an empty string, other text, or a number
                // outside the int range fails and skips the lookup.
                if(int.TryParse(m_name, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    // Only an exact empty result triggers the fallback, so the id itself is shown
                    // instead of a blank label; any other result is passed through as is.
                    if(str == string.Empty) return m_name;

                    return str;
                }

                // Reached for null or non-numeric values, which are returned as they are.
                return m_name;
            }
            // The setter stores the raw value without resolving it, so the language lookup runs on
            // each get and reflects whatever BeanFactory returns at that moment.
            set { m_name = value; }
        }

        /// <summary>
        /// 等級()
        /// </summary>
        private int m_level;

        /// <summary>
        /// 等級()
        /// </summary>
        public int level
        {
            get { return m_level; }
            set { m_level = value; }
        }

        /// <summary>
        /// 等級上限()
        /// </summary>
        private int m_levelCap;

        /// <summary>
        /// 等級上限()
        /// </summary>
        public int levelCap
        {
            get { return m_levelCap; }
            set { m_levelCap = value; }
        }

        /// <summary>
        /// 初始地圖屬性()
        /// </summary>
        public string InitialGrade { get; set; }

        /// <summary>
        /// Read from the stream directly after InitialGrade and kept as raw text; nothing here
        /// parses or localizes it.
        /// </summary>
        public string LandGrade { get; set; }

        /// <summary>
        /// 解锁条件()
        /// </summary>
        public string unlockCondition { get; set; }

        /// <summary>
        /// 籌建時間(秒)()
        /// </summary>
        private int m_time;

        /// <summary>
        /// 籌建時間(秒)()
        /// </summary>
        public int time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        /// <summary>
        /// 钛消耗()
        /// </summary>
        private int m_titanium;

        /// <summary>
        /// 钛消耗()
        /// </summary>
        public int titanium
        {
            get { return m_titanium; }
            set { m_titanium = value; }
        }

        /// <summary>
        /// 水晶消耗()
        /// </summary>
        private int m_crystal;

        /// <summary>
        /// 水晶消耗()
        /// </summary>
        public int crystal
        {
            get { return m_crystal; }
            set { m_crystal = value; }
        }

        /// <summary>
        /// 重氢消耗()
        /// </summary>
        private int m_H2;

        /// <summary>
        /// 重氢消耗()
        /// </summary>
        public int H2
        {
            get { return m_H2; }
            set { m_H2 = value; }
        }

        /// <summary>
        /// 水消耗()
        /// </summary>
        private int m_water;

        /// <summary>
        /// 水消耗()
        /// </summary>
        public int water
        {
            get { return m_water; }
            set { m_water = value; }
        }

        /// <summary>
        /// 城建最大手动加成效果()
        /// </summary>
        private int m_buffMax;

        /// <summary>
        /// 城建最大手动加成效果()
        /// </summary>
        public int buffMax
        {
            get { return m_buffMax; }
            set { m_buffMax = value; }
        }

        /// <summary>
        /// 达到最大值时功能数字恒定()
        /// </summary>
        private int m_maxvalue1;

        /// <summary>
        /// 达到最大值时功能数字恒定()
        /// </summary>
        public int maxvalue1
        {
            get { return m_maxvalue1; }
            set { m_maxvalue1 = value; }
        }

        /// <summary>
        /// 達到最大值時描述()
        /// </summary>
        public string m_maxDesc;

        /// <summary>
        /// Uses the same id-or-text resolution as name: a numeric m_maxDesc is looked up in the
        /// language table, and an empty lookup result falls back to the stored string.
        /// </summary>
        public string maxDesc
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_maxDesc, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_maxDesc;

                    return str;
                }

                return m_maxDesc;
            }
            set { m_maxDesc = value; }
        }

        /// <summary>
        /// 功能描述()
        /// </summary>
        public string m_desc;

        /// <summary>
        /// Resolves m_desc the same way; the numberDesc fields, by contrast, are returned exactly
        /// as loaded.
        /// </summary>
        public string desc
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_desc, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_desc;

                    return str;
                }

                return m_desc;
            }
            set { m_desc = value; }
        }

        /// <summary>
        /// 功能数值1()
        /// </summary>
        private int m_buff1;

        /// <summary>
        /// 功能数值1()
        /// </summary>
        public int buff1
        {
            get { return m_buff1; }
            set { m_buff1 = value; }
        }

        /// <summary>
        /// 最低值1()
        /// </summary>
        private int m_value1;

        /// <summary>
        /// 最低值1()
        /// </summary>
        public int value1
        {
            get { return m_value1; }
            set { m_value1 = value; }
        }

        /// <summary>
        /// 功能1描述()
        /// </summary>
        public string m_functionDesc1;

        /// <summary>
        /// functionDesc1 and functionDesc2 share this lookup, while their companion strings
        /// numberDesc11/12 and numberDesc21/22 are never resolved through the language table.
        /// </summary>
        public string functionDesc1
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_functionDesc1, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_functionDesc1;

                    return str;
                }

                return m_functionDesc1;
            }
            set { m_functionDesc1 = value; }
        }

        /// <summary>
        /// 当前数值1描述()
        /// </summary>
        public string numberDesc11 { get; set; }

        /// <summary>
        /// 下一等级1值描述()
        /// </summary>
        public string numberDesc12 { get; set; }

        /// <summary>
        /// 功能数值2()
        /// </summary>
        private int m_buff2;

        /// <summary>
        /// 功能数值2()
        /// </summary>
        public int buff2
        {
            get { return m_buff2; }
            set { m_buff2 = value; }
        }

        /// <summary>
        /// 最低值2()
        /// </summary>
        private int m_value2;

        /// <summary>
        /// 最低值2()
        /// </summary>
        public int value2
        {
            get { return m_value2; }
            set { m_value2 = value; }
        }

        /// <summary>
        /// 功能2描述()
        /// </summary>
        public string m_functionDesc2;

        /// <summary>
        /// Resolves m_functionDesc2 with the same parse, lookup and empty-result fallback as
        /// functionDesc1.
        /// </summary>
        public string functionDesc2
        {
            get
            {
                int id = 0;

                if(int.TryParse(m_functionDesc2, out id)) 
                {
                    string str = BeanFactory.getLanguageContent(id);

                    if(str == string.Empty) return m_functionDesc2;

                    return str;
                }

                return m_functionDesc2;
            }
            set { m_functionDesc2 = value; }
        }

        /// <summary>
        /// 当前数值2描述()
        /// </summary>
        public string numberDesc21 { get; set; }

        /// <summary>
        /// 下一等级2值描述()
        /// </summary>
        public string numberDesc22 { get; set; }

        /// <summary>
        /// 坐标()
        /// </summary>
        public string coordinate { get; set; }

        /// <summary>
        /// 图片()
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 模型()
        /// </summary>
        public string model { get; set; }

        /// <summary>
        /// 比例X(UI)()
        /// </summary>
        public string scaleX_UI { get; set; }

        /// <summary>
        /// 比例Y(UI)()
        /// </summary>
        public string scaleY_UI { get; set; }

        /// <summary>
        /// 比例Z(UI)()
        /// </summary>
        public string scaleZ_UI { get; set; }

        /// <summary>
        /// 偏移X(UI)()
        /// </summary>
        public string offsetX_UI { get; set; }

        /// <summary>
        /// 偏移Y(UI)()
        /// </summary>
        public string offsetY_UI { get; set; }

        /// <summary>
        /// 偏移Z(UI)()
        /// </summary>
        public string offsetZ_UI { get; set; }

        /// <summary>
        /// 铺X(UI)()
        /// </summary>
        private int m_rollX_UI;

        /// <summary>
        /// 铺X(UI)()
        /// </summary>
        public int rollX_UI
        {
            // The three roll values are ints read at the end of the record, whereas the scale and
            // offset values above are strings that this class never converts to numbers.
            get { return m_rollX_UI; }
            set { m_rollX_UI = value; }
        }

        /// <summary>
        /// 铺Y(UI)()
        /// </summary>
        private int m_rollY_UI;

        /// <summary>
        /// 铺Y(UI)()
        /// </summary>
        public int rollY_UI
        {
            get { return m_rollY_UI; }
            set { m_rollY_UI = value; }
        }

        /// <summary>
        /// 铺Z(UI)()
        /// </summary>
        private int m_rollZ_UI;

        /// <summary>
        /// 铺Z(UI)()
        /// </summary>
        public int rollZ_UI
        {
            get { return m_rollZ_UI; }
            set { m_rollZ_UI = value; }
        }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // With a null stream the method returns without reading, so the object keeps its
            // previous values, which are 0 and null on a fresh instance.
            if(dis != null) {
                // Each read consumes the next value from the stream, so this order must match the
                // writer exactly: 38 values, 17 ints and 21 strings. Swapping two lines, or adding
                // a column on only one side, shifts every later field and can mix int data with
                // string data.
                m_t_id = dis.ReadInt();
                // Assigning through the setter stores the raw string, just as writing m_name
                // would; localization is deferred to the getter.
                name = dis.ReadUTF();
                m_level = dis.ReadInt();
                m_levelCap  = dis.ReadInt();
                InitialGrade  = dis.ReadUTF();
                LandGrade  = dis.ReadUTF();
                unlockCondition  = dis.ReadUTF();
                m_time  = dis.ReadInt();
                m_titanium  = dis.ReadInt();
                m_crystal  = dis.ReadInt();
                m_H2  = dis.ReadInt();
                m_water  = dis.ReadInt();
                m_buffMax  = dis.ReadInt();
                m_maxvalue1  = dis.ReadInt();
                // Like name, these go through setters that keep the raw text, so a numeric id is
                // stored as read.
                maxDesc  = dis.ReadUTF();
                desc  = dis.ReadUTF();
                m_buff1  = dis.ReadInt();
                m_value1  = dis.ReadInt();
                functionDesc1  = dis.ReadUTF();
                numberDesc11  = dis.ReadUTF();
                numberDesc12  = dis.ReadUTF();
                m_buff2  = dis.ReadInt();
                m_value2  = dis.ReadInt();
                functionDesc2  = dis.ReadUTF();
                numberDesc21  = dis.ReadUTF();
                numberDesc22  = dis.ReadUTF();
                coordinate  = dis.ReadUTF();
                pic  = dis.ReadUTF();
                model  = dis.ReadUTF();
                // Scale and offset are read as UTF strings, not as ints like the roll values read
                // last.
                scaleX_UI  = dis.ReadUTF();
                scaleY_UI  = dis.ReadUTF();
                scaleZ_UI  = dis.ReadUTF();
                offsetX_UI  = dis.ReadUTF();
                offsetY_UI  = dis.ReadUTF();
                offsetZ_UI  = dis.ReadUTF();
                // The final three ints close the record, leaving the stream positioned just past
                // this row.
                m_rollX_UI  = dis.ReadInt();
                m_rollY_UI  = dis.ReadInt();
                m_rollZ_UI  = dis.ReadInt();
            }
        }
    }
}
