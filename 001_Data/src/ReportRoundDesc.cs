/*
 * Holds the report lines for one round in a list that is created once and reused: addItems appends
 * to it and reset empties it in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReportRoundDesc
{
    public int roundIndex;// 第几回合 0：战前 -1：战后 
    public List<ReportItemDesc> items;
    public ReportRoundDesc(int roundIndex)
    {
        items = new List<ReportItemDesc>();
        this.roundIndex = roundIndex;
    }

    public void addItems(params ReportItemDesc[] arguments)
    {
        // Null or empty input is ignored, leaving the list unchanged.
        if (arguments != null && arguments.Length > 0)
        {
            items.AddRange(arguments);
        }
    }
    public void addItems(List<ReportItemDesc> arguments)
    {
        if (arguments != null && arguments.Count > 0)
        {
            items.AddRange(arguments);
        }
    }


    public void reset()
    {
        items.Clear();
    }




}
