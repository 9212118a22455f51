/*
 * Fills a cloned tip item with a prop's name, amount and icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;
public class NumTipsComp : ComponentEx {
    public Text ui_ItemName;
    public Text ui_ItemNum;
    public Image ui_ItmeIcon;

    public void DoStart(GameObject go,TipCellModel data,UnityEngine.Events.UnityAction completeCB = null){
        this.AutoSetGoProperty(this,go);
        ui_ItemName.text = data.propBean.name;
        // A positive amount is shortened by intTransformStringKTM and shown blue; zero or a
        // negative amount is printed as-is and shown red.
        if (data.num > 0)
        {
            ui_ItemNum.text = ToolsEx.intTransformStringKTM(data.num);
            ui_ItemNum.color = ColorEx.blueNormal;
        }
        else
        {
            ui_ItemNum.text=data.num.ToString();
            ui_ItemNum.color = ColorEx.redNormal;
        }
        t_iconListBean iconBean = BeanFactory.getIconNameBeanById(data.propBean.icon);
        // When the icon id has no entry, the icon keeps its existing sprite.
        if (iconBean != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite (ui_ItmeIcon, iconBean.pic);
        }
    }
}
