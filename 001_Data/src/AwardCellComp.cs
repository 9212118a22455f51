/*
 * Fills one reward cell from a string of the form "id+count": the id picks a prop config, whose
 * icon, name and count are shown. Props of type 6 or 7 show their name in the count text and turn
 * the icon into a button that opens a hero or skill detail through onclickAward. Other props show
 * a formatted count and get a ClickTipComp tip. DoStart must run before onclickAward, because it
 * sets propBean.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;

public class AwardCellComp :  ComponentEx{
    //物品的样子
    public Image ui_AwardIcon;
    //物品的名字
    public Text ui_AwardName;
    //物品的数量
    public Text ui_AwardNum;
    //配置了物品
    private t_propBean propBean;

    public void DoStart(GameObject go, string awardInfo)
    {
        AutoSetGoProperty(this, go);
        // With null or empty input the cell keeps whatever it showed before, and propBean is left
        // unchanged.
        if (awardInfo.isNullOrEmpty())
        {
            return;
        }
        // awardArr[0] is the prop id and awardArr[1] the count; "1001+5" gives id 1001 and count
        // 5.
        string[] awardArr = awardInfo.split('+');
        propBean = BeanFactory.getPropBean(Convert.ToInt32(awardArr[0]));
        if (propBean != null)
        {
            t_iconListBean icoBean = BeanFactory.getIconNameBeanById(propBean.icon);
            if (icoBean != null)
            {
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_AwardIcon, icoBean.pic);
            }
            ui_AwardName.text = propBean.name;
            ui_AwardNum.alignment = TextAnchor.MiddleLeft;
            // The two branches each remove the other's component (Button or ClickTipComp), so a
            // reused cell never keeps both.
            if (propBean.type == 6 || propBean.type == 7)
            {
                ui_AwardNum.text = propBean.name;
                ui_AwardIcon.gameObject.removeComponent<ClickTipComp>();//移除组件
                // Clearing listeners before adding keeps a reused cell from calling onclickAward
                // more than once per click.
                ui_AwardIcon.gameObject.getOrAddComponent<Button>().onClick.RemoveAllListeners();
                ui_AwardIcon.gameObject.getOrAddComponent<Button>().onClick.AddListener(onclickAward);
            }
            else
            {
                // This needs a second field; "1001" with no "+count" would fail on awardArr[1].
                ui_AwardNum.text = ToolsEx.intTransformStringKTM(int.Parse(awardArr[1]));//数量文本的转换 文本不能为空
                if (ui_AwardIcon.gameObject.GetComponent<Button>() != null)
                {
                    ui_AwardIcon.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    ui_AwardIcon.gameObject.removeComponent<Button>();//移除组件
                }

                ui_AwardIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean.purpose);
            }
         

        }
    }
    public void onclickAward()
    {
        // Type 6 builds hero data from the prop's t_id; any other type, which is type 7 when wired
        // by DoStart, opens the skill detail.
        if (propBean.type == 6)
        {
            c_HeroData heroData = new c_HeroData();
            heroData.initCId(propBean.t_id);
            SingletonEx<HeroInfoCtr>.Singleton.show(heroData, true, 0);//展示武将信息

        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.showSkillDetailWithConfig(propBean.t_id);
        }


    }
}
