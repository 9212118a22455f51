using UnityEngine;
using Data.Beans;

namespace Data.Beans
{
	/// <summary>
	/// T_guardTroop 三十八、t_guardTroop驻防部队属性
	/// </summary>
	public class t_guardTroopBean
	{
		/// <summary>
		/// t_guardTroop驻防部队属性
        /// </summary> 
		private int m_t_id;

		/// <summary>
		/// t_guardTroop驻防部队属性
        /// </summary> 
		public int t_id
		{
			get{ return m_t_id; }
			set { m_t_id = value; }
		}

		/// <summary>
		/// 等级()
		/// </summary>
		private int m_level;

		/// <summary>
		/// 等级()
		/// </summary>
		public int level
		{
			get{ return m_level; }
			set { m_level = value; }
		}

		/// <summary>
		/// exp()
		/// </summary>
		private int m_exp;

		/// <summary>
		/// exp()
		/// </summary>
		public int exp
		{
			get{ return m_exp; }
			set { m_exp = value; }
		}

		/// <summary>
		/// 英雄1()
		/// </summary>
		private int m_hero1;

		/// <summary>
		/// 英雄1()
		/// </summary>
		public int hero1
		{
			// Each hero slot is seven ints: hero, level, army, army level, Skill1Lv, Skill2,
			// Skill3. Slots 2 and 3 repeat this layout.
			get{ return m_hero1; }
			set { m_hero1 = value; }
		}

		/// <summary>
		/// 英雄1等级()
		/// </summary>
		private int m_hero1Lv;

		/// <summary>
		/// 英雄1等级()
		/// </summary>
		public int hero1Lv
		{
			get{ return m_hero1Lv; }
			set { m_hero1Lv = value; }
		}

		/// <summary>
		/// 英雄1部队()
		/// </summary>
		private int m_hero1Army;

		/// <summary>
		/// 英雄1部队()
		/// </summary>
		public int hero1Army
		{
			get{ return m_hero1Army; }
			set { m_hero1Army = value; }
		}

		/// <summary>
		/// 英雄1部队等级()
		/// </summary>
		private int m_hero1ArmyLevel;

		/// <summary>
		/// 英雄1部队等级()
		/// </summary>
		public int hero1ArmyLevel
		{
			get{ return m_hero1ArmyLevel; }
			set { m_hero1ArmyLevel = value; }
		}

		/// <summary>
		/// 英雄1技能1等级()
		/// </summary>
		private int m_hero1Skill1Lv;

		/// <summary>
		/// 英雄1技能1等级()
		/// </summary>
		public int hero1Skill1Lv
		{
			// Only skill 1 is named as a level. Skill2 and Skill3 are plain ints read right after
			// it.
			get{ return m_hero1Skill1Lv; }
			set { m_hero1Skill1Lv = value; }
		}

		/// <summary>
		/// 英雄1技能2()
		/// </summary>
		private int m_hero1Skill2;

		/// <summary>
		/// 英雄1技能2()
		/// </summary>
		public int hero1Skill2
		{
			get{ return m_hero1Skill2; }
			set { m_hero1Skill2 = value; }
		}

		/// <summary>
		/// 英雄1技能3()
		/// </summary>
		private int m_hero1Skill3;

		/// <summary>
		/// 英雄1技能3()
		/// </summary>
		public int hero1Skill3
		{
			get{ return m_hero1Skill3; }
			set { m_hero1Skill3 = value; }
		}

		/// <summary>
		/// 英雄2()
		/// </summary>
		private int m_hero2;

		/// <summary>
		/// 英雄2()
		/// </summary>
		public int hero2
		{
			get{ return m_hero2; }
			set { m_hero2 = value; }
		}

		/// <summary>
		/// 英雄2等级()
		/// </summary>
		private int m_hero2Lv;

		/// <summary>
		/// 英雄2等级()
		/// </summary>
		public int hero2Lv
		{
			get{ return m_hero2Lv; }
			set { m_hero2Lv = value; }
		}

		/// <summary>
		/// 英雄2部队()
		/// </summary>
		private int m_hero2Army;

		/// <summary>
		/// 英雄2部队()
		/// </summary>
		public int hero2Army
		{
			get{ return m_hero2Army; }
			set { m_hero2Army = value; }
		}

		/// <summary>
		/// 英雄2部队等级()
		/// </summary>
		private int m_hero2ArmyLevel;

		/// <summary>
		/// 英雄2部队等级()
		/// </summary>
		public int hero2ArmyLevel
		{
			get{ return m_hero2ArmyLevel; }
			set { m_hero2ArmyLevel = value; }
		}

		/// <summary>
		/// 英雄2技能1等级()
		/// </summary>
		private int m_hero2Skill1Lv;

		/// <summary>
		/// 英雄2技能1等级()
		/// </summary>
		public int hero2Skill1Lv
		{
			get{ return m_hero2Skill1Lv; }
			set { m_hero2Skill1Lv = value; }
		}

		/// <summary>
		/// 英雄2技能2()
		/// </summary>
		private int m_hero2Skill2;

		/// <summary>
		/// 英雄2技能2()
		/// </summary>
		public int hero2Skill2
		{
			get{ return m_hero2Skill2; }
			set { m_hero2Skill2 = value; }
		}

		/// <summary>
		/// 英雄2技能3()
		/// </summary>
		private int m_hero2Skill3;

		/// <summary>
		/// 英雄2技能3()
		/// </summary>
		public int hero2Skill3
		{
			get{ return m_hero2Skill3; }
			set { m_hero2Skill3 = value; }
		}

		/// <summary>
		/// 英雄3()
		/// </summary>
		private int m_hero3;

		/// <summary>
		/// 英雄3()
		/// </summary>
		public int hero3
		{
			get{ return m_hero3; }
			set { m_hero3 = value; }
		}

		/// <summary>
		/// 英雄3等级()
		/// </summary>
		private int m_hero3Lv;

		/// <summary>
		/// 英雄3等级()
		/// </summary>
		public int hero3Lv
		{
			get{ return m_hero3Lv; }
			set { m_hero3Lv = value; }
		}

		/// <summary>
		/// 英雄3部队()
		/// </summary>
		private int m_hero3Army;

		/// <summary>
		/// 英雄3部队()
		/// </summary>
		public int hero3Army
		{
			get{ return m_hero3Army; }
			set { m_hero3Army = value; }
		}

		/// <summary>
		/// 英雄3部队等级()
		/// </summary>
		private int m_hero3ArmyLevel;

		/// <summary>
		/// 英雄3部队等级()
		/// </summary>
		public int hero3ArmyLevel
		{
			get{ return m_hero3ArmyLevel; }
			set { m_hero3ArmyLevel = value; }
		}

		/// <summary>
		/// 英雄3技能1等级()
		/// </summary>
		private int m_hero3Skill1Lv;

		/// <summary>
		/// 英雄3技能1等级()
		/// </summary>
		public int hero3Skill1Lv
		{
			get{ return m_hero3Skill1Lv; }
			set { m_hero3Skill1Lv = value; }
		}

		/// <summary>
		/// 英雄3技能2()
		/// </summary>
		private int m_hero3Skill2;

		/// <summary>
		/// 英雄3技能2()
		/// </summary>
		public int hero3Skill2
		{
			get{ return m_hero3Skill2; }
			set { m_hero3Skill2 = value; }
		}

		/// <summary>
		/// 英雄3技能3()
		/// </summary>
		private int m_hero3Skill3;

		/// <summary>
		/// 英雄3技能3()
		/// </summary>
		public int hero3Skill3
		{
			get{ return m_hero3Skill3; }
			set { m_hero3Skill3 = value; }
		}


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field unchanged.
            if(dis != null) {
				// There are 24 int reads: id, level, exp, then three 7-int hero blocks. There are
				// no strings, so a missing or extra read shifts whole hero slots.
				m_t_id	= dis.ReadInt();
				m_level	= dis.ReadInt();
				m_exp	= dis.ReadInt();
				// The first hero block starts here, at the fourth int in the record.
				m_hero1	= dis.ReadInt();
				m_hero1Lv	= dis.ReadInt();
				m_hero1Army	= dis.ReadInt();
				m_hero1ArmyLevel	= dis.ReadInt();
				m_hero1Skill1Lv	= dis.ReadInt();
				m_hero1Skill2	= dis.ReadInt();
				m_hero1Skill3	= dis.ReadInt();
				// The second hero block starts at the eleventh int (3 + 7 + 1).
				m_hero2	= dis.ReadInt();
				m_hero2Lv	= dis.ReadInt();
				m_hero2Army	= dis.ReadInt();
				m_hero2ArmyLevel	= dis.ReadInt();
				m_hero2Skill1Lv	= dis.ReadInt();
				m_hero2Skill2	= dis.ReadInt();
				m_hero2Skill3	= dis.ReadInt();
				// The third hero block starts at the eighteenth int (3 + 7 + 7 + 1).
				m_hero3	= dis.ReadInt();
				m_hero3Lv	= dis.ReadInt();
				m_hero3Army	= dis.ReadInt();
				m_hero3ArmyLevel	= dis.ReadInt();
				m_hero3Skill1Lv	= dis.ReadInt();
				m_hero3Skill2	= dis.ReadInt();
				m_hero3Skill3	= dis.ReadInt();
			}
		}
	}
}
