/*
 * Holds one soldier row from a binary config table: LoadData fills every field in one fixed
 * sequence from a DataInputStream, and the properties return the stored values. Four text
 * properties, name, desc, control and characteristics, keep their raw text and translate it on
 * each read. Text that parses as an integer is used as a key for BeanFactory.getLanguageContent,
 * and the raw text comes back when that lookup gives an empty string. All other strings, including
 * the UI scale and offset values, are returned exactly as read, and the int fields have no range
 * checks.
 */
using Data.Beans;

namespace Data.Beans
{
    public class t_soldierBean
    {
        private int m_t_id;
        public int t_id
        {
            set { m_t_id = value; }
            get { return m_t_id; }
        }
        private int m_arms;
        public int arms
        {
            set { m_arms = value; }
            get { return m_arms; }
        }
        /// <summary>
        /// Public raw store behind name; reading m_name directly gives the untranslated text or
        /// key, while the name property applies the language lookup.
        /// </summary>
        public string m_name;
        public string name
        {
            set { m_name = value; }
            // Translates on every get rather than once at load, so the result follows whatever
            // BeanFactory returns at call time. Example: m_name "1203" parses to 1203, so
            // getLanguageContent(1203) is returned, or "1203" itself if that is empty; "abc" fails
            // TryParse and is returned unchanged; a null m_name also fails TryParse and yields
            // null.
            get
            {
                int m_nameid;
                if (int.TryParse(m_name, out m_nameid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_nameid);
                    // Only string.Empty counts as a missed lookup here; any other result replaces
                    // the raw text.
                    if (language_content == string.Empty)
                        return m_name;
                    else
                        return language_content;
                }
                else
                    return m_name;
            }
        }
        private int m_grade;
        public int grade
        {
            set { m_grade = value; }
            get { return m_grade; }
        }
        private int m_level;
        public int level
        {
            set { m_level = value; }
            get { return m_level; }
        }
        private int m_titanium;
        public int titanium
        {
            set { m_titanium = value; }
            get { return m_titanium; }
        }
        private int m_H2;
        public int H2
        {
            set { m_H2 = value; }
            get { return m_H2; }
        }
        private int m_water;
        public int water
        {
            set { m_water = value; }
            get { return m_water; }
        }
        private int m_waterCost;
        public int waterCost
        {
            set { m_waterCost = value; }
            get { return m_waterCost; }
        }
        private int m_cash;
        public int cash
        {
            set { m_cash = value; }
            get { return m_cash; }
        }
        private int m_time;
        public int time
        {
            set { m_time = value; }
            get { return m_time; }
        }
        private int m_upgradeCash;
        public int upgradeCash
        {
            set { m_upgradeCash = value; }
            get { return m_upgradeCash; }
        }
        private int m_upgradeBlueprint;
        public int upgradeBlueprint
        {
            set { m_upgradeBlueprint = value; }
            get { return m_upgradeBlueprint; }
        }
        private int m_upgradeTime;
        public int upgradeTime
        {
            set { m_upgradeTime = value; }
            get { return m_upgradeTime; }
        }
        private int m_attack;
        public int attack
        {
            set { m_attack = value; }
            get { return m_attack; }
        }
        private int m_armor;
        public int armor
        {
            set { m_armor = value; }
            get { return m_armor; }
        }
        private int m_technic;
        public int technic
        {
            set { m_technic = value; }
            get { return m_technic; }
        }
        private int m_siege;
        public int siege
        {
            set { m_siege = value; }
            get { return m_siege; }
        }
        private int m_speed;
        public int speed
        {
            set { m_speed = value; }
            get { return m_speed; }
        }
        private int m_rate;
        public int rate
        {
            set { m_rate = value; }
            get { return m_rate; }
        }
        private int m_hp;
        public int hp
        {
            set { m_hp = value; }
            get { return m_hp; }
        }
        private int m_range;
        public int range
        {
            set { m_range = value; }
            get { return m_range; }
        }
        /// <summary>
        /// Public raw store behind desc, translated on read by the same rule as name.
        /// </summary>
        public string m_desc;
        public string desc
        {
            set { m_desc = value; }
            get
            {
                int m_descid;
                if (int.TryParse(m_desc, out m_descid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_descid);
                    if (language_content == string.Empty)
                        return m_desc;
                    else
                        return language_content;
                }
                else
                    return m_desc;
            }
        }
        /// <summary>
        /// Public raw store behind control, translated on read by the same rule as name.
        /// </summary>
        public string m_control;
        public string control
        {
            set { m_control = value; }
            get
            {
                int m_controlid;
                if (int.TryParse(m_control, out m_controlid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_controlid);
                    if (language_content == string.Empty)
                        return m_control;
                    else
                        return language_content;
                }
                else
                    return m_control;
            }
        }
        /// <summary>
        /// Public raw store behind characteristics, translated on read by the same rule as name.
        /// </summary>
        public string m_characteristics;
        public string characteristics
        {
            set { m_characteristics = value; }
            get
            {
                int m_characteristicsid;
                if (int.TryParse(m_characteristics, out m_characteristicsid))
                {
                    string language_content = BeanFactory.getLanguageContent(m_characteristicsid);
                    if (language_content == string.Empty)
                        return m_characteristics;
                    else
                        return language_content;
                }
                else
                    return m_characteristics;
            }
        }
        /// <summary>
        /// From here to offsetZ_UI the strings are plain auto-properties with no language lookup,
        /// even when they hold digits.
        /// </summary>
        public string model { get; set; }
        public string picture { get; set; }
        public string attack1Eft { get; set; }
        public string bulletEft { get; set; }
        public string idleEft { get; set; }
        public string trailEft { get; set; }
        public string walkEft { get; set; }
        public string dieEft { get; set; }
        public string attackSound { get; set; }
        public string dieSound { get; set; }
        public string icon { get; set; }
        /// <summary>
        /// Scale and offset values are kept as strings, while the roll values below are ints; this
        /// class never parses them into numbers.
        /// </summary>
        public string scaleX_UI { get; set; }
        public string scaleY_UI { get; set; }
        public string scaleZ_UI { get; set; }
        public string offsetX_UI { get; set; }
        public string offsetY_UI { get; set; }
        public string offsetZ_UI { get; set; }
        private int m_rollX_UI;
        public int rollX_UI
        {
            set { m_rollX_UI = value; }
            get { return m_rollX_UI; }
        }
        private int m_rollY_UI;
        public int rollY_UI
        {
            set { m_rollY_UI = value; }
            get { return m_rollY_UI; }
        }
        private int m_rollZ_UI;
        public int rollZ_UI
        {
            set { m_rollZ_UI = value; }
            get { return m_rollZ_UI; }
        }
        private int m_modelRate;
        public int modelRate
        {
            set { m_modelRate = value; }
            get { return m_modelRate; }
        }
        private int m_attackTimes;
        public int attackTimes
        {
            set { m_attackTimes = value; }
            get { return m_attackTimes; }
        }
        private int m_changeTarget;
        public int changeTarget
        {
            set { m_changeTarget = value; }
            get { return m_changeTarget; }
        }
        /// <summary>
        /// modelRange and moveSpeed are strings even though the neighbouring fields are ints, so
        /// their reads in LoadData must stay ReadUTF.
        /// </summary>
        public string modelRange { get; set; }
        public string moveSpeed { get; set; }
        private int m_modelTurn;
        public int modelTurn
        {
            set { m_modelTurn = value; }
            get { return m_modelTurn; }
        }
        private int m_formation;
        public int formation
        {
            set { m_formation = value; }
            get { return m_formation; }
        }
        public string troopNumber { get; set; }
        /// <summary>
        /// Reads exactly one record. Each ReadInt or ReadUTF takes the next value from the stream,
        /// so which field gets which value depends only on the order of these calls. That order
        /// must match the data written for this table; inserting, removing or swapping a line
        /// shifts every later field and misaligns every record read after it. With a null stream
        /// nothing is read and all fields keep their defaults, 0 for ints and null for strings.
        /// </summary>
        public void LoadData(DataInputStream dis)
        {
            if (dis != null)
            {
                // t_id is read first; the container uses it as the dictionary key once LoadData
                // returns.
                m_t_id = dis.ReadInt();
                m_arms = dis.ReadInt();
                // Goes through the name setter, which stores the raw string untouched; translation
                // waits until the getter runs.
                name = dis.ReadUTF();
                m_grade = dis.ReadInt();
                m_level = dis.ReadInt();
                m_titanium = dis.ReadInt();
                m_H2 = dis.ReadInt();
                m_water = dis.ReadInt();
                m_waterCost = dis.ReadInt();
                m_cash = dis.ReadInt();
                m_time = dis.ReadInt();
                m_upgradeCash = dis.ReadInt();
                m_upgradeBlueprint = dis.ReadInt();
                m_upgradeTime = dis.ReadInt();
                m_attack = dis.ReadInt();
                m_armor = dis.ReadInt();
                m_technic = dis.ReadInt();
                m_siege = dis.ReadInt();
                m_speed = dis.ReadInt();
                m_rate = dis.ReadInt();
                m_hp = dis.ReadInt();
                m_range = dis.ReadInt();
                // desc, control and characteristics are likewise stored raw through their setters
                // and translated only on read.
                desc = dis.ReadUTF();
                control = dis.ReadUTF();
                characteristics = dis.ReadUTF();
                // The remaining strings up to offsetZ_UI are assigned to auto-properties exactly
                // as read.
                model = dis.ReadUTF();
                picture = dis.ReadUTF();
                attack1Eft = dis.ReadUTF();
                bulletEft = dis.ReadUTF();
                idleEft = dis.ReadUTF();
                trailEft = dis.ReadUTF();
                walkEft = dis.ReadUTF();
                dieEft = dis.ReadUTF();
                attackSound = dis.ReadUTF();
                dieSound = dis.ReadUTF();
                icon = dis.ReadUTF();
                scaleX_UI = dis.ReadUTF();
                scaleY_UI = dis.ReadUTF();
                scaleZ_UI = dis.ReadUTF();
                offsetX_UI = dis.ReadUTF();
                offsetY_UI = dis.ReadUTF();
                offsetZ_UI = dis.ReadUTF();
                // The read type switches back to int here; each call must keep the type the data
                // holds at this position or the stream goes out of step.
                m_rollX_UI = dis.ReadInt();
                m_rollY_UI = dis.ReadInt();
                m_rollZ_UI = dis.ReadInt();
                m_modelRate = dis.ReadInt();
                m_attackTimes = dis.ReadInt();
                m_changeTarget = dis.ReadInt();
                modelRange = dis.ReadUTF();
                moveSpeed = dis.ReadUTF();
                m_modelTurn = dis.ReadInt();
                m_formation = dis.ReadInt();
                // troopNumber is the last value of the record; when this returns, the stream sits
                // at the start of the next record.
                troopNumber = dis.ReadUTF();
            }
        }
    }
}
