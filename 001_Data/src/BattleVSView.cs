/*
 * Builds and plays the versus screen shown before a battle. After loading, the view registers
 * itself on the BattleVSCtr singleton and gives its canvas the main UI camera. On start it clones
 * one card from a hidden template for each war hero in the battle model, keyed by the hero's
 * position, and fills in both player names. ShowAnimation then moves the backgrounds and cards off
 * screen and flies the cards in one by one per side. After a wait derived from card count and
 * flight times, it brings the backgrounds back, reveals the VS icon, plays a start effect and asks
 * BattleVSCtr to hide the view two seconds later.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class BattleVSView : UIView
{
    public    Transform        ui_BattleVSView;
    public    Transform        ui_herosPanel;
    public    Transform        ui_VSPanel;
    public    Image             ui_imgvs;
    public    Transform        ui_bgMyImage;
    public    Transform        ui_bgEnemyImage;
    public    Text            ui_myName;
    public    Text            ui_enemyName;
    public    RawImage        ui_rawImage;
    public    WarUIEffect        uiEffect;
    public    Transform        ui_HeroCardItem;
    /// <summary>
    /// Cards keyed by each hero's heroSD.pos; filled by CreateHeroCard and read by GetHero and
    /// ShowAnimation.
    /// </summary>
    public    Map<int, WarHeroCard>    heroCards;
    /// <summary>
    /// Multiplies most of ShowAnimation's durations and delays; at 1 they run at the listed
    /// lengths. The final two-second hide delay does not use it.
    /// </summary>
    private float timeScale = 1;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // The same BattleVSCtr singleton's Hide is what ShowAnimation calls when the sequence
        // ends.
        SingletonEx<BattleVSCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_BattleVSView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }

    public override void origin_Start()
    {
        base.origin_Start();
        SingletonEx<BattleCtr>.Singleton.ShowBlackImage(false);


        // The template stays hidden; each clone is activated in CreateHeroCard.
        ui_HeroCardItem.gameObject.SetActive(false);

        // heroCards and uiEffect must exist before UpdateData fills the map and before
        // ShowAnimation later calls uiEffect.ShowEffect, so this order matters.
        heroCards = new Map<int, WarHeroCard>();
        uiEffect = new WarUIEffect();
        uiEffect.DoStart(ui_rawImage.gameObject);
        uiEffect.Hide();

        UpdateData(SingletonEx<BattleCtr>.Singleton.Model.mWarHeros);
        ShowAnimation();//--11报：显示动画
    }

    public void UpdateData(Map<int, c_warHero> heros)
    {
        // On a null map the player names are not set either.
        if (heros == null)
        {
            return;
        }
        foreach (var hero in heros.Container.Values)
        {
            CreateHeroCard(hero);
        }

        SetPlayerName();
    }

    //--12报：更新攻守方名称
    public void SetPlayerName()
    {
        var model = SingletonEx<BattleCtr>.Singleton.Model;
        //1.设置攻守名称

        WarUser selfUser = null;
        WarUser enemyUser = null;



        // When the attacking camp is mine, the local player is the attacker, so the own name comes
        // from atkUser; otherwise the roles swap.
        if (model.attackerCamp == CampEnum.mine)
        {
            selfUser = model.curWarReport.atkUser;
            enemyUser = model.curWarReport.dfdUser;
        }
        else
        {
            selfUser = model.curWarReport.dfdUser;
            enemyUser = model.curWarReport.atkUser;
        }
        ui_myName.text = selfUser.userName;
        ui_enemyName.text = enemyUser.userName;

    }

    public WarHeroCard CreateHeroCard(c_warHero hero)
    {
        // Each clone is parented to the heroes panel at unit scale and the panel origin;
        // ShowAnimation moves it afterwards.
        var go = GameObject.Instantiate(ui_HeroCardItem.gameObject) as GameObject;

        var item = new WarHeroCard();
        item.DoStart(go, hero);
        go.SetActive(true);
        go.transform.SetParent(ui_herosPanel);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        heroCards.add(hero.heroSD.pos, item);
        return item;
    }

    /// <summary>
    /// With None the list stays empty, with mine or enemy only cards of that camp are kept, and
    /// with all every card is kept. The result is sorted by absolute campPos, so campPos values -2,
    /// 3, -1 come out as -1, -2, 3, and that index sets each card's slot and start delay in
    /// ShowAnimation.
    /// </summary>
    public List<WarHeroCard> GetHero(CampEnum camp)
    {
        List<WarHeroCard> heros = new List<WarHeroCard>();

        foreach (var item in heroCards.Container.Values)
        {
            switch (camp)
            {
                case CampEnum.None:
                    break;
                case CampEnum.mine:
                case CampEnum.enemy:
                    {
                        if (item.heroInfo.camp == camp)
                        {
                            heros.Add(item);
                        }
                    }
                    break;
                case CampEnum.all:
                    heros.Add(item);
                    break;
            }
        }
        heros.Sort((hero1, hero2) =>
        {
            return Mathf.Abs(hero1.heroInfo.campPos).CompareTo(Mathf.Abs(hero2.heroInfo.campPos));
        });
        return heros;
    }

    /// <summary>
    /// 显示进入战场的动效
    /// 出场顺序：
    /// 1.VS界面中背景图进入视野中；
    /// 2.地方向左、右排列偏移；
    /// 3.VS图标展示；
    /// 4.回到原点
    /// </summary>
    public void ShowAnimation()
    {
        // Final resting positions, restored in the last stage.
        Vector3 pos1 = ui_bgMyImage.localPosition;
        Vector3 pos2 = ui_bgEnemyImage.localPosition;

        // The backgrounds are squashed to 0.37 in Y and the VS icon starts at six times its size
        // and invisible; both are brought back after the cards arrive.
        ui_bgMyImage.setScaleY(0.37f);
        ui_bgEnemyImage.setScaleY(0.37f);
        ui_imgvs.transform.localScale = Vector3.one * 6;
        ui_imgvs.canvasGroup().alpha = 0;


        // The shift is the screen width plus half the background width, e.g. 1280 + 800 * 0.5 =
        // 1680, which puts each background fully past its screen side.
        float canvasWidth = ToolsEx.screenSize().x + ui_bgMyImage.rectTransform().sizeDelta.x * 0.5f;
        ui_bgMyImage.localPosition = pos1 + Vector3.left * canvasWidth;
        ui_bgEnemyImage.localPosition = pos2 + Vector3.right * canvasWidth;


        List<WarHeroCard> mine_heros = GetHero(CampEnum.mine);
        List<WarHeroCard> enemy_heros = GetHero(CampEnum.enemy);

        Vector2 heroSize = ui_HeroCardItem.rectTransform().sizeDelta;
        // A card centre at half card width plus half screen width sits just beyond the screen
        // edge, e.g. 100 + 640 = 740. max_y places own cards above the background and enemy cards
        // below it, each 20 units clear.
        float border = heroSize.x * 0.5f + (ToolsEx.screenSize().x) * 0.5f;
        float max_y = ui_bgMyImage.rectTransform().sizeDelta.y * 0.5f + 20 + heroSize.y * 0.5f;
        foreach (var hero in heroCards.Container.Values)
        {
            if (hero.heroInfo.camp == CampEnum.mine)
            {
                hero.gameObject.transform.localPosition = new Vector3(-border, max_y, 0);
            }
            else
            {
                hero.gameObject.transform.localPosition = new Vector3(border, -max_y, 0);
            }
        }

        // The innermost slot is half a card plus 100 from the centre, and each further slot adds
        // card width plus 12. With 200-wide cards the own cards land at x = -200, -412 and -624.
        float border_x = heroSize.x * 0.5f + 100;
        float showHeroCost = 0;
        float heroInterval = 0.3f;
        float maxMoveTime = 0;


        // Only the first three cards of each side are flown in; any others stay parked off screen.
        for (int i = 0; i < 3; i++)
        {
            float moveTime1 = 0;
            if (i < mine_heros.Count)
            {
                var card = mine_heros[i];
                float moveX1 = -i * (heroSize.x + 12) - border_x;
                // At timeScale 1 this gives 0.35, 0.3 and 0.25 seconds for slots 0 to 2. Enemy
                // cards use 0.3, 0.2 and 0.1.
                moveTime1 = (3 - i) * 0.05f * timeScale + 0.2f;

                Transform ts1 = card.gameObject.transform;
                ts1.setRotationY(-20);
                ts1.setScaleX(1);

                

                // Each slot starts i * 0.3 * timeScale seconds after the first, so both sides
                // launch their slot-i cards together.
                SingletonEx<BattleCtr>.Singleton.delayCall(i * heroInterval * timeScale, () =>
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(ts1.DOLocalMoveX(moveX1, moveTime1));
                    float rotateTime = 0.15f;
                    // At this point the sequence length equals the move time, so the turn back
                    // from -20 degrees and the 1.15 X bump end with the move, followed by a settle
                    // to scale 1.
                    sequence.Insert(sequence.Duration(true) - rotateTime, ts1.DORotate(Vector3.zero, rotateTime));
                    sequence.Insert(sequence.Duration(true) - rotateTime * 0.75f, ts1.DOScaleX(1.15f, rotateTime * 0.5f).OnComplete(() =>
                    {
                        ts1.DOScaleX(1, rotateTime * 0.25f);
                    }));
                });
            }
            float moveTime2 = 0;
            if (i < enemy_heros.Count)
            {
                var card = enemy_heros[i];
                float moveX2 = i * (heroSize.x + 12) + border_x;
                moveTime2 = (3 - i) * 0.1f * timeScale;

                Transform ts2 = card.gameObject.transform;
                ts2.setRotationY(-20);
                SingletonEx<BattleCtr>.Singleton.delayCall(i * heroInterval * timeScale, () =>
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(ts2.DOLocalMoveX(moveX2, moveTime2));
                    // Same finish as the own side but fixed at 0.1 seconds; for slot 2, whose move
                    // is 0.1 seconds, these inserts start at time zero.
                    sequence.Insert(sequence.Duration(true) - 0.1f, ts2.DORotate(Vector3.zero, 0.1f));
                    sequence.Insert(sequence.Duration(true) - 0.1f, ts2.DOScaleX(1.15f, 0.05f));
                    sequence.Insert(sequence.Duration(true) - 0.05f, ts2.DOScaleX(1, 0.05f));
                });
            }
            maxMoveTime = Mathf.Max(maxMoveTime, moveTime1, moveTime2);
        }

        int heroMaxLen = Mathf.Max(mine_heros.Count, enemy_heros.Count);
        // This works out to the larger of 0.3 * card count and the longest flight. For example, 3
        // own and 2 enemy cards give 0.9 - 0.35 = 0.55, clamped to at least 0, plus 0.35, which is
        // 0.9 seconds.
        showHeroCost = Mathf.Clamp(heroInterval * heroMaxLen - maxMoveTime, 0, 1000000000) + maxMoveTime;

        //--14报：bg动画
        SingletonEx<BattleCtr>.Singleton.delayCall(showHeroCost, () =>
        {
            ui_bgMyImage.DOLocalMove(pos1, 0.3f * timeScale).OnComplete(() =>
            {
                ui_bgMyImage.DOScaleY(1, 0.1f * timeScale);
            });

            // The enemy background's arrival triggers the rest: the hide timer, the VS icon and
            // the start effect.
            ui_bgEnemyImage.DOLocalMove(pos2, 0.3f * timeScale).OnComplete(() =>
            {
                ui_bgEnemyImage.DOScaleY(1, 0.1f * timeScale).OnComplete(() =>
                {

                });
                SingletonEx<BattleCtr>.Singleton.delayCall(2, () =>
                {
                    SingletonEx<BattleVSCtr>.Singleton.Hide();
                });
                // The VS icon shrinks from 6 to 0.9 and settles at 1, while a separate tween fades
                // its canvas group to full alpha.
                ui_imgvs.transform.DOScale(Vector3.one * 0.9f, 0.1f * timeScale).OnComplete(() =>
                {
                    ui_imgvs.transform.DOScale(Vector3.one, 0.02f * timeScale);
                }).SetAs(ui_imgvs.canvasGroup().DOFade(1, 0.1f * timeScale)).SetDelay(0.05f * timeScale);

                SingletonEx<BattleCtr>.Singleton.delayCall(0.01f * timeScale, () =>
                {
                    // The effect is shown at the origin of the effect's own space through the raw
                    // image set up in origin_Start.
                    uiEffect.ShowEffect("zhandoukaishi", Vector3.zero);//--15报              
                });

            });

        });

    }

    /// <summary>
    /// Empties heroCards so a later UpdateData starts with no keys.
    /// </summary>
    public void Reset()
    {
        foreach (var item in heroCards.Container.Values)
        {
        }
        heroCards.clear();
    }
}
