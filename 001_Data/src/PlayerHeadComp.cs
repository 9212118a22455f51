/*
 * Keeps both camps' troop counts for a battle header and shows them as remaining/total text plus
 * image fill bars. SetTotalHP has to run for a camp before SetRemainHP or UpdateHp, because the
 * shown text and bar use the stored total as the divisor. UpdateHp applies a change to the stored
 * remaining count and redraws through SetRemainHP. Calls with the None or all camp change nothing
 * here.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerHeadComp : ComponentEx
{
    public  Text    ui_selfName;
    public  Text    ui_selftBloodText;
    public  Image    ui_selfBloodSlider;
    public  Text    ui_enemyName;
    public  Text    ui_enemyBloodText;
    public  Image    ui_enemyBloodSlider;

    public    int    selfRemainHP;        //我的剩余兵力
    public    int    selfTotalHP;        //我的总兵力
    public    int    enemyRemainHP;        //敌方剩余兵力
    public    int    enemyTotalHP;        //敌方总兵力


    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
    }

    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    public override void origin_Start(params object[] parma)
    {
        base.origin_Start();
    }

    /// <summary>
    /// Only the mine and enemy camps have a name label; other camps are ignored.
    /// </summary>
    public void SetName(string name, CampEnum camp)
    {
        switch (camp)
        {
            case CampEnum.None:
                break;
            case CampEnum.mine:
                ui_selfName.text = name;
                break;
            case CampEnum.enemy:
                ui_enemyName.text = name;
                break;
            case CampEnum.all:
                break;
        }

    }

    public void SetTotalHP(int totalHP, CampEnum camp)
    {
        // Zero or negative totals are logged and rejected, leaving any earlier total in place.
        if (totalHP <= 0)
        {
            Debug.LogError("士兵总数不能小于零");
            return;
        }
        switch (camp)
        {
            case CampEnum.None:
                break;
            case CampEnum.mine:
                selfTotalHP = totalHP;
                break;
            case CampEnum.enemy:
                enemyTotalHP = totalHP;
                break;
            case CampEnum.all:
                
                break;
        }
    }

    /// <summary>
    /// For example, a total of 200 with 50 remaining shows "50/200", with the 50 passed through
    /// getColorTextWithColor in white, and a fill of 0.25. The remaining value is stored as given,
    /// without a range check.
    /// </summary>
    public void SetRemainHP(int remainHP, CampEnum camp)
    {
        switch (camp)
        {
            case CampEnum.None:
                break;
            case CampEnum.mine:
                selfRemainHP = remainHP;
                ui_selftBloodText.text = ToolsEx.getColorTextWithColor(selfRemainHP.ToString(), Color.white) + "/" + selfTotalHP.ToString();
                ui_selfBloodSlider.fillAmount = (1.0f * selfRemainHP) / selfTotalHP;
                break;
            case CampEnum.enemy:
                enemyRemainHP = remainHP;
                ui_enemyBloodText.text = ToolsEx.getColorTextWithColor(enemyRemainHP.ToString(), Color.white) + "/" + enemyTotalHP.ToString();
                ui_enemyBloodSlider.fillAmount = (1.0f * enemyRemainHP) / enemyTotalHP;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// changeHp is a signed delta, e.g. 50 remaining with -20 becomes 30. It builds on the last
    /// value given to SetRemainHP, so the starting count must be set that way first.
    /// </summary>
    public void UpdateHp(int changeHp, CampEnum camp)
    {

        switch (camp)
        {
            case CampEnum.None:
                break;
            case CampEnum.mine:
                SetRemainHP(selfRemainHP + changeHp, camp);
                break;
            case CampEnum.enemy:
                SetRemainHP(enemyRemainHP + changeHp, camp);
                break;
            case CampEnum.all:
                break;
            default:
                break;
        }
    }


}
