/*
 * Builds a battle report view model from server messages. initWarReport must run first, since it
 * creates every collection and the hero table and sets each side's camp. UpdateRoundDatas turns
 * the brief into round items. initWarProcess then flattens the nested skill-effect trees, first
 * into preSkills and per-round processSkills, and then into reportDescDict, keyed by round. Both
 * entry points also write their input as JSON to a file when running in the Windows editor.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.IO;
using System.Text;

public class WarReportModel
{
    public CampEnum attackerCamp;
    public CampEnum defenderCamp;
    public int roundAll;
    public Message.BattleBrief brief;
    public List<ReportRoundItem> items;
    public Message.ResFetchWarProcess warProcess;
    public Message.WarReport warReport;
    public Dictionary<int,c_warHero> warHeros;
    public List<c_reportData> buildingBuffs;
    public List<c_reportData> preSkills;
    public Dictionary<int,ReportRoundDesc> processSkills;
    public Dictionary<int,ReportRoundDesc> reportDescDict;
    public int stepIndex;

    public void initWarReport(Message.WarReport warReport, long myUId = 1, long myUnionId = 2)
    {
        this.warReport = warReport;
        warHeros = new Dictionary<int, c_warHero>();
        items = new List<ReportRoundItem>();

        preSkills = new List<c_reportData>();
        buildingBuffs = new List<c_reportData>();

        processSkills = new Dictionary<int, ReportRoundDesc>();
        reportDescDict = new Dictionary<int, ReportRoundDesc>();

        // Attacker heroes come before defender heroes, and each is keyed by pos; a duplicate pos
        // makes Dictionary.Add throw.
        List<Message.WarHero> heroes = new List<Message.WarHero>(warReport.atkUser.heros);
        heroes.AddRange(warReport.dfdUser.heros);
        foreach (Message.WarHero info in heroes)
        {
            var warHero = new c_warHero();
            warHero.init(info, CampEnum.mine, true, 0);
            warHeros.Add(info.pos, warHero);
        }
        // && binds tighter than ||, so the attacker is mine if atkUId equals myUId, or if the
        // union ids match and type is 1. For example, a matching union with type 2 and a different
        // uid gives enemy.
        attackerCamp = warReport.atkUId == myUId || myUnionId == warReport.atkUnId && warReport.type == 1 ? CampEnum.mine : CampEnum.enemy;
        defenderCamp = attackerCamp == CampEnum.mine ? CampEnum.enemy : CampEnum.mine;
    }

    public void InitWarTextReport(Message.BattleBrief brief)
    {
        UpdateRoundDatas(brief);
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            saveReportDebugLog(JsonMapper.ToJson(brief),"reportDebugInfo");
        }
    }

    public void UpdateRoundDatas(Message.BattleBrief brief)
    {
        this.brief = brief;
        items.Clear();
        foreach (var value in brief.brief)
        {
            var item = new ReportRoundItem(value);
            items.Add(item);
        }
        // A trailing item built from null always closes the list, so a brief with 3 entries yields
        // 4 items.
        items.Add(new ReportRoundItem(null));
    }

    public void initWarProcess(Message.ResFetchWarProcess warProcess)
    {
        // Reads warReport, so initWarReport must have been called before this.
        Debug.LogError("战斗id：" + warReport.warReportId + " 文字战报 id:" + warReport.processId);
        this.warProcess = warProcess;
        // The order matters: updateReportDescList reads preSkills and processSkills, which the two
        // calls before it fill.
        updateBuildingBuffAndPreSkill();
        updateProcessSkills();
        updateReportDescList();

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            saveReportDebugLog(JsonMapper.ToJson(warProcess),"reportDebugInfo");
        }
    }

    public void saveReportDebugLog(string data,string fileName = "reportDebugInfo")
    {
        // Any earlier file with this name under Application.dataPath is deleted and replaced.
        string file = Application.dataPath + "/" + fileName + ".json";
        // 判断文件是否存在
        if (File.Exists(file))
            File.Delete(file);
        FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs, Encoding.Default);
        sw.WriteLine(data);
        sw.Close();
        fs.Close();
    }

    public void updateBuildingBuffAndPreSkill()
    {
        // Only preSkills is cleared. Building buffs are added to preSkills ahead of the
        // pre-skills, and the buildingBuffs list stays empty.
        preSkills.Clear();
        updateBuidingBuffs();
        updatePreSkills();
    }

    /// <summary>
    /// Scans every hero in turn and returns the first whose heroSD.cId matches. If none matches, it
    /// logs an error and returns null.
    /// </summary>
    public c_warHero GetWarHeroByID(long heroid)
    {
        foreach (var hero in warHeros.Values)
        {
            if (hero.heroSD.cId == heroid)
            {
                return hero;
            }
        }
        Debug.LogError(" fetal error ! heroid:" + heroid);
        return null;
    }

    public c_warHero GetWarHeroByPos(int pos)
    {
        if (warHeros.ContainsKey(pos))
        {
            return warHeros[pos];
        }
        return null;
    }

    public void updateBuidingBuffs()
    {
        var buffCount = warProcess.buildingBuff == null ? 0 : warProcess.buildingBuff.Count;
        Debug.LogError("建筑buff总数：" + buffCount);
        if (warProcess.buildingBuff != null)
        {
            updateSortedBuildingBuffs(warProcess.buildingBuff);
        }
    }

    public void updateSortedBuildingBuffs(List<Message.WarSkillEffect> preSkills)
    {
        updateSortedPreSkills(preSkills);
    }

    public void updatePreSkills()
    {
        var count = warProcess.preSkills == null ? 0 : warProcess.preSkills.Count;
        Debug.LogError("准备技能总数：" + count);
        if (warProcess.preSkills != null)
        {
            updateSortedPreSkills(warProcess.preSkills);
        }
    }

    /// <summary>
    /// Walks depth-first: each effect is added before its nested skills, so an effect A holding B
    /// and C is stored as A, B, C.
    /// </summary>
    public void updateSortedPreSkills(List<Message.WarSkillEffect> skills)
    {
        foreach (var value in skills)
        {
            var data = new c_reportData(value);
            preSkills.Add(data);
            if (value.skills != null && value.skills.Count > 0)
            {
                updateSortedPreSkills(value.skills);
            }
        }
    }

    public void updateProcessSkills()
    {
        processSkills.Clear();
        if (warProcess.process != null)
        {
            foreach (var step in warProcess.process)
            {
                // stepIndex is left holding the last step's number once the loop ends.
                stepIndex = step.step;
                var roundIndex = step.step;
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    var debugroundIndex = 1;
                    // int.TryParse sets the out value to 0 when parsing fails, so the initial 1 is
                    // lost and only a step numbered 0 would log.
                    int.TryParse(Const.DebugRoundIndex, out debugroundIndex);
                    if (debugroundIndex == roundIndex)
                    {
                        Debug.LogError("roundIndex" + roundIndex);
                    }
                }
                updateSortedSkillEffects(roundIndex, step.preAtk);
                // step.preAtk, actions and each action's lists must be non-null, because foreach
                // over null throws.
                foreach (var action in step.actions)
                {
                    updateSortedSkillEffects(roundIndex, action.atks);
                    updateSortedSkillEffects(roundIndex, action.skills);
                    updateSortedSkillEffects(roundIndex, action.buffs);
                }
                updateSortedSkillEffects(roundIndex, step.buffEffects);
            }
        }
    }

    /// <summary>
    /// The round entry is created on first use. Nested skills are added recursively under the same
    /// round, after their parent's descriptions.
    /// </summary>
    public void updateSortedSkillEffects(int roundIndex, List<Message.WarSkillEffect> skillEffects)
    {
        foreach (var value in skillEffects)
        {
            var data = new c_reportData(value);
            if (!processSkills.ContainsKey(roundIndex))
            {
                var roundDesc = new ReportRoundDesc(roundIndex);
                processSkills[roundIndex] = roundDesc;
            }
            processSkills[roundIndex].addItems(data.descList);
            
            if (value.skills != null && value.skills.Count > 0)
            {
                updateSortedSkillEffects(roundIndex, value.skills);
            }
        }
    }

    public void updateReportDescList()
    {
        reportDescDict.Clear();
        // Round 0 always gets an entry: the pre-skill descriptions, or one empty ReportItemDesc
        // when there are none.
        if (preSkills.Count > 0)
        {
            foreach (var preSkill in preSkills)
            {
                addDescItems(0, preSkill.descList.ToArray());
            }
        }
        else
        {
            addDescItems(0, new ReportItemDesc());
        }
        foreach (var key in processSkills.Keys)
        {
            addDescItems(key, processSkills[key].items.ToArray());
        }
        // Key -5 always gets one empty ReportItemDesc, added after all process rounds.
        addDescItems(-5, new ReportItemDesc());
    }

    public void addDescItems(int roundIndex, params ReportItemDesc[] items)
    {
        // The round entry is created even when items is empty, so every call leaves its key in
        // reportDescDict.
        if (!reportDescDict.ContainsKey(roundIndex))
        {
            var roundDesc = new ReportRoundDesc(roundIndex);
            reportDescDict[roundIndex] = roundDesc;
        }
        if(items != null && items.Length >0)
            reportDescDict[roundIndex].addItems(items);
    }
}
