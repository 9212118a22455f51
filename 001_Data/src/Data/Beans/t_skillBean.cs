/*
 * Holds one skill-definition row. LoadData reads twenty-four values, ints and UTF strings mixed,
 * in a fixed order that must match the stream layout, since one misplaced read shifts every later
 * value. Four text properties, name, desc, triggerTypeText and targetText, hold either plain text
 * or a numeric language ID, which their getters resolve through BeanFactory on each read. Strings
 * such as chance, effectId and variable are stored raw for callers to parse.
 */
namespace Data.Beans
{
	public class t_skillBean
	{	
		/** 技能ID  -  技能ID */
		private int m_t_id;
			
		/** 基础技能  -  基础技能 */
		private int m_baseId;
			
		/** 品质  -  品质 */
		private int m_quality;
			
		/** 触发类型  -  触发类型 */
		private int m_triggerType;
					
		/** 参与者  -  参与者 */
		public string soldier { get; set; }
			
		/** 目标选择类型  -  目标选择类型 */
		private int m_target;
			
		/** 最大值  -  最大值 */
		private int m_quantity;
			
		/** 攻击范围  -  攻击范围 */
		private int m_range;
					
		/** 触发几率  -  触发几率 */
		public string chance { get; set; }
			
		/** 延迟  -  延迟 */
		private int m_delay;
			
		/** 持续性  -  持续性 */
		private int m_ready;
					
		/** 效果ID  -  效果ID */
		public string effectId { get; set; }
					
		/** 名称  -  名称 */
		public string m_name;
					
		/** 说明  -  说明 */
		public string m_desc;
					
		/** 变量  -  变量 */
		public string variable { get; set; }
			
		/** 等级  -  等级 */
		private int m_level;
			
		/** 最大等级  -  最大等级 */
		private int m_maxLevel;
			
		/** 升级成功几率  -  升级成功几率 */
		private int m_upgrade;
					
		/** 触发类型文本  -  触发类型文本 */
		public string m_triggerTypeText;
					
		/** 目标文本  -  目标文本 */
		public string m_targetText;
					
		/** 图标  -  图标 */
		public string icon { get; set; }
			
		/** 技能启动效果  -  技能启动效果 */
		private int m_effectLaunch;
			
		/** 作用特效  -  作用特效 */
		private int m_eftId;
			
		/** 冻结  -  冻结 */
		private int m_effectFreeze;
		
		public t_skillBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int baseId
		{
			set { m_baseId = value; }
			get { return m_baseId; }
		}							

		public int quality
		{
			set { m_quality = value; }
			get { return m_quality; }
		}							

		public int triggerType
		{
			set { m_triggerType = value; }
			get { return m_triggerType; }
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

		public int delay
		{
			set { m_delay = value; }
			get { return m_delay; }
		}							

		public int ready
		{
			set { m_ready = value; }
			get { return m_ready; }
		}							
					
		public string name
		{
			set { m_name = value; }
			
			// If m_name parses as an integer, e.g. "7001", BeanFactory.getLanguageContent(7001) is
			// returned unless it is string.Empty, in which case "7001" is returned instead. Text
			// that does not parse, or null text, comes back unchanged.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_name, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_name;
	           		}
	           		return languagestr;
	        	}
	        	return m_name;	
			}
		}		
					
		public string desc
		{
			set { m_desc = value; }
			
			// Same resolution as name, applied to m_desc. The result is recomputed on every read,
			// so it follows whatever BeanFactory holds at that moment.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_desc, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_desc;
	           		}
	           		return languagestr;
	        	}
	        	return m_desc;	
			}
		}		

		public int level
		{
			set { m_level = value; }
			get { return m_level; }
		}							

		public int maxLevel
		{
			set { m_maxLevel = value; }
			get { return m_maxLevel; }
		}							

		public int upgrade
		{
			set { m_upgrade = value; }
			get { return m_upgrade; }
		}							
					
		public string triggerTypeText
		{
			set { m_triggerTypeText = value; }
			
			// Same lookup on m_triggerTypeText. The integer triggerType is a separate value and is
			// not used to pick this text.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_triggerTypeText, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_triggerTypeText;
	           		}
	           		return languagestr;
	        	}
	        	return m_triggerTypeText;	
			}
		}		
					
		public string targetText
		{
			set { m_targetText = value; }
			
			// Same lookup on m_targetText, independent of the integer target.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_targetText, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_targetText;
	           		}
	           		return languagestr;
	        	}
	        	return m_targetText;	
			}
		}		

		public int effectLaunch
		{
			set { m_effectLaunch = value; }
			get { return m_effectLaunch; }
		}							

		public int eftId
		{
			set { m_eftId = value; }
			get { return m_eftId; }
		}							

		public int effectFreeze
		{
			set { m_effectFreeze = value; }
			get { return m_effectFreeze; }
		}		
		
		/// <summary>
		/// A null dis skips every read, leaving the values as they were (0 or null on a new
		/// instance).
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_baseId = dis.ReadInt();
				m_quality = dis.ReadInt();
				m_triggerType = dis.ReadInt();
				// soldier is the first string in the record; the ReadUTF and ReadInt calls must
				// alternate exactly as listed here.
				soldier = dis.ReadUTF();
				m_target = dis.ReadInt();
				m_quantity = dis.ReadInt();
				m_range = dis.ReadInt();
				// chance stays a string; any numeric meaning is left to whoever reads this
				// property.
				chance = dis.ReadUTF();
				m_delay = dis.ReadInt();
				m_ready = dis.ReadInt();
				effectId = dis.ReadUTF();
				// The four localized values are set through their setters, which store the raw
				// string; no lookup happens during loading.
				name = dis.ReadUTF();
				desc = dis.ReadUTF();
				variable = dis.ReadUTF();
				// level, maxLevel and upgrade are stored as read; nothing here checks level
				// against maxLevel.
				m_level = dis.ReadInt();
				m_maxLevel = dis.ReadInt();
				m_upgrade = dis.ReadInt();
				triggerTypeText = dis.ReadUTF();
				targetText = dis.ReadUTF();
				// icon is read as a string, unlike the integer effect IDs that follow it.
				icon = dis.ReadUTF();
				m_effectLaunch = dis.ReadInt();
				m_eftId = dis.ReadInt();
				m_effectFreeze = dis.ReadInt();
			}
		}
	}
}
