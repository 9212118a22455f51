/*
 * Tracks a team of soldiers that is shown by a smaller number of player models. The remaining head
 * count decides how many models stay alive, using a soldiers-per-model ratio taken from the
 * soldier config's troopNumber bands, and the role system is told how many surplus models should
 * die. TeamSoldierLimitInfo parses those bands and the formation layout into grid-scaled
 * positions, with a mirrored x for the enemy side. The team also queues floating texts and shows
 * them one at a time above every player model, 0.5 seconds apart.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Data.Beans;

public class UnitTeam
{
    public bool isDead = false;     //队伍是否死亡
    public c_warHero hero = null;
    /// <summary>
    /// Despite the HP naming, totalHP and remainHP are soldier counts; remainHP decides how many
    /// models stay alive.
    /// </summary>
    public int totalHP;         //队伍总人数
    public int remainHP;        //队伍剩余人数
    public TeamSoldierLimitInfo limitInfo = new TeamSoldierLimitInfo();

    public int campPos {
        get {
            return hero.campPos;
        }
    }

    public CampEnum camp {
        get {
            return hero.camp;
        }
    }

    /// <summary>
    /// Set from the hero's position in init and passed to ChangeActorToDead to pick out this team's
    /// models.
    /// </summary>
    public int batPos = 0;         //记录自己的位置. 1.我方 2.敌方

    public List<UnitPlayer> players;                //队伍内所有人员
    public List<WarEffectData> dynamicStrings;      //队伍浮动文字
    
    public UnitTeam()
    {
        dynamicStrings = new List<WarEffectData>();
        players = new List<UnitPlayer>();
    }

    public void init(c_warHero warHero)
    {
        hero = warHero;
        // hero is assigned first because camp and campPos read it.
        init(hero.heroSD.pos, hero.heroSD.soldierBegin, hero.soldierBean);
    }

    //初始化队伍信息
    public void init(int index, int totalCount, t_soldierBean soldierInfo = null)
    {
        batPos = index;
        totalHP = totalCount;
        remainHP = totalHP;
        // A non-positive total is only logged; setup carries on with that value as remainHP.
        if(totalCount <= 0)
        {
            Debug.LogError("总士兵数不能小于零");
        }
        // The limits are computed from totalHP, so it has to be set first; a null soldier config
        // leaves the defaults (modelRate 0, deadParam 0, unitCountRate 1).
        UpdateTeamSoldierLimitInfo(soldierInfo);
    }

    public void UpdateTeamSoldierLimitInfo(t_soldierBean bean)
    {
        if(bean != null)
        {
            limitInfo.init(totalHP, bean);
        }
    }

    public void UpdateChangeHp(int changeHp)
    {
        // changeHp is a delta, negative for losses.
        SetRemainHP(remainHP + changeHp);
    }

    public void SetRemainHP(int remainHP)
    {
        this.remainHP = remainHP;
        isDead = this.remainHP <= 0;
        UpdatePlayerCount(remainHP);
    }

    public void UpdatePlayerCount(int remainHp)
    {
        // The target uses the remainHP field, while the parameter only picks the branch below
        // (SetRemainHP passes the same value). Example: remainHP 150, modelRate 75, deadParam 1
        // gives ceil(2)+1 = 3 models; a modelRate of 0 is treated as 1.
        var playerCount = Mathf.CeilToInt((float)remainHP / Mathf.Max(1, limitInfo.modelRate)) + limitInfo.deadParam;
        var actorCount = GetCurLivePlayerCount();
        int changeActorCount;
        if (remainHp > 0)
        {
            // This method only removes models and never revives them: with 5 alive and a target of
            // 3, 2 die; with 3 or fewer alive, none do.
            changeActorCount = actorCount <= playerCount ? 0 : actorCount - playerCount;
        }
        else
        {
            // A wiped-out team loses every living model, whatever deadParam is.
            changeActorCount = actorCount;
        }

        if (changeActorCount > 0)
        {
            // Only a count is passed, so the role system chooses which of this team's models die.
            BattleSys.instance.mRoleSys.ChangeActorToDead(batPos, changeActorCount);
        }
    }

    public int GetCurLivePlayerCount()
    {
        int count = 0;
        foreach(var p in players)
        {
            if (!p.isDead)
            {
                count++;
            }
        }
        return count;
    }

    public string GetHeroDialogue(c_warHero.HeroDialogueEnum type)
    {
        return hero.GetHeroDialogue(type);
    }

    public void AddPlayers(List<UnitPlayer> playerList)
    {
        if(playerList.isNone() == false)
        {
            // Adds the whole list without the duplicate check that addPlayer does.
            players.AddRange(playerList);
        }
    }
    public void addPlayer(UnitPlayer player)
    {
        if (!players.Contains(player))
        {
            players.Add(player);
        }
        else
        {
            Debug.LogError("can not add the same player");
        }
    }

    public void removePlayer(UnitPlayer player)
    {
        if (players.Contains(player))
        {
            players.Remove(player);
        }
        else
        {
            Debug.LogError("Can not remove the not exist player");
        }
    }
    public void removeAllPlayer()
    {
        while(players.Count > 0)
        {
            // Always removes the head of the list, so the loop ends once the list is empty.
            removePlayer(players[0]);
        }
    }


    public void reset()
    {
    }

    public void addDynamicString(WarEffectData eftData)
    {
        // Entries with an empty desc are dropped rather than queued.
        if (!eftData.desc.isNullOrEmpty())
        {
            dynamicStrings.Add(eftData);
            // Shows the text now only if no cooldown is running; otherwise the delay callback in
            // showDynamicText picks it up later.
            showTopDynamicText();
        }
    }

    public void removeDynamicString(WarEffectData eftData)
    {
        if (dynamicStrings.Contains(eftData))
        {
            dynamicStrings.Remove(eftData);
        }
        else
        {
            Debug.LogError("Can not remove the not exist WarEffectData");
        }
    }

    public void showTopDynamicText(bool isForce = false)
    {
        // isForce bypasses the cooldown; the queue is read from its head, so texts show in the
        // order they arrived.
        if((dynamicStrings.Count > 0 && isCanPlayNext) || isForce)
        {
            showDynamicText(dynamicStrings[0]);
        }
    }

    public void showDynamicText(WarEffectData eftData)
    {
        PopTextAnimEnum animEnum = PopTextAnimEnum.normal;
        if (eftData.critEffect != null)
        {
            // Any crit effect data switches the popup to the crit animation.
            animEnum = PopTextAnimEnum.crit;
        }
        showDynamicText(eftData.desc, animEnum);
        // The shown entry is removed, so the next call shows the entry after it.
        removeDynamicString(eftData);
    }

    float intervalTime = 0.5f;
    public bool isCanPlayNext = true;
    public long timer;
    public void showDynamicText(string txt, PopTextAnimEnum animEnum = PopTextAnimEnum.normal)
    {
        // One popup per player model, placed at that model's screen position as seen by the 3D
        // camera and handed back through pushBuffText when its animation ends.
        for (int i = 0; i < players.Count; i++)
        {
            var player = players[i];
            var textPos = BattleCtr.Singleton.view.popupBuffText();
            textPos.setScreenPosition(player.Root.transform.screenPosition(BattleCtr.Singleton.view.Camera3d));

            var text = textPos.gameObject.FindGameObject("buffText").GetComponent<Text>();
            var dif = new Vector3(0, 50, 0);
            text.text = txt;

            var anim = text.GetComponent<Animation>();
            // normal and quick both use the default clip; only crit picks another one.
            string animComName = "buffAnim";
            switch (animEnum)
            {
                case PopTextAnimEnum.normal:
                    break;
                case PopTextAnimEnum.quick:
                    break;
                case PopTextAnimEnum.crit:
                    animComName = "critAnim";
                    break;
            }
            anim.PlayExt(animComName, () =>
            {
                BattleCtr.Singleton.view.pushBuffText(textPos);
            });
        }

        //标记为不能播放下一个
        isCanPlayNext = false;
        // Cancels any pending delay before starting a new one, so the cooldown always runs
        // intervalTime from the latest text; when it ends, the next queued text is shown, which
        // chains through the whole queue.
        TimeInfoMgr.Singleton.StopTimer(timer);
        //添加特效播放间隔
        timer = BattleCtr.Singleton.delayCall(intervalTime, () =>
        {
            isCanPlayNext = true;
            showTopDynamicText();
        });
    }
}

/// <summary>
/// Works out from the soldier config how many soldiers each model stands for, and builds the
/// formation slot positions.
/// </summary>
public class TeamSoldierLimitInfo
{
    public List<t_PosInfo> formationPos;
    public t_formationBean formationBean = null;
    
    public int curCount;
    public int min;
    public int max;
    public int modelCount;
    public int deadParam;
    public int modelRate;
    /// <summary>
    /// Defaults to 1, and SetUnitCountRate never lets it drop below 1, so the division in
    /// SetUnitCountRate cannot be by zero.
    /// </summary>
    public int unitCountRate = 1;

    public t_soldierBean soldierBean;

    public void init(int curCount, t_soldierBean bean)
    {
        this.curCount = curCount;
        soldierBean = bean;

        formationPos = new List<t_PosInfo>();
        if (soldierBean != null)
        {
            UpdateFormationPosList(BeanFactory.getFormationBean(soldierBean.formation));
            // troopNumber holds semicolon-separated bands of min+max+modelCount with an optional
            // fourth deadParam. Example: 1+500+5+1;501+1000+10+0 with curCount 300 picks the first
            // band, giving min 1, max 500, modelCount 5 and deadParam 1.
            var rateStrs = soldierBean.troopNumber.split(';');
            foreach(var rate in rateStrs)
            {
                var rateArr = rate.splitStringToIntArray('+');
                // Bands with fewer than three values are logged and skipped; without a fourth
                // value deadParam keeps its earlier value, and values after the fourth are
                // ignored.
                if (rateArr.Length >= 3)
                {
                    int rateMin = rateArr[0];
                    int rateMax = rateArr[1];
                    // Both ends are inclusive, and the break below stops at the first matching
                    // band.
                    if( (rateMin <= curCount) && (curCount <= rateMax) )
                    {
                        for(int i = 0; i < rateArr.Length; i++)
                        {
                            switch(i)
                            {
                                case 0:
                                    min = rateArr[i];
                                    break;
                                case 1:
                                    max = rateArr[i];
                                    break;
                                case 2:
                                    modelCount = rateArr[i];
                                    break;
                                case 3:
                                    deadParam = rateArr[i];
                                    break;
                            }
                        }
                        break;
                    }
                }
                else
                {
                    Debug.LogError("t_soldierBean troopNumber 配置参数个数少于要求个数：" + soldierBean.t_id);
                }
            }
            // Continuing the example: 5 - 1 = 4 units. If no band matched, modelCount and
            // deadParam stay 0 and the rate falls back to 1.
            SetUnitCountRate(modelCount - deadParam);
        }
    }
    public void SetUnitCountRate(int count)
    {
        unitCountRate = count <= 0 ? 1 : count;
        // Integer division, clamped to 0..curCount. Example: curCount 300 and count 4 give 75
        // soldiers per model; a curCount below count gives 0, which UpdatePlayerCount treats as 1.
        modelRate = Mathf.Clamp(curCount / unitCountRate, 0, curCount);
    }

    public void UpdateFormationPosList(t_formationBean formation)
    {
        formationBean = formation;
        // Cleared first, so calling this again replaces the layout instead of appending to it.
        formationPos.Clear();
        if (formationBean != null)
        {
            var posArr = formationBean.position.split(';');

            foreach (var str in posArr)
            {
                var pos = str.splitStringToIntArray('+');
                if (pos.Length >= 2)
                {
                    // Grid cell to world offset: size / 10000 scaled by cell / blocks. Example:
                    // width 20000, widthBlock 4 and cell x 1 give 2 * 0.25 = 0.5, and the enemy x
                    // uses (4 - 1) / 4 to give 1.5, mirroring across the width.
                    float posX = formationBean.width / 10000f * ((float)pos[0] / (float)formationBean.widthBlock);
                    float posY = formationBean.height / 10000f * ((float)pos[1] / (float)formationBean.heightBlock);
                    float eposX = formationBean.width / 10000f * (((float)formationBean.widthBlock-(float)pos[0]) / (float)formationBean.widthBlock);
                    // The enemy side shares the same y; only x is mirrored.
                    formationPos.Add(new t_PosInfo(posX, posY, pos[0], pos[1], eposX, posY));
                }
                else
                {
                    Debug.LogError("阵型坐标配置表的坐标想x，y参数个数必须大于等于2");
                }
            }
        }
    }

    public t_PosInfo GetFormationPos(int index)
    {
        t_PosInfo posInfo = null;
        // An index past the end falls back to the first slot, and an empty layout gives a new zero
        // position, so the result is never null.
        if (formationPos.Count > index)
        {
            posInfo = formationPos[index];
        }
        else if (formationPos.Count > 0)
        {
            posInfo = formationPos[0];
        }
        else
        {
            posInfo = new t_PosInfo(0, 0, 0, 0, 0, 0);
        }
        return posInfo;
    }

}

public class t_PosInfo
{
    public float enemyX;
    public float enemyY;
    public float x;
    public float y;
    public int configX;
    public int configY;

    /// <summary>
    /// The enemy coordinates come last in the parameter list, after the config grid cell.
    /// </summary>
    public t_PosInfo(float x, float y, int configX, int configY, float enemyX, float enmeyY)
    {
        this.x = x;
        this.y = y;
        this.configX = configX;
        this.configY = configY;
        this.enemyX = enemyX;
        this.enemyY = enmeyY;
    }
}

public class UnitUnion
{
    public List<UnitTeam> unitTeams;            //同一派系的单位集合(可能会因生死而变化)
    public List<UnitPlayer> players;            //同一派系的角色集合(可能会因生死而变化)
}
