/*
 * Holds one recruit-definition row. LoadData reads twenty-two values, ints and UTF strings
 * interleaved, in a fixed order that must match the stream's record layout; reading one value out
 * of place shifts every later one. Only name and grade are localized through BeanFactory when
 * read. The other strings, such as the weights and discounts, are kept as raw text for callers to
 * parse.
 */
namespace Data.Beans
{
	public class t_recruitBean
	{	
		/** id  -  id */
		private int m_t_id;
			
		/** 类型  -  类型 */
		private int m_type;
			
		/** 位置标识  -  位置标识 */
		private int m_position;
					
		/** 名称  -  名称 */
		public string m_name;
					
		/** 图片  -  图片 */
		public string pic { get; set; }
					
		/** 效力  -  效力 */
		private int m_effect;
					
		/** 人名池  -  人名池 */
		public string flat { get; set; }
					
		/** 等级  -  等级 */
		public string m_grade;
					
		/** 解锁条件  -  解锁条件 */
		public string unlock { get; set; }
					
		/** 刷新时间  -  刷新时间 */
		private int m_time;
					
		/** 免费权重  -  免费权重 */
		public string free { get; set; }
			
		/** 限制  -  限制 */
		private int m_limit;
			
		/** 每日次数  -  每日次数 */
		private int m_daily;
					
		/** 能力1  -  能力1 */
		public string button1 { get; set; }
					
		/** 折扣  -  折扣 */
		public string discount1 { get; set; }
					
		/** 能力2  -  能力2 */
		public string button2 { get; set; }
					
		/** 折扣  -  折扣 */
		public string discount2 { get; set; }
					
		/** 赠送  -  赠送 */
		public string bouns { get; set; }
					
		/** 子类型  -  子类型 */
		public string child { get; set; }
					
		/** 普通招募的权重  -  普通招募的权重 */
		public string weight_common { get; set; }
					
		/** 赠送招募的权重  -  赠送招募的权重 */
		public string weight_bouns { get; set; }
					
		/** 免费刷新招募的权重  -  免费刷新招募的权重 */
		public string weight_free { get; set; }
		
		public t_recruitBean(){}
	
		public int t_id
		{
			set { m_t_id = value; }
			get { return m_t_id; }
		}							

		public int type
		{
			set { m_type = value; }
			get { return m_type; }
		}							

		public int position
		{
			set { m_position = value; }
			get { return m_position; }
		}							
					
		public string name
		{
			set { m_name = value; }
			
			// Numeric text is treated as a language ID and replaced by BeanFactory's content
			// unless that content is string.Empty. So "" or "Knight" come back unchanged, while
			// "1201" yields whatever the lookup holds.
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

		public int effect
		{
			set { m_effect = value; }
			get { return m_effect; }
		}							
					
		/// <summary>
		/// Same lookup as name, applied to m_grade. The public field itself keeps the unresolved
		/// text.
		/// </summary>
		public string grade
		{
			set { m_grade = value; }
			
			get
			{
				int languageid;
	 			bool canchange = int.TryParse(m_grade, out languageid);
	       		if (canchange)
	       		{
	           		string languagestr = BeanFactory.getLanguageContent(languageid);
	           		if(languagestr == string.Empty)
	           		{
	           			return m_grade;
	           		}
	           		return languagestr;
	        	}
	        	return m_grade;	
			}
		}		
					
		public int time
		{
			set { m_time = value; }
			get { return m_time; }
		}							

		public int limit
		{
			set { m_limit = value; }
			get { return m_limit; }
		}							

		public int daily
		{
			set { m_daily = value; }
			get { return m_daily; }
		}		
		
		/// <summary>
		/// If dis is null nothing is read and every value stays as it was, which is 0 or null on a
		/// fresh instance.
		/// </summary>
		public void LoadData(DataInputStream dis)
		{
			if (dis != null)
			{
				m_t_id = dis.ReadInt();
				m_type = dis.ReadInt();
				m_position = dis.ReadInt();
				// Assigned through the setter, which stores raw text; localization happens only
				// when the getter is read.
				name = dis.ReadUTF();
				pic = dis.ReadUTF();
				m_effect = dis.ReadInt();
				flat = dis.ReadUTF();
				grade = dis.ReadUTF();
				unlock = dis.ReadUTF();
				m_time = dis.ReadInt();
				// free and the three weight_ strings stay raw; nothing here parses them.
				free = dis.ReadUTF();
				m_limit = dis.ReadInt();
				m_daily = dis.ReadInt();
				button1 = dis.ReadUTF();
				discount1 = dis.ReadUTF();
				button2 = dis.ReadUTF();
				discount2 = dis.ReadUTF();
				bouns = dis.ReadUTF();
				child = dis.ReadUTF();
				weight_common = dis.ReadUTF();
				weight_bouns = dis.ReadUTF();
				weight_free = dis.ReadUTF();
			}
		}
	}
}
