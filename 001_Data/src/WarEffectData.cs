/*
 * Wraps a server skill effect with the config bean of the triggering skill, the target hero's
 * battle position and a buff handling type, for display. The constructor looks up the bean by the
 * triggering skill's id and finds the target hero in the battle model.
 */
using UnityEngine;

using Message;

using Data.Beans;

//战斗过程中的技能类数据,通过服务器的技能对象添加一些必要的数据字段用来计算表现层的处理的描述和各类型的提示内容
public class WarEffectData
{
	public string desc;

	public Message.WarSkillEffect effect;
	public BuffHandleTypeEnum buffHandleType;
	public t_skillBean triggerSkillBean;
	public float eValue;
	public Hp_evt hp;
	public int batPos;
	public Message.WarSkillEffect triggerSkill;
	public Message.WarSkillEffect critEffect;
	public int buffValueType = -1;

	public WarEffectData(WarSkillEffect triggerSkill, Message.WarSkillEffect effect, BuffHandleTypeEnum buffHandleType)
	{
		this.triggerSkill = triggerSkill;
		triggerSkillBean = BeanFactory.getSkillBean(triggerSkill.id);

		this.effect = effect;
		this.buffHandleType = buffHandleType;

		// Finds the target hero by effect.targetHeroId; batPos copies that hero's position.
		c_warHero heroInfo = SingletonEx<BattleCtr>.Singleton.Model.GetWarHeroByID(effect.targetHeroId);
		batPos = heroInfo.heroSD.pos;
		updateData();
    }

	public void addCritEffect(Message.WarSkillEffect critEft)
	{
		critEffect = critEft;
		updateData();
	}


	public void updateData()
	{

	}

	public string setTextColor(string txt, string colorStr)
	{
		if (!StringExtension.isNullOrEmpty(txt))
		{
			string color = colorStr;
			if(StringExtension.isNullOrEmpty(color))
			{
				color = ColorUtility.ToHtmlStringRGB(Color.white);//Format is RRGGBB
			}
			// Wraps the text in a rich-text color tag and defaults to white, FFFFFF. For example,
			// ("Miss", "FF0000") gives <color=#FF0000>Miss </color>, with a space before the
			// closing tag. Empty or null text returns an empty string.
			string colorTxt = string.Format("<color=#{0}>" + txt + " </color>", color);
            return colorTxt;
		}
        return string.Empty;
	}

	


	public bool isObtainBuff()
	{
		return buffHandleType == BuffHandleTypeEnum.obtain;
	}



	public bool isMissBuffInHP()
	{
		// True when any buff whose type is not 1 has id 143; buffs of type 1 are skipped.
		bool flag = false;
		if(effect.buffs != null)
		{		
			foreach(var tmp in effect.buffs)
			{
				if(tmp.type == 1)
				{
					continue;
				}
				if(tmp.id == 143)//被闪避时显示飘字
				{
					flag = true;
				}
			}
		}
		return flag;
	}
	
}
