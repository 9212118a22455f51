/*
 * Runs the soldier tech-tree screen. It loads a soldier type's data into a lazily created
 * SoldierTechModel, pushes SoldierTechView, and sends tech, check and reset requests. Server
 * reset-count notices replace the model's ResetData and fire onUpdateResetTech, which the view
 * listens for. onUpdateSoldier events reload the model and redraw the view, but only while it
 * shows that soldier type. SoldierTechData pairs a tech config bean with its current level, and
 * ResetData holds the reset count and time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Message;
using Data.Beans;
using UnityEngine;
using UnityEngine.Events;

public class SoldierTechCtr : Controller<SoldierTechCtr>
{
    public SoldierTechView view;
    public override void initService()
    {
        base.initService();
        addMsgReceiver<SoldierTechCountNotice>(soldierTechCountNotice);
        GlobalED.addListener(EventId.onUpdateSoldier, refresh);
    }

    private SoldierTechModel _model;
    /// <summary>
    /// Created on first access, so a read never returns null unless null was set through the
    /// setter.
    /// </summary>
    public SoldierTechModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new SoldierTechModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    public void openSoldierTechView(int soldierType)
    {
        SoldierData tmpSoldierData = SingletonEx<DataMgr>.Singleton.getSoldierdata(soldierType);
        if (tmpSoldierData == null)
        {
            return;
        }
        // The model data is set before the view is pushed, because the view's first display reads
        // the model's tech beans.
        Model.setSoldierData(tmpSoldierData);
        SingletonTemplate<UIMgr>.Singleton.PushView<SoldierTechView>(true);
        SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        reqCheckSoldier();
    }

    public void reqSoldierTech(int techId)
    {
        ReqSoldierTech tmp = new ReqSoldierTech();
        tmp.techId = techId;
        sendMessage(tmp);
    }

    public void reqCheckSoldier()
    {
        ReqCheckSoldier tmp = new ReqCheckSoldier();
        sendMessage(tmp);
    }

    public void reqResetSoldierTechCount(SoldierType type)
    {
        ReqResetSoldierTechCount tmp = new ReqResetSoldierTechCount();
        tmp.type = type;
        sendMessage(tmp);
    }

    public void soldierTechCountNotice(RMessage msg)
    {
        SoldierTechCountNotice notice = msg.deserialize<SoldierTechCountNotice>();
        // Each notice replaces the ResetData object instead of updating the old one.
        Model.resetData = new ResetData();
        Model.resetData.resetRemainCount = notice.count;
        Model.resetData.resetRemainTime = notice.time;
        GlobalED.dispatchEvent(EventId.onUpdateResetTech, null);
    }
    public void showUpdatePanel(SoldierTechData data)
    {
        if (view != null && view.RootObject != null)
        {
            view.showUpdatepanel(data);
        }
    }

    /// <summary>
    /// Sums buff values per property id over all techs with a level above zero and returns one
    /// formatted line per property. description and buff_number are '+'-separated lists paired by
    /// index. For example, techs with "3+5"/"10+2" and "3"/"4" give property 3 = 14 and property 5
    /// = 2. The result is an empty string when no tech has a level.
    /// </summary>
    public string setTechPropTxt(List<SoldierTechData> list)
    {
        Dictionary<int, float> temp = new Dictionary<int, float>();

        foreach ( SoldierTechData tmpData in list)
        {
            if (tmpData.curLev == 0)
                continue;
            int[] temproperty = tmpData.bean.description.splitToIntArray('+');
            string[] vaule = tmpData.bean.buff_number.split('+');
            for (int i = 0; i < temproperty.Length; i++)
            {
                if (temp.ContainsKey(temproperty[i]))
                {
                    temp[temproperty[i]] = temp[temproperty[i]] + float.Parse(vaule[i]);
                }
                else
                {
                    temp.Add(temproperty[i], float.Parse(vaule[i]));
                }
            }
        }
        StringBuilder sb = new StringBuilder();
        foreach (var item in temp)
        {
            if (sb.Length > 0)
            {
                sb.Append("\n");
            }
            // Each property id is also a language key, and its text is a format string that takes
            // the summed value.
            sb.Append(string.Format(BeanFactory.getLanguageContent(item.Key), item.Value));
        }

        return sb.ToString();
    }

    public void refresh(BaseEvent evt = null)
    {
        int soldierType = 0;
        // Does nothing unless the view is live and the event data parses as an integer soldier
        // type.
        if (view != null && view.RootObject != null && evt != null && evt.Data != null && int.TryParse(evt.Data.ToString(), out soldierType))
        {
            // Only the soldier type the model currently holds is refreshed; updates for other
            // types are ignored.
            if(soldierType != Model.soldierData.soldierType)
            {
                return;
            }
            SoldierData tmp = SingletonEx<DataMgr>.Singleton.getSoldierdata(soldierType);
            if (tmp == null)
            {
                return;
            }
            Model.setSoldierData(tmp);
            // Passing the event on makes the view refresh the update panel as well as the tree.
            view.display(evt);
        }
    }
}


public class SoldierTechData
{
    public int curLev;
    public t_soldier_techBean bean;

    public SoldierTechData(int lv, t_soldier_techBean bean)
    {
        curLev = lv;
        this.bean = bean;
    }

    public Vector2 getPos()
    {
        // position holds "x;y" integers, the same form displayTree uses to place the cell.
        int[] pos = bean.position.splitToIntArray(';');
        return new Vector2(pos[0], pos[1]);
    }
}

public class ResetData
{
    public int resetRemainCount;
    public long resetRemainTime;
}
