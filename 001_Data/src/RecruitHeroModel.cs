/*
 * Holds the recruit-type constants and builds FjLevModel display records for level ids 1 to 8 from
 * config tables. Ids 1 to 3 use icon 6, gold and anything-bean 104. Ids 4 to 6 mirror them with
 * icon 7, diamond and anything-bean 105. In both sets the ids map to rankId 3, 2 and 1. Ids 7 and
 * 8 carry only the cost text, with rankId 0 and moneyNum 0.
 */
using Message;

/// <summary>
/// 抽卡功能逻辑数据
/// </summary>
public class RecruitHeroModel
{
    //抽卡类型枚举
    public enum RecruitTypeEnum
    {
        once = 0,//单抽
        mult = 1,//10连
    }

    //根据id获取分解等级数据
    public static FjLevModel getlevDataById(int levId)
    {
        // Created before the switch, so an unknown levId returns a model with levId 0, null
        // strings, the default moneyType and zeros rather than null.
        FjLevModel model = new FjLevModel();
        switch (levId)
        {
            case 1:
                model.levId = levId;
                // levName is text 20254, a newline, then text 20257 formatted with anything-bean
                // 104's value inside a colour tag; cases 2 and 3 change only the first text id.
                model.levName = BeanFactory.getLanguageContent(20254) + "\n<color=#8dd0ff>" + string.Format(BeanFactory.getLanguageContent(20257), BeanFactory.getAnythingBean(104).value.ToString())+"</color>";
                model.imageName = BeanFactory.getIconNameBeanById(6).pic;
                model.moneyType = EnumPayType.gold;
                model.rankId = 3;
                // moneyNum reads the same config value that levName displays, so the shown cost
                // and the stored cost match.
                model.moneyNum = BeanFactory.getAnythingBean(104).value;
                break;
            case 2:
                model.levId = levId;
                model.levName = BeanFactory.getLanguageContent(20255) + "\n<color=#8dd0ff>" + string.Format(BeanFactory.getLanguageContent(20257), BeanFactory.getAnythingBean(104).value.ToString()) + "</color>";
                model.imageName = BeanFactory.getIconNameBeanById(6).pic;
                model.moneyType = EnumPayType.gold;
                model.rankId = 2;
                model.moneyNum = BeanFactory.getAnythingBean(104).value;
                break;
            case 3:
                model.levId = levId;
                model.levName = BeanFactory.getLanguageContent(20256) + "\n<color=#8dd0ff>" + string.Format(BeanFactory.getLanguageContent(20257),BeanFactory.getAnythingBean(104).value.ToString()) + "</color>";
                model.imageName = BeanFactory.getIconNameBeanById(6).pic;
                model.moneyType = EnumPayType.gold;
                model.rankId = 1;
                model.moneyNum = BeanFactory.getAnythingBean(104).value;
                break;
            case 4:
                model.levId = levId;
                // Same layout as case 1, but priced from anything-bean 105 and paid in diamond.
                model.levName = BeanFactory.getLanguageContent(20254) + "\n<color=#8dd0ff>" + string.Format(BeanFactory.getLanguageContent(20257),BeanFactory.getAnythingBean(105).value.ToString()) + "</color>";
                model.imageName = BeanFactory.getIconNameBeanById(7).pic;
                model.moneyType = EnumPayType.diamond;
                model.rankId = 3;
                model.moneyNum = BeanFactory.getAnythingBean(105).value;
                break;
            case 5:
                model.levId = levId;
                model.levName = BeanFactory.getLanguageContent(20255) + "\n<color=#8dd0ff>" + string.Format(BeanFactory.getLanguageContent(20257), BeanFactory.getAnythingBean(105).value.ToString()) + "</color>";
                model.imageName = BeanFactory.getIconNameBeanById(7).pic;
                model.moneyType = EnumPayType.diamond;
                model.rankId = 2;
                model.moneyNum = BeanFactory.getAnythingBean(105).value;
                break;
            case 6:
                model.levId = levId;
                model.levName = BeanFactory.getLanguageContent(20256) + "\n<color=#8dd0ff>" + string.Format(BeanFactory.getLanguageContent(20257), BeanFactory.getAnythingBean(105).value.ToString()) + "</color>";
                model.imageName = BeanFactory.getIconNameBeanById(7).pic;
                model.moneyType = EnumPayType.diamond;
                model.rankId = 1;
                model.moneyNum = BeanFactory.getAnythingBean(105).value;
                break;
            case 7:
                model.levId = levId;
                // No first-line text or colour tag; moneyNum is 0 even though the text still shows
                // anything-bean 104's value.
                model.levName = string.Format(BeanFactory.getLanguageContent(20257), BeanFactory.getAnythingBean(104).value.ToString());
                model.imageName = BeanFactory.getIconNameBeanById(6).pic;
                model.moneyType = EnumPayType.gold;
                model.rankId = 0;
                model.moneyNum = 0;
                break;
            case 8:
                model.levId = levId;
                // Diamond counterpart of case 7, with the text formatted from anything-bean 105.
                model.levName = string.Format(BeanFactory.getLanguageContent(20257), BeanFactory.getAnythingBean(105).value.ToString());
                model.imageName = BeanFactory.getIconNameBeanById(7).pic;
                model.moneyType = EnumPayType.diamond;
                model.rankId = 0;
                model.moneyNum = 0;
                break;
        }
        return model;
    }
}

//分界等级界面数据
public class FjLevModel
{
    public int levId;
    public string levName;
    public string imageName;
    public Message.EnumPayType moneyType;
    /// <summary>
    /// Set by the switch to 3, 2 or 1 for ids 1 to 6, and to 0 for ids 7 and 8.
    /// </summary>
    public int rankId;
    /// <summary>
    /// Cost read from config for ids 1 to 6; it is 0 for ids 7, 8 and any unknown id.
    /// </summary>
    public int moneyNum;
}
