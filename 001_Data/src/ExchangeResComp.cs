/*
 * Drives one row of a resource list. DoStart binds the row's widgets and picks its icon and name
 * from its index. refreshComp resets the amount and grays the row whose index equals the chosen
 * source resource. getExResValue writes an amount into both the label and curExResNum. DoStart has
 * to run before the other two methods, because they use the widgets it binds.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExchangeResComp : ComponentEx
{
    /// <summary>
    /// Row position, fixed by DoStart and compared with curSelResIdx in refreshComp to decide
    /// graying.
    /// </summary>
    public int curIndex;
    private int curSelResIdx;
    public int curExResNum;

    public Image ui_ResIconImage;
    public Text ui_ResName;
    public Text ui_ResExchangeNum;

    public void DoStart(GameObject go, int idx, int curSelRes)
    {
        this.AutoSetGoProperty(this, go);
        curIndex = idx;
        curSelResIdx = curSelRes;

        // Indexes 0, 1 and 2 map to icon ids 1, 2 and 3. Every other index, negative ones
        // included, falls through to icon id 4 and the fourth name key.
        if (curIndex == 0)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIconImage, BeanFactory.getIconNameBeanById(1).pic);
            ui_ResName.text = BeanFactory.getLanguageContent(10046);
        }else if (curIndex == 1)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIconImage, BeanFactory.getIconNameBeanById(2).pic);
            ui_ResName.text = BeanFactory.getLanguageContent(10047);
        }
        else if (curIndex == 2)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIconImage, BeanFactory.getIconNameBeanById(3).pic);
            ui_ResName.text = BeanFactory.getLanguageContent(10048);
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIconImage, BeanFactory.getIconNameBeanById(4).pic);
            ui_ResName.text = BeanFactory.getLanguageContent(10049);
        }

        ui_ResExchangeNum.text = (0).ToString() + System.String.Empty;
        curExResNum = 0;
    }

    public void refreshComp(int curSelRes)
    {
        curSelResIdx = curSelRes;
        ui_ResExchangeNum.text = (0).ToString() + System.String.Empty;
        curExResNum = 0;

        // The same flag is passed to ImageGreyToggle for the icon. The row equal to the selection
        // shows gray text, and every other row shows a yellow name and a white amount.
        bool isGray = true;
        if (curIndex == curSelResIdx)
        {
            isGray = true;
            ui_ResName.color = Color.gray;
            ui_ResExchangeNum.color = Color.gray;
        }
        else
        {
            isGray = false;
            ui_ResName.color = Color.yellow;
            ui_ResExchangeNum.color = Color.white;
        }
        ToolsExEVDATO.ImageGreyToggle(ui_ResIconImage, isGray);
    }

    public void getExResValue(int resNum)
    {
        ui_ResExchangeNum.text = resNum.ToString() + System.String.Empty;
        curExResNum = resNum;
    }
}
