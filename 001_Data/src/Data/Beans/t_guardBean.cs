/*
 * Holds one row of the garrison table, read from a binary stream. LoadData reads 20 values, 16
 * ints followed by 4 reward strings, in a fixed order that must match the stream. All properties
 * are plain get/set pairs over their fields, with no localization, range checks or conversions.
 * Codes such as guardLvSvr and occupyType are stored exactly as read and are not interpreted here.
 */
using UnityEngine;

namespace Data.Beans
{
    /// <summary>
    /// T_guard 三十七、t_guard驻防
    /// </summary>
    public class t_guardBean
    {
        /// <summary>
        /// t_guard驻防
        /// </summary>
        private int m_t_id;

        /// <summary>
        /// t_guard驻防
        /// </summary>
        public int t_id
        {
            // Set from the first int of the row; uniqueness is not checked here.
            get { return m_t_id; }
            set { m_t_id = value; }
        }

        /// <summary>
        /// 地块等级:0-9()
        /// </summary>
        private int m_landLv;

        /// <summary>
        /// 地块等级:0-9()
        /// </summary>
        public int landLv
        {
            // The stored value is not clamped, so a row outside the documented range is kept as
            // is.
            get { return m_landLv; }
            set { m_landLv = value; }
        }

        /// <summary>
        /// 守护部队等级()
        /// </summary>
        private int m_guardLv;

        /// <summary>
        /// 守护部队等级()
        /// </summary>
        public int guardLv
        {
            get { return m_guardLv; }
            set { m_guardLv = value; }
        }

        /// <summary>
        /// 驻防类型服务器:0-无自动奖励，1-声望+数量自动领取，2-资源自动领取，3/4-声望自动领取()
        /// </summary>
        private int m_guardLvSvr;

        /// <summary>
        /// 驻防类型服务器:0-无自动奖励，1-声望+数量自动领取，2-资源自动领取，3/4-声望自动领取()
        /// </summary>
        public int guardLvSvr
        {
            // Returned unchanged; this class does not branch on the reward type code.
            get { return m_guardLvSvr; }
            set { m_guardLvSvr = value; }
        }

        /// <summary>
        /// 守护部队数量()
        /// </summary>
        private int m_guardAmount;

        /// <summary>
        /// 守护部队数量()
        /// </summary>
        public int guardAmount
        {
            get { return m_guardAmount; }
            set { m_guardAmount = value; }
        }

        /// <summary>
        /// 城墙耐久()
        /// </summary>
        private int m_durability;

        /// <summary>
        /// 城墙耐久()
        /// </summary>
        public int durability
        {
            get { return m_durability; }
            set { m_durability = value; }
        }

        /// <summary>
        /// 开头耐久()
        /// </summary>
        private int m_durabilityPlayer;

        /// <summary>
        /// 开头耐久()
        /// </summary>
        public int durabilityPlayer
        {
            get { return m_durabilityPlayer; }
            set { m_durabilityPlayer = value; }
        }

        /// <summary>
        /// 占领类型()
        /// </summary>
        private int m_occupyType;

        /// <summary>
        /// 占领类型()
        /// </summary>
        public int occupyType
        {
            get { return m_occupyType; }
            set { m_occupyType = value; }
        }

        /// <summary>
        /// 占领积分()
        /// </summary>
        private int m_occupyIntegral;

        /// <summary>
        /// 占领积分()
        /// </summary>
        public int occupyIntegral
        {
            get { return m_occupyIntegral; }
            set { m_occupyIntegral = value; }
        }

        /// <summary>
        /// 守护等级(进攻方)()
        /// </summary>
        private int m_guardLv1;

        /// <summary>
        /// 守护等级(进攻方)()
        /// </summary>
        public int guardLv1
        {
            // The attacker-side and defender-side level and amount pairs are separate fields read
            // after occupyIntegral; they are not derived from guardLv or guardAmount.
            get { return m_guardLv1; }
            set { m_guardLv1 = value; }
        }

        /// <summary>
        /// 守护数量(进攻方)()
        /// </summary>
        private int m_guardAmount1;

        /// <summary>
        /// 守护数量(进攻方)()
        /// </summary>
        public int guardAmount1
        {
            get { return m_guardAmount1; }
            set { m_guardAmount1 = value; }
        }

        /// <summary>
        /// 守护等级(防守方)()
        /// </summary>
        private int m_guardLv2;

        /// <summary>
        /// 守护等级(防守方)()
        /// </summary>
        public int guardLv2
        {
            get { return m_guardLv2; }
            set { m_guardLv2 = value; }
        }

        /// <summary>
        /// 守护数量(防守方)()
        /// </summary>
        private int m_guardAmount2;

        /// <summary>
        /// 守护数量(防守方)()
        /// </summary>
        public int guardAmount2
        {
            get { return m_guardAmount2; }
            set { m_guardAmount2 = value; }
        }

        /// <summary>
        /// 守护部队生成间隔(秒)()
        /// </summary>
        private int m_time;

        /// <summary>
        /// 守护部队生成间隔(秒)()
        /// </summary>
        public int time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        /// <summary>
        /// 声望+数量(收集类型2是数量，3/4是声望)()
        /// </summary>
        private int m_prestige;

        /// <summary>
        /// 声望+数量(收集类型2是数量，3/4是声望)()
        /// </summary>
        public int prestige
        {
            // A single int whose meaning depends on the reward type; the class only stores it and
            // does not choose between count and prestige.
            get { return m_prestige; }
            set { m_prestige = value; }
        }

        /// <summary>
        /// 收集上限(上交上限)()
        /// </summary>
        private int m_collect;

        /// <summary>
        /// 收集上限(上交上限)()
        /// </summary>
        public int collect
        {
            // Stored as read; nothing here enforces the cap against collected amounts.
            get { return m_collect; }
            set { m_collect = value; }
        }

        /// <summary>
        /// 资源(和收集类型配合，决定发放的奖励)()
        /// </summary>
        public string reward { get; set; }

        /// <summary>
        /// 攻城轮班被攻击奖励()
        /// </summary>
        public string siegeReward { get; set; }

        /// <summary>
        /// 攻城轮班杀敌奖励()
        /// </summary>
        public string killReward { get; set; }

        /// <summary>
        /// 总指挥奖励()
        /// </summary>
        public string commanderReward { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // With a null stream nothing is read, and the object keeps its previous values, which
            // are 0 and null on a new instance.
            if(dis != null) {
                // Every ReadInt consumes the next int in the stream, so the sixteen int reads must
                // stay in this order; moving one line silently swaps values between fields of the
                // same type.
                m_t_id = dis.ReadInt();
                m_landLv = dis.ReadInt();
                m_guardLv = dis.ReadInt();
                m_guardLvSvr = dis.ReadInt();
                m_guardAmount = dis.ReadInt();
                // durability and durabilityPlayer are adjacent ints; swapping these two reads
                // would not fail but would exchange the two values.
                m_durability = dis.ReadInt();
                m_durabilityPlayer = dis.ReadInt();
                m_occupyType = dis.ReadInt();
                m_occupyIntegral = dis.ReadInt();
                m_guardLv1 = dis.ReadInt();
                m_guardAmount1 = dis.ReadInt();
                m_guardLv2 = dis.ReadInt();
                m_guardAmount2 = dis.ReadInt();
                // time is read after the defender pair and before prestige and collect, matching
                // the stream layout.
                m_time = dis.ReadInt();
                m_prestige = dis.ReadInt();
                m_collect = dis.ReadInt();
                // The four reward strings come last; they are stored unparsed, so any format
                // inside them is not checked when loading.
                reward = dis.ReadUTF();
                siegeReward = dis.ReadUTF();
                killReward = dis.ReadUTF();
                // commanderReward is the last value of the row; after it, the stream is positioned
                // just past this record.
                commanderReward = dis.ReadUTF();
            }
        }
    }
}
