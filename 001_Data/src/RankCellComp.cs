/*
 * Fills one ranking row: the rank index and user name, with the name colored #8DD0FF, and the rank
 * type followed by the value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class RankCellComp : ComponentEx
{
    public Text ui_RankPlayerText;
    public Text ui_DistributeValueText;

    public void DoStart(GameObject go, int idx,string userName,int num,string rankType)
    {
        this.AutoSetGoProperty(this, go); 
        // For example, idx 3 with user "name" gives "3 <color=#8DD0FF>name</color>".
        ui_RankPlayerText.text=idx +" <color=#8DD0FF>"+userName +"</color>";
        ui_DistributeValueText.text = rankType + " "+num;
    }
}
