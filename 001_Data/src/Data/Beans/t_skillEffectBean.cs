/*
 * Holds one skill-effect row. LoadData reads fourteen values in a fixed order: ten mixed integers
 * and strings, then four strings. takeEffect and takeEffectReport resolve numeric text to
 * localized content through BeanFactory on every read. Each of them is followed in the stream by a
 * Param string that is kept raw.
 */
namespace Data.Beans
{
	public class t_skillEffectBean
	{	
		/** 技能客户端ID  -  技能客户端ID */
		private int m_t_id;
					
		/** 触发几率  -  触发几率 */
		public string chance { get; set; }
			
		/** 状态基础效果枚举  -  状态基础效果枚举 */
		private int m_baseEffect;
			
		/** 效果触发规则  -  效果触发规则 */
		private int m_rule;
					
		/** 效果计算参数  -  效果计算参数 */
		public string parameter { get; set; }
					
		/** 作用对象  -  作用对象 */
		public string soldier { get; set; }
			
		/** 目标选择类型  -  目标选择类型 */
		private int m_target;
			
		/** 目标选择最大数量  -  目标选择最大数量 */
		private int m_quantity;
			
		/** 攻击范围  -  攻击范围 */
		private int m_range;
			
		/** 伤害类型  -  伤害类型 */
		private int m_damageType;
					
		/** 效果  -  效果 */
		public string m_takeEffect;
					
		/** 作用战报  -  作用战报 */
		public string m_takeEffectReport;
		
		public t_skillEffectBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int baseEffect
		{
			set { m_baseEffect = value; }
			get { return m_baseEffect; }
		}							

		public int rule
		{
			set { m_rule = value; }
			get { return m_rule; }
		}							

		public int target
		{
			set { m_target = value; }
			get { return m_target; }
		}							

		public int quantity
		{
			set { m_quantity = value; }
			get { return m_quantity; }
		}							

		public int range
		{
			set { m_range = value; }
			get { return m_range; }
		}							

		public int damageType
		{
			set { m_damageType = value; }
			get { return m_damageType; }
		}							
					
		public string takeEffect
		{
			set { m_takeEffect = value; }
			
			// Stored "3301" yields BeanFactory's entry for 3301 unless that entry is string.Empty,
			// in which case "3301" is returned. Non-numeric or null text is returned as stored.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_takeEffect, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_takeEffect;
	           		}
	           		return languagestr;
	        	}
	        	return m_takeEffect;	
			}
		}		

					
		/// <summary>
		/// Plain auto-property holding the string read right after takeEffect, with no lookup.
		/// </summary>
		public string takeEffectParam
		{
			set ;
			
			get;
		}		
					
		/// <summary>
		/// Same lookup as takeEffect, applied to m_takeEffectReport; the public field keeps the raw
		/// text.
		/// </summary>
		public string takeEffectReport
		{
			set { m_takeEffectReport = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_takeEffectReport, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_takeEffectReport;
	           		}
	           		return languagestr;
	        	}
	        	return m_takeEffectReport;	
			}
		}		

					
		/// <summary>
		/// Raw string read last in the record.
		/// </summary>
		public string takeEffectReportParam
		{
			set ;
			
			get;
		}		
		
		/// <summary>
		/// Reads nothing when dis is null. Otherwise the statement order here is the record layout,
		/// and any reordering misaligns every later value.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				chance = dis.ReadUTF();
				m_baseEffect = dis.ReadInt();
				m_rule = dis.ReadInt();
				parameter = dis.ReadUTF();
				soldier = dis.ReadUTF();
				m_target = dis.ReadInt();
				m_quantity = dis.ReadInt();
				m_range = dis.ReadInt();
				m_damageType = dis.ReadInt();
				// Localized values are stored raw by their setters; the lookup happens only in the
				// getters.
				takeEffect = dis.ReadUTF();
				takeEffectParam = dis.ReadUTF();
				takeEffectReport = dis.ReadUTF();
				takeEffectReportParam = dis.ReadUTF();
			}
		}
	}
}
