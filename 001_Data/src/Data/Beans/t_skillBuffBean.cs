/*
 * Holds one skill-status row. LoadData reads thirty-one values in a fixed order: twenty mixed
 * integers and strings ending with damageType, then eleven strings. Six text properties resolve
 * numeric text to localized content through BeanFactory on every read. Five of them are each
 * followed in the stream by a ...Param string that is stored raw, with no lookup.
 */
namespace Data.Beans
{
	public class t_skillBuffBean
	{	
		/** 技能状态客户端ID  -  技能状态客户端ID */
		private int m_t_id;
					
		/** 触发几率  -  触发几率 */
		public string chance { get; set; }
			
		/** 状态基础效果枚举  -  状态基础效果枚举 */
		private int m_baseEffect;
			
		/** 效果触发规则  -  效果触发规则 */
		private int m_rule;
					
		/** 效果计算参数  -  效果计算参数 */
		public string parameter { get; set; }
			
		/** 状态持续时间  -  状态持续时间 */
		private int m_triggerTime;
			
		/** 状态清除时间  -  状态清除时间 */
		private int m_cleanTime;
			
		/** 状态生命周期  -  状态生命周期 */
		private int m_getTime;
					
		/** 作用对象  -  作用对象 */
		public string soldier { get; set; }
			
		/** 状态释放条件  -  状态释放条件 */
		private int m_triggerLevel;
			
		/** 互斥分组  -  互斥分组 */
		private int m_buffGroup;
			
		/** 作用类型  -  作用类型 */
		private int m_replace_type;
			
		/** 互斥优先级  -  互斥优先级 */
		private int m_priority;
			
		/** 间隔时间  -  间隔时间 */
		private int m_time;
			
		/** 个数  -  个数 */
		private int m_number;
			
		/** 延后触发  -  延后触发 */
		private int m_delay;
			
		/** 状态效果原型  -  状态效果原型 */
		private int m_effectType;
			
		/** 恢复清除方式  -  恢复清除方式 */
		private int m_cleanOrNot;
			
		/** 延后触发生效时间  -  延后触发生效时间 */
		private int m_prepare;
			
		/** 伤害类型  -  伤害类型 */
		private int m_damageType;
					
		/** 获得状态  -  获得状态 */
		public string m_getBuff;
					
		/** 状态效果文本  -  状态效果文本 */
		public string m_takEffect;
					
		/** 状态名称  -  状态名称 */
		public string m_buffName;
					
		/** 获得状态战报  -  获得状态战报 */
		public string m_getBuffReport;
					
		/** 触发状态战报  -  触发状态战报 */
		public string m_triggerBuffReport;
					
		/** 状态效果战报  -  状态效果战报 */
		public string m_takEffectReport;
		
		/// <summary>
		/// The constructor sets nothing, so all values are 0 or null until LoadData or the setters
		/// run.
		/// </summary>
		public t_skillBuffBean(){}
	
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

		/// <summary>
		/// triggerTime, cleanTime and getTime are stored as read; no unit or ordering between them
		/// is enforced here.
		/// </summary>
		public int triggerTime
		{
			set { m_triggerTime = value; }
			get { return m_triggerTime; }
		}							

		public int cleanTime
		{
			set { m_cleanTime = value; }
			get { return m_cleanTime; }
		}							

		public int getTime
		{
			set { m_getTime = value; }
			get { return m_getTime; }
		}							

		public int triggerLevel
		{
			set { m_triggerLevel = value; }
			get { return m_triggerLevel; }
		}							

		/// <summary>
		/// buffGroup and priority are plain integers here; nothing in this class compares them.
		/// </summary>
		public int buffGroup
		{
			set { m_buffGroup = value; }
			get { return m_buffGroup; }
		}							

		public int replace_type
		{
			set { m_replace_type = value; }
			get { return m_replace_type; }
		}							

		public int priority
		{
			set { m_priority = value; }
			get { return m_priority; }
		}							

		public int time
		{
			set { m_time = value; }
			get { return m_time; }
		}							

		public int number
		{
			set { m_number = value; }
			get { return m_number; }
		}							

		public int delay
		{
			set { m_delay = value; }
			get { return m_delay; }
		}							

		public int effectType
		{
			set { m_effectType = value; }
			get { return m_effectType; }
		}							

		public int cleanOrNot
		{
			set { m_cleanOrNot = value; }
			get { return m_cleanOrNot; }
		}							

		public int prepare
		{
			set { m_prepare = value; }
			get { return m_prepare; }
		}							

		public int damageType
		{
			set { m_damageType = value; }
			get { return m_damageType; }
		}							
					
		public string getBuff
		{
			set { m_getBuff = value; }
			
			// Stored "4102" is replaced by its language entry unless BeanFactory returns
			// string.Empty, in which case "4102" is returned. Non-numeric or null text is returned
			// as stored.
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_getBuff, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_getBuff;
	           		}
	           		return languagestr;
	        	}
	        	return m_getBuff;	
			}
		}		

					
		/// <summary>
		/// Plain auto-property read right after getBuff; its text is kept exactly as read, with no
		/// language lookup.
		/// </summary>
		public string getBuffParam
		{
			set ;
			
			get;
		}		
					
		/// <summary>
		/// Same lookup as getBuff, applied to m_takEffect.
		/// </summary>
		public string takEffect
		{
			set { m_takEffect = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_takEffect, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_takEffect;
	           		}
	           		return languagestr;
	        	}
	        	return m_takEffect;	
			}
		}		

					
		/// <summary>
		/// Raw companion string read immediately after takEffect.
		/// </summary>
		public string takEffectParam
		{
			set ;
			
			get;
		}		
					
		/// <summary>
		/// Same lookup on m_buffName; buffName has no Param companion in the stream.
		/// </summary>
		public string buffName
		{
			set { m_buffName = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_buffName, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_buffName;
	           		}
	           		return languagestr;
	        	}
	        	return m_buffName;	
			}
		}		
					
		/// <summary>
		/// Same lookup on m_getBuffReport; the public field keeps the unresolved text.
		/// </summary>
		public string getBuffReport
		{
			set { m_getBuffReport = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_getBuffReport, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_getBuffReport;
	           		}
	           		return languagestr;
	        	}
	        	return m_getBuffReport;	
			}
		}		

					
		/// <summary>
		/// Raw string read directly after getBuffReport.
		/// </summary>
		public string getBuffReportParam
		{
			set ;
			
			get;
		}		
					
		/// <summary>
		/// Same lookup on m_triggerBuffReport.
		/// </summary>
		public string triggerBuffReport
		{
			set { m_triggerBuffReport = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_triggerBuffReport, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_triggerBuffReport;
	           		}
	           		return languagestr;
	        	}
	        	return m_triggerBuffReport;	
			}
		}		

					
		/// <summary>
		/// Raw string read directly after triggerBuffReport.
		/// </summary>
		public string triggerBuffReportParam
		{
			set ;
			
			get;
		}		
					
		/// <summary>
		/// Same lookup on m_takEffectReport.
		/// </summary>
		public string takEffectReport
		{
			set { m_takEffectReport = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_takEffectReport, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_takEffectReport;
	           		}
	           		return languagestr;
	        	}
	        	return m_takEffectReport;	
			}
		}		

					
		/// <summary>
		/// Raw string, the last value of the record.
		/// </summary>
		public string takEffectReportParam
		{
			set ;
			
			get;
		}		
		
		/// <summary>
		/// A null dis reads nothing and leaves every value as it was. Otherwise each read consumes
		/// the next item, so the statement order below is the record layout.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				// chance is a string read between t_id and baseEffect; reading it with ReadInt
				// instead would shift every later value.
				chance = dis.ReadUTF();
				m_baseEffect = dis.ReadInt();
				m_rule = dis.ReadInt();
				// parameter and soldier stay raw strings; nothing here parses them.
				parameter = dis.ReadUTF();
				m_triggerTime = dis.ReadInt();
				m_cleanTime = dis.ReadInt();
				m_getTime = dis.ReadInt();
				soldier = dis.ReadUTF();
				m_triggerLevel = dis.ReadInt();
				m_buffGroup = dis.ReadInt();
				m_replace_type = dis.ReadInt();
				m_priority = dis.ReadInt();
				m_time = dis.ReadInt();
				m_number = dis.ReadInt();
				m_delay = dis.ReadInt();
				m_effectType = dis.ReadInt();
				// cleanOrNot, like the other integers here, is stored as read without range
				// checks.
				m_cleanOrNot = dis.ReadInt();
				m_prepare = dis.ReadInt();
				m_damageType = dis.ReadInt();
				// From here on every value is a string. The localized ones go through setters that
				// store raw text, and the lookup waits until a getter is read.
				getBuff = dis.ReadUTF();
				getBuffParam = dis.ReadUTF();
				takEffect = dis.ReadUTF();
				takEffectParam = dis.ReadUTF();
				buffName = dis.ReadUTF();
				getBuffReport = dis.ReadUTF();
				getBuffReportParam = dis.ReadUTF();
				triggerBuffReport = dis.ReadUTF();
				triggerBuffReportParam = dis.ReadUTF();
				takEffectReport = dis.ReadUTF();
				takEffectReportParam = dis.ReadUTF();
			}
		}
	}
}
