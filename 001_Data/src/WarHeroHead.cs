/*
 * Shows which hero is casting a skill in battle. ShowHeroReleaseSkill fills a WarHeroHeadBase with
 * the caster's team hero, moves this head onto that position's head slot, sets the skill name and
 * fades it all in. ShowAnimation and Hide return their fade durations so the caller can time the
 * next step.
 */
using UnityEngine;
using UnityEngine.UI;

using Message;
using DG.Tweening;

public class WarHeroHead : ComponentEx
{
    public Transform ui_heroCard;

    public WarHeroHeadBase heroItem;
    public Transform ui_HeroItem;
    public Text ui_skillNameTop;

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty<WarHeroHead>(this, go, param);
    }

    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    public override void origin_Start(params object[] parma)
    {
        base.origin_Start();
        // heroItem is created here, so origin_Start must run before UpdateData.
        heroItem = new WarHeroHeadBase();
        heroItem.DoStart(ui_HeroItem.gameObject);
    }

    public float ShowHeroReleaseSkill(WarSkill skill)
    {
        UpdateData(skill);
        var animTime = ShowAnimation();
        return animTime;
    }

    public void UpdateData(WarSkill skill)
    {
        var team = BattleSys.instance.mRoleSys.GetTeam(skill.pos);

        heroItem.UpdateData(team.hero);
        var comp = SingletonEx<BattleCtr>.Singleton.view.GetHeroHeadComp(skill.pos);
        if (comp != null)
        {
            // Puts this head at the same local position as the slot's head component; if no
            // component exists for that position, the head stays where it was.
            ts.localPosition = comp.ts.localPosition;
        }
        var bean = BeanFactory.getSkillBean(skill.cId);
        if (bean != null)
        {
            ui_skillNameTop.text = bean.name;
        }
    }

    public float ShowAnimation()
    {
        gameObject.SetActive(true);
        var animTime = 0.5f;

        // Alpha is reset to 0 before each fade-in, so a head left faded out by Hide starts from
        // invisible again.
        ui_HeroItem.canvasGroup().alpha = 0;
        ui_skillNameTop.transform.canvasGroup().alpha = 0;

        ui_HeroItem.canvasGroup().DOFade(1, animTime);
        ui_skillNameTop.canvasGroup().DOFade(1, animTime);

        return animTime;
    }

    public float Hide()
    {
        // Fades out over 0.3 seconds but leaves the GameObject active.
        var animTime = 0.3f;

        ui_HeroItem.canvasGroup().DOFade(0, animTime).OnPlay(() =>
        {
        });

        ui_skillNameTop.canvasGroup().DOFade(0, animTime).OnPlay(() =>
        {
        });
        return animTime;
    }

}
