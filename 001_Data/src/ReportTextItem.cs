/*
 * Renders one BriefItemText as a display string. The language template named by cId is filled with
 * its parameters; each parameter may first be resolved from another language id, then is bracketed
 * and colored by parameter type. Hero names are colored by comparing each parameter's isAttack
 * flag with whether the attacking camp, read from the WarReportCtr model, is the player's own. A
 * showLevel of 2 indents the result by six spaces.
 */
using Message;
using System.Collections.Generic;

public class ReportTextItem
{

    public BriefItemText data;//策划文本文字
    public string desc;// 实际回合描述

    string spaceStr = "      ";


    public ReportTextItem()
    {

    }
    public void Init(BriefItemText data)
    {
        UpdateData(data);
    }
    public void UpdateData(BriefItemText data)
    {
        this.data = data;
        desc = GetReportFormatText(data.cId, data.param);
        if (!StringExtension.isNullOrEmpty(desc))
        {
            // The indent is only added to non-empty text, so blank lines stay blank.
            if (data.showLevel == 2)
            {
                desc = spaceStr + desc;
            }
        }
    }
    public static string GetReportFormatText(int languageId, List<BriefTextParam> txtParams)
    {
        // A null list becomes an empty array, which yields the raw template without formatting.
        return txtParams == null ? GetReportFormatText(languageId, new BriefTextParam[0]) : GetReportFormatText(languageId, txtParams.ToArray());
    }


    public static string GetReportFormatText(int languageId, params BriefTextParam[] txtParams)
    {
        string resultDesc = BeanFactory.getLanguageContent(languageId);
        List<string> paramList = null;
        bool isAttackSelf = SingletonEx<WarReportCtr>.Singleton.Model.attackerCamp == CampEnum.mine;
        if (txtParams != null)
        {
            paramList = new List<string>();
            foreach (var t_txtParam in txtParams)
            {
                // True when the parameter belongs to the player's side: either attackerCamp is
                // mine and isAttack is true, or attackerCamp is not mine and isAttack is false.
                bool isSelfCamp = isAttackSelf == t_txtParam.isAttack;
                string param = null;
                if (t_txtParam.isTextId)
                {
                    int pId;
                    // If the parse fails, pId stays 0 and language id 0 is looked up.
                    int.TryParse(t_txtParam.text, out pId);
                    param = BeanFactory.getLanguageContent(pId);
                }
                else
                {
                    param = t_txtParam.text;
                }

                switch (t_txtParam.type)
                {
                    case (int)ReportParamType.normalParam:
                        break;
                    case (int)ReportParamType.heroParam:
                        param = StringExtension.isNullOrEmpty(param) ? param : "【" + param + "】";
                        // The player's side is shown in blue and the opposing side in red; empty
                        // names get no brackets.
                        param = ToolsEx.getColorTextWithColor(param, !isSelfCamp ? ColorEx.redReport : ColorEx.blueNormal);
                        break;
                    case (int)ReportParamType.skillParam:
                        param =  StringExtension.isNullOrEmpty(param) ? param : "【" + param + "】";
                        param = ToolsEx.getColorTextWithColor(param, ColorEx.orangeNormal);
                        break;
                    case (int)ReportParamType.buffParam:
                        break;
                    case (int)ReportParamType.soliderParam:
                        param = ToolsEx.getColorTextWithColor(param, ColorEx.greenNormal);
                        break;
                }
                paramList.Add(param);
            }//end for
        }
        string desc = resultDesc;
        // With no parameters, the template is returned unformatted.
        if (paramList != null && paramList.Count > 0)
        {
            desc = StringExtension.format(resultDesc, languageId, paramList.ToArray());
        }
        return desc;
    }



}
