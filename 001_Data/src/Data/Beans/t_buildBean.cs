/*
 * Holds one building record (costs, level range, build time, texts, icon and model paths, display
 * transforms), filled from a binary stream by LoadData. Text fields may hold either literal text
 * or a numeric language id. Their getters resolve that id through BeanFactory.getLanguageContent
 * on every read, while the setters store the raw value unchanged. LoadData reads ints and UTF
 * strings interleaved in one fixed order that must match how the stream was written.
 */
using UnityEngine;


namespace Data.Beans
{
    /// <summary>
    /// Plain data holder with no validation. Nothing checks, for example, that level stays at or
    /// below levelCap, or that costs are non-negative.
    /// </summary>
    public class t_buildBean
    {
        // 构造函数
        public t_buildBean()
        {
        }

        /** 默认初始化ID */
        private int m_t_id;
        public int t_id
        {
            get
            {
                return m_t_id;
            }
            set
            {
                m_t_id = value;
            }
        }

        /** 名称 */
        public string m_name;
        /// <summary>
        /// Resolution happens at read time, not load time. For example, stored "1001" parses to id
        /// 1001, and the language text for that id is returned. Stored "Barracks" fails to parse
        /// and is returned as is. A null m_name also fails TryParse, so null comes back.
        /// </summary>
        public string name
        {
            get
            {
                int id;
                // TryParse with default settings also accepts a leading sign and surrounding
                // whitespace, so " 12" or "-5" are treated as ids too.
                bool t = int.TryParse(m_name,out id);
                if (t)
                {
                    string content = BeanFactory.getLanguageContent(id);
                    // Only an exact empty result falls back to the stored id string. Any other
                    // result, including null, is returned as the display text.
                    if (content == string.Empty)
                        return m_name;
                    else
                        return content;
                }
                else
                {
                    return m_name;
                }
            }
            set
            {
                m_name = value;
            }
        }

        /** 起始等级 */
        private int m_level;
        public int level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }

        /** 上限 */
        private int m_levelCap;
        public int levelCap
        {
            get
            {
                return m_levelCap;
            }
            set
            {
                m_levelCap = value;
            }
        }

        /** 建造时间(单位S) */
        private int m_time;
        public int time
        {
            get
            {
                return m_time;
            }
            set
            {
                m_time = value;
            }
        }

        /** 电力 */
        private int m_energy;
        public int energy
        {
            get
            {
                return m_energy;
            }
            set
            {
                m_energy = value;
            }
        }

        /** 钛(有色金属) */
        private int m_titanium;
        public int titanium
        {
            get
            {
                return m_titanium;
            }
            set
            {
                m_titanium = value;
            }
        }

        /** 晶体(稀有金属) */
        private int m_crystal;
        public int crystal
        {
            get
            {
                return m_crystal;
            }
            set
            {
                m_crystal = value;
            }
        }

        /** 氦-3(可控核聚能) */
        private int m_H2;
        public int H2
        {
            get
            {
                return m_H2;
            }
            set
            {
                m_H2 = value;
            }
        }

        /** 水 */
        private int m_water;
        public int water
        {
            get
            {
                return m_water;
            }
            set
            {
                m_water = value;
            }
        }

        /** 描述 */
        public string m_desc;
        public string desc
        {
            get
            {
                int id;
                // Same id-or-text resolution as name, applied to the description.
                bool t = int.TryParse(m_desc,out id);
                if (t)
                {
                    string content = BeanFactory.getLanguageContent(id);
                    if (content == string.Empty)
                        return m_desc;
                    else
                        return content;
                }
                else
                {
                    return m_desc;
                }
            }
            set
            {
                m_desc = value;
            }
        }

        /** 备注 */
        public string m_attention;
        public string attention
        {
            get
            {
                int id;
                // Same id-or-text resolution as name, applied to the remark text.
                bool t = int.TryParse(m_attention,out id);
                if (t)
                {
                    string content = BeanFactory.getLanguageContent(id);
                    if (content == string.Empty)
                        return m_attention;
                    else
                        return content;
                }
                else
                {
                    return m_attention;
                }
            }
            set
            {
                m_attention = value;
            }
        }

        /** 功能描述1 */
        public string m_functionDesc1;
        public string functionDesc1
        {
            get
            {
                int id;
                // Same id-or-text resolution as name. The two numeric descriptions below are not
                // resolved and are returned exactly as loaded.
                bool t = int.TryParse(m_functionDesc1,out id);
                if (t)
                {
                    string content = BeanFactory.getLanguageContent(id);
                    if (content == string.Empty)
                        return m_functionDesc1;
                    else
                        return content;
                }
                else
                {
                    return m_functionDesc1;
                }
            }
            set
            {
                m_functionDesc1 = value;
            }
        }

        /** 功能数值描述11 */
        public string numberDesc11
        {
            // Stored and returned raw, with no language lookup, unlike functionDesc1.
            get;
            set;
        }
        
        /** 功能数值描述12 */
        public string numberDesc12
        {
            get;
            set;
        }

        /** 功能描述的值 */
        private int m_value2;
        /// <summary>
        /// Loaded as an int between the first and second function text groups, not as a string like
        /// the number descriptions.
        /// </summary>
        public int value2
        {
            get
            {
                return m_value2;
            }
            set
            {
                m_value2 = value;
            }
        }

        /** 功能描述2 */
        public string m_functionDesc2;
        public string functionDesc2
        {
            get
            {
                int id;
                // Same id-or-text resolution as name, applied to the second function text.
                bool t = int.TryParse(m_functionDesc2,out id);
                if (t)
                {
                    string content = BeanFactory.getLanguageContent(id);
                    if (content == string.Empty)
                        return m_functionDesc2;
                    else
                        return content;
                }
                else
                {
                    return m_functionDesc2;
                }
            }
            set
            {
                m_functionDesc2 = value;
            }
        }

        /** 功能数值描述21 */
        public string numberDesc21
        {
            get;
            set;
        }
        
        /** 功能数值描述22 */
        public string numberDesc22
        {
            get;
            set;
        }

        /** 小图片路径 */
        public string pic
        {
            // Raw path string as read from the stream. No resolution or checking is done here.
            get;
            set;
        }

        /** 模型 */
        public string model
        {
            get;
            set;
        }

        /** 显示的比例缩放X */
        public string scaleX_UI
        {
            // The scale and offset values are kept as strings, so any conversion to numbers and
            // handling of malformed text is left to the callers.
            get;
            set;
        }

        /** 显示的比例缩放Y */
        public string scaleY_UI
        {
            get;
            set;
        }

        /** 显示的比例缩放Z */
        public string scaleZ_UI
        {
            get;
            set;
        }


        /** 显示的偏移X */
        public string offsetX_UI
        {
            get;
            set;
        }

        /** 显示的偏移Y */
        public string offsetY_UI
        {
            get;
            set;
        }

        /** 显示的偏移Z */
        public string offsetZ_UI
        {
            get;
            set;
        }

        /** 显示的旋转X */
        private int m_rollX_UI;
        /// <summary>
        /// Rotation values, unlike scale and offset, are read as ints.
        /// </summary>
        public int rollX_UI
        {
            get
            {
                return m_rollX_UI;
            }
            set
            {
                m_rollX_UI = value;
            }
        }

        /** 显示的旋转Y */
        private int m_rollY_UI;
        public int rollY_UI
        {
            get
            {
                return m_rollY_UI;
            }
            set
            {
                m_rollY_UI = value;
            }
        }

        /** 显示的旋转Z */
        private int m_rollZ_UI;
        public int rollZ_UI
        {
            get
            {
                return m_rollZ_UI;
            }
            set
            {
                m_rollZ_UI = value;
            }
        }

        /// <summary>
        /// A null stream is ignored and leaves every field at its previous value. Each read
        /// advances the stream, so inserting, removing or reordering a read shifts all later fields
        /// and misreads the rest of the record. There are 30 reads in total: 14 ints and 16
        /// strings.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                // Numeric fields are written straight to their backing fields. The public setters
                // do the same thing, so the results are identical either way.
                m_t_id = dis.ReadInt();
                // The setter stores the raw string, which may be an id, so a language change takes
                // effect on the next get without reloading.
                name = dis.ReadUTF();
                m_level = dis.ReadInt();
                m_levelCap = dis.ReadInt();
                m_time = dis.ReadInt();
                m_energy = dis.ReadInt();
                m_titanium = dis.ReadInt();
                m_crystal = dis.ReadInt();
                m_H2 = dis.ReadInt();
                m_water = dis.ReadInt();
                // desc, attention and functionDesc1 follow consecutively in the stream.
                desc = dis.ReadUTF();
                attention = dis.ReadUTF();
                functionDesc1 = dis.ReadUTF();
                numberDesc11 = dis.ReadUTF();
                numberDesc12 = dis.ReadUTF();
                // This int sits between UTF strings. Reading it as a string would throw off every
                // field after it.
                m_value2 = dis.ReadInt();
                functionDesc2 = dis.ReadUTF();
                numberDesc21 = dis.ReadUTF();
                numberDesc22 = dis.ReadUTF();
                pic = dis.ReadUTF();
                model = dis.ReadUTF();
                // Six UTF strings follow in a row: the three scale components, then the three
                // offsets.
                scaleX_UI = dis.ReadUTF();
                scaleY_UI = dis.ReadUTF();
                scaleZ_UI = dis.ReadUTF();
                offsetX_UI = dis.ReadUTF();
                offsetY_UI = dis.ReadUTF();
                offsetZ_UI = dis.ReadUTF();
                // These three ints close the record. A caller reading several records back to back
                // relies on the stream being positioned just after them.
                m_rollX_UI = dis.ReadInt();
                m_rollY_UI = dis.ReadInt();
                m_rollZ_UI = dis.ReadInt();
            }
        }
    }
}
