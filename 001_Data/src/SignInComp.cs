/*
 * Lists the sign-in rewards for the current round of activity 5. It keeps only the t_sign_reward
 * rows whose round matches the activity's curTrun. It then rebuilds ActivityCtr's qiandaoAwardDic
 * from the activity's award info, so reward cells can look up their claimed state. Finally it
 * hands one SampleCell per row to the scroll's SampleVerticalContainer.
 */
using System.Collections.Generic;
using Data.Beans;
using Data.Containers;
using Message;
using UnityEngine;
using UnityEngine.UI;
using Data;

public class SignInComp : ComponentEx
{
    public Transform ui_SignInCell;
    public UnityEngine.UI.ScrollRect ui_SignInScroll;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty<SignInComp>(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        displaySignInActivity();
    }

    public void displaySignInActivity()
    {
        Activity activityBean = SingletonEx<DataMgr>.Singleton.activityDic[5];
        int curRound = activityBean.curTrun;
        List<SampleCell> cellDatas = new List<SampleCell>();
        List<t_sign_rewardBean> datas = GameDataManager.Instance.t_sign_rewardContainer.getList();
        List<t_sign_rewardBean> cellBeans = new List<t_sign_rewardBean>();
        cellBeans.Clear();
        // With rows for rounds 1 and 2 and a curTrun of 2, only the round-2 rows become cells,
        // kept in table order.
        for (int i = 0; i < datas.Count; i++)
        {
            t_sign_rewardBean data = datas[i];
            if (data.round == curRound)
            {
                cellBeans.Add(data);
            }
        }
        // A new dictionary on each call drops claim states from an earlier display. Entries are
        // keyed by awardId, so when an id repeats, the last entry wins.
        SingletonEx<ActivityCtr>.Singleton.Model.qiandaoAwardDic = new System.Collections.Generic.Dictionary<int, AwardInfo>();
        SingletonEx<ActivityCtr>.Singleton.Model.qiandaoAwardDic.Clear();
        for (int i = 0; i < activityBean.awardInfo.Count; i++)
        {
            AwardInfo info = activityBean.awardInfo[i];
            SingletonEx<ActivityCtr>.Singleton.Model.qiandaoAwardDic[info.awardId] = info;
        }
        for (int i = 0; i < cellBeans.Count; i++)
        {
            SampleCell cell = new SampleCell();
            cell.init(ui_SignInCell.gameObject, cellBeans[i], typeof(SignInCellComp));
            cell.setIgnoreSameData(false);
            cellDatas.Add(cell);
        }
        SampleVerticalContainer svc = ui_SignInScroll.gameObject.GetComponent<SampleVerticalContainer>();
        svc.setDatas(cellDatas);
        svc.display();
    }

    public void scrollToCurIndx()
    {
        SampleVerticalContainer svc = ui_SignInScroll.gameObject.GetComponent<SampleVerticalContainer>();
        // Scrolls to the index stored under key 5 in ActivityTipDic, so that key must be present.
        svc.goToIndex(SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[5]);
    }
}
