/*
 * Fills one reward icon from an "id+count" string and sets what tapping the icon does. Types 6 and
 * 7 get a Button that calls onclickAward. Every other type gets a ClickTipComp tip and loses any
 * Button left on a reused object.
 */
using System;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;

public class QiandaoAwardItemComp : ComponentEx
{
    public Image ui_AwardIcon;
    public Text ui_AwardNum;
    
    private string awardId;
    private t_propBean propBean;

    public void DoStart(GameObject go, string awardId)
    {
        this.awardId = awardId;
        AutoSetGoProperty<QiandaoAwardItemComp>(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // props[0] is the prop id and props[1] the count, so the string needs both parts; for
        // "3+1500" the count text comes from ToolsEx.intTransformStringKTM(1500).
        string[] props = awardId.split('+');
        propBean = BeanFactory.getPropBean(Convert.ToInt32(props[0]));
        ui_AwardNum.text = ToolsEx.intTransformStringKTM(int.Parse(props[1]));
        // When no prop bean is found, the count is still set, but the icon's sprite and click
        // handling are left unchanged.
        if (propBean != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_AwardIcon, BeanFactory.getIconNameBeanById(Convert.ToInt32(propBean.icon)).pic);
            if (propBean.type == 6 || propBean.type == 7)
            {
                ui_AwardIcon.gameObject.removeComponent<ClickTipComp>();
                ui_AwardIcon.gameObject.getOrAddComponent<Button>().onClick.RemoveAllListeners();
                ui_AwardIcon.gameObject.getOrAddComponent<Button>().onClick.AddListener(onclickAward);
            }
            else
            {
                if (ui_AwardIcon.gameObject.GetComponent<Button>() != null)
                {
                    ui_AwardIcon.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    ui_AwardIcon.gameObject.removeComponent<Button>();

                }
                ui_AwardIcon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean.purpose);
            }
        }
    }

    public void onclickAward()
    {
        // Runs only for types 6 and 7. Type 6 opens HeroInfoCtr with a c_HeroData built from the
        // prop id; otherwise the skill detail is shown through CommonCtr.
        if (propBean.type == 6)
        {
            c_HeroData heroData = new c_HeroData();
            heroData.initCId(propBean.t_id);
            SingletonEx<HeroInfoCtr>.Singleton.show(heroData, true, 0);
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.showSkillDetailWithConfig(propBean.t_id);
        }
    }
}
