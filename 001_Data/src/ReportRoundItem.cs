/*
 * Turns a BriefRoundData message into a round title plus one ReportTextItem per text, with the
 * texts joined by newlines into content. Built without data, the item gets title template 14200010
 * and empty content.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;

public class ReportRoundItem
{
    public BriefRoundData roundData;
    public int roundIndex;// 第几回合 0：战前 -1：战后 
    public List<ReportTextItem> items;
    public string title;
    public string content;

    public ReportRoundItem(BriefRoundData roundData = null)
    {
        items = new List<ReportTextItem>();
        if (roundData == null)
        {
            this.title = BeanFactory.getLanguageContent(14200010);
            this.content = string.Empty;
        }
        else
        {
            UpdataData(roundData);
        }


    }
    public void UpdataData(BriefRoundData roundData)
    {
        this.roundData = roundData;
        items.Clear();
        title = string.Empty;
        content = string.Empty;
        // Indexes 0 to 8 map to templates 14200001 to 14200009. Other indexes above -2 use
        // 14200010 minus the index, so -1 gives 14200011. An index of -2 or below leaves the title
        // empty.
        if (roundData.index >= 0 && roundData.index <= 8)
        {
            title = BeanFactory.getLanguageContent(14200001 + roundData.index);
        }
        else if (roundData.index > -2)
        {
            title = BeanFactory.getLanguageContent(14200010 - roundData.index);
        }
        int txtCount = roundData.texts.Count;
        for (int txtIndex = 0; txtIndex < txtCount; txtIndex++)
        {

            ReportTextItem rti = new ReportTextItem();
            rti.Init(roundData.texts[txtIndex]);
            items.Add(rti);
            content += rti.desc;
            // A newline goes only between entries, none after the last.
            if (txtIndex < txtCount - 1)
            {
                content += "\n";
            }
        }
    }

    public void reset()
    {
        items.Clear();
    }
}
