/*
 * Builds one formatted battle-report line from a WarSkillEffect message. initEffect must run
 * first: it stores the effect and turns the source and target names into bracketed, colored
 * strings, then calls updateData. updateData picks a language template by effect type, fills it
 * with those names, indents second-level lines and may append a death line. The name fields start
 * as placeholder strings and keep them when no matching hero, building or skill is found.
 * getBriefParams maps numeric keys to the same name fields.
 */
using Data.Beans;
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;
public class ReportItemDesc
{
    /// <summary>
    /// Wraps a set of string arguments for one template; createDescParam returns null instead of an
    /// empty wrapper.
    /// </summary>
    public class ReportDescParam
    {
        public String[] param;
        public ReportDescParam(params String[] param)
        {
            this.param = param;
        }
    }
    /// <summary>
    /// Display depth of the line: initEffect sets 1, the effectFail and buffFail cases set 2, and a
    /// level of 2 adds the spaceStr indent.
    /// </summary>
    public int level = 0;
    public string desc = string.Empty;
    bool isAttack = false;
    public WarSkillEffect skillSD;
    public WarSkillEffect triggerSkill;
    public BuffHandleTypeEnum buffHandleType;
    public t_skillBean fromSkillBean;
    public float eValue;
    public Hp_evt hp;
    public c_warHero releaseRole;
    public c_warHero targetRole;
    /// <summary>
    /// buffValueType, remainValue and changeValue start at -1; addDeadDesc only fires when
    /// buffValueType is 1 and remainValue is 0, so these defaults never trigger it.
    /// </summary>
    public int buffValueType = -1;
    string buffName = "buffName";
    string roundStr = "roundStr";
    string changeValueStr = "changeValueStr";
    string remainValueStr = "remainValueStr";
    public int remainValue = -1;
    public int changeValue = -1;
    string fromSkillName = "fromSkillStr";
    string targetHeroName = "targetHeroName";
    string fromHeroName = "fromHeroName";
    string targetBuffName = "targetBuffName";
    string remainSoldierStr = "remainSoldierStr:500";
    string changeSoliderStr = "changeSoliderStr+100";
    /// <summary>
    /// Six-space prefix that indents level-2 lines and the death line appended after them.
    /// </summary>
    string spaceStr = "      ";

    public ReportItemDesc() { 
        
    }

    public void initEffect(Message.WarSkillEffect triggerSkill,Message.WarSkillEffect effect,BuffHandleTypeEnum buffHandleType)
    {
        level = 1;
        this.triggerSkill = triggerSkill;
        skillSD = effect;
        this.buffHandleType = buffHandleType;
        // A target id of 0 or less leaves targetHeroName at its placeholder; otherwise the hero's
        // name is bracketed and colored red when its heroSD.pos is 0 or more, and blue when it is
        // negative.
        if (skillSD.targetHeroId > 0)
        {
            targetRole = SingletonEx<WarReportCtr>.Singleton.Model.GetWarHeroByID(effect.targetHeroId);
            targetHeroName = ToolsEx.getColorTextWithColor(addBracketsForStr(targetRole.name), targetRole.heroSD.pos >= 0 ? ColorEx.redReport : ColorEx.blueNormal);
        }
        // When source is 2, fromHeroId is read as a building id, the name stays uncolored and no
        // skill name is resolved; any other source resolves a hero and the originating skill.
        if (skillSD.source == 2)
        {
            fromHeroName = addBracketsForStr(BeanFactory.getBuildingInfoBean((int)skillSD.fromHeroId).name);
        }
        else
        {
            if (skillSD.fromHeroId > 0)
            {
                releaseRole = SingletonEx<WarReportCtr>.Singleton.Model.GetWarHeroByID(effect.fromHeroId);
                fromHeroName = ToolsEx.getColorTextWithColor(addBracketsForStr(releaseRole.name), releaseRole.heroSD.pos >= 0 ? ColorEx.redReport : ColorEx.blueNormal);
            }
            fromSkillBean = BeanFactory.getSkillBean(skillSD.fromSkillId);
            if (fromSkillBean != null)
            {
                fromSkillName = ToolsEx.getColorTextWithColor(addBracketsForStr(fromSkillBean.name), ColorEx.orangeNormal);
            }
        }
        // Runs last, because every template below reads the names resolved above.
        updateData();
    }

    public string addBracketsForStr(string str)
    {
        // Null or empty input is returned as is, so no empty brackets appear; "X" becomes "【X】".
        return StringExtension.isNullOrEmpty(str) ? str : ("【" + str + "】");
    }

    public void updateData()
    {
        WarSkillEffectTypeEnum t_type = ((WarSkillEffectTypeEnum)skillSD.type);
        // Skill effects go through updateSkill. effectFail and buffFail use template 14200012 at
        // level 2, filled with the target, buff, source hero and source skill. attckCD leaves desc
        // unchanged. The indent and death line are applied after every branch.
        switch (t_type)
        {
            case WarSkillEffectTypeEnum.skill:
                updateSkillConfig();
                updateSkill();
                break;
            case WarSkillEffectTypeEnum.takeEffect:
                updateBattleBuffConfig();
                updateTakeEffect();
                break;
            case WarSkillEffectTypeEnum.buffTrigger:
                updateBattleBuffConfig();
                updateBuffTrigger();
                break;
            case WarSkillEffectTypeEnum.effectFail:
                updateBattleBuffConfig();
                level = 2;
                desc = formatString(14200012, targetHeroName, buffName, fromHeroName, fromSkillName);
                break;
            case WarSkillEffectTypeEnum.buffFail:
                updateBattleBuffConfig();
                level = 2;
                desc = formatString(14200012, targetHeroName, buffName, fromHeroName, fromSkillName);
                break;
            case WarSkillEffectTypeEnum.skillFail:
                updateBattleBuffConfig();
                level = 1;
                updateTakeEffectAndBuffTrigger();
                break;
            case WarSkillEffectTypeEnum.attckCD:
                break;
        }
        // The indent is applied before addDeadDesc, which gives its appended line its own indent
        // and does not rely on this one.
        setDescForLevel();
        addDeadDesc();
    }

    public void setDescForLevel()
        {
            // Empty text stays empty so that addDescItem in c_reportData can still drop the line.
            if (!StringExtension.isNullOrEmpty(desc) && level == 2)
            {
                desc = spaceStr + desc;
            }
        }

    public void addDeadDesc()
    {
        // Appends template 14200014, naming the target, on a new line only when the line already
        // has text; the new line gets the same indent as level-2 text.
        if (buffValueType == 1 && remainValue == 0 && buffHandleType == BuffHandleTypeEnum.takeEffect)
        {
            if (!StringExtension.isNullOrEmpty(desc))
            {
                string _levelStrpace = level == 2 ? spaceStr : string.Empty;
                desc += "\n" + _levelStrpace + formatString(14200014, targetHeroName);
            }
        }
    }

    public void updateSkill()
    {
        // A skill whose t_id is 1000000 uses template 14200020 with the source and target hero;
        // every other skill uses 14200011 with the source hero and skill name.
        t_skillBean skillBean = BeanFactory.getSkillBean(skillSD.id);
        if (skillBean.t_id == 1000000)
        {
            desc = formatString(14200020, fromHeroName, targetHeroName); ;
        }
        else
        {
            desc = formatString(14200011, fromHeroName, fromSkillName);
        }
    }

    public void updateTakeEffect()
    {
        updateTakeEffectAndBuffTrigger();
    }

    public void updateBuffTrigger()
    {
        updateTakeEffectAndBuffTrigger();
    }

    public void updateSkillConfig()
    {

    }
    public void updateBattleBuffConfig()
    {

    }

    public void updateTakeEffectAndBuffTrigger()
    {
        desc = getBuffBriefDesc();
    }
    public string getBuffBriefDesc()
    {
        string[] tempSt = null;
        string _desc = null;

        return _desc;
    }

    /// <summary>
    /// Buffer reused by getBriefParams; it is cleared on each call, and ToArray gives the caller
    /// its own copy, so later calls do not alter earlier results.
    /// </summary>
    private List<String> paramList;

    /// <summary>
    /// Splits keys on '+' and maps each piece through getBriefParam, so "6+1" gives {
    /// targetHeroName, buffName }; null or empty keys return null.
    /// </summary>
    public String[] getBriefParams(string keys)
    {

        if (StringExtension.isNullOrEmpty(keys))
        {
            return null;
        }
        string[] keyList = StringExtension.split(keys, '+');
        int len = keyList.Length;
        if (paramList == null)
        {
            paramList = new List<string>();
        }
        paramList.Clear();
        for (int i = 0; i < len; i++)
        {
            paramList.Add(getBriefParam(keyList[i]));
        }
        return paramList.ToArray();
    }

    public String getBriefParam(String key)
    {
        // Any key other than "1" to "8" returns the literal "paramStr".
        string codeStr = "paramStr";
        switch (key)
        {
            case "1":
                codeStr = buffName;
                break;
            case "2":
                codeStr = roundStr;
                break;
            case "3":
                codeStr = changeValueStr;
                break;
            case "4":
                codeStr = remainValueStr;
                break;
            case "5":
                codeStr = fromSkillName;
                break;
            case "6":
                codeStr = targetHeroName;
                break;
            case "7":
                codeStr = fromHeroName;
                break;
            case "8":
                codeStr = targetBuffName;
                break;
        }
        return codeStr;
    }

    public bool isObtain()
    {
        return buffHandleType == BuffHandleTypeEnum.obtain;
    }

    public string formatBuffString(ReportDescParam obtain, ReportDescParam trigger, ReportDescParam takeEffect)
    {
        string tempStr = null;
        return tempStr;
    }

    /// <summary>
    /// Looks up the template by language id and applies string.Format only when arguments are
    /// given; with none, the raw template is returned and any braces in it are left as they are.
    /// </summary>
    public string formatString(int languageId, params string[] param)
    {
        string tempStr = BeanFactory.getLanguageContent(languageId);
        if (param != null && param.Length > 0)
        {
            return string.Format(tempStr, param);
        }
        return tempStr;
    }

    public void updateBuffFail()
    {

    }

    public ReportDescParam createDescParam(params String[] param)
    {
        if (param != null && param.Length > 0)
        {
            return new ReportDescParam(param);
        }
        return null;
    }
}
