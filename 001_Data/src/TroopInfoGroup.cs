/*
 * Shows a sliding panel of marching-troop rows, either for the troops at one map coordinate or for
 * an explicit list of troops. DoStart must run before anything else, because it creates the row
 * list and the object pool and reads the panel sizes. showTroopInfo returns any old rows to the
 * pool, builds one row per troop, resizes the views and then starts a coroutine that slides the
 * panel in. hideTroopInfo cancels that slide and pools every row. addTroopInfo and updateTroopInfo
 * change rows only while the panel is shown, and they match rows by troop id or by march event id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TroopInfoGroup : ComponentEx
{
    /// <summary>
    /// Set to -Vector2.one when an explicit list is shown, so updateTroopInfo adds newly seen
    /// troops only to a panel opened by coordinate.
    /// </summary>
    public Vector2 coord;
    bool isShow;

    /// <summary>
    /// Panel width, read once in DoStart. It is both the off-screen X position and the panel's
    /// fixed width.
    /// </summary>
    float viewWidth;

    /// <summary>
    /// Inactive row objects kept for reuse, at most five.
    /// </summary>
    Stack<GameObject> troopPool;

    List<TroopInfoItem> troops;

    public GameObject mGo;

    public Transform ui_troopInfoItem;

    public Transform ui_TroopScrollview;
    public Transform ui_TroopScrollPanel;

    public CityTroopItem cityTroopItem;

    /// <summary>
    /// Scroll view size captured at start. Its full height is used only when more than one row is
    /// shown.
    /// </summary>
    private Vector2 srollSize;
    /// <summary>
    /// Id of the slide-in coroutine, stopped by hideTroopInfo.
    /// </summary>
    public long mCoroutineId;

    public bool IsShow
    {
        get { return isShow; }
    }

    public TroopInfoGroup()
    {
    }

    public void DoStart( GameObject go )
    {
        AutoSetGoProperty(this, go);

        troops = new List<TroopInfoItem>();
        troopPool = new Stack<GameObject>();
  
        mGo = go;
        mGo.SetActive(false);

        ui_troopInfoItem.gameObject.SetActive(false);
        // Must be read before hideTroopInfo below, which moves the panel to x = viewWidth.
        viewWidth = ui_TroopScrollPanel.GetComponent<RectTransform>().sizeDelta.x;

        ui_TroopScrollview.gameObject.SetActive(true);
        ui_TroopScrollview.gameObject.getOrAddComponent<TroopTouchHandle>();

        srollSize = ui_TroopScrollview.GetComponent<RectTransform>().sizeDelta;

        hideTroopInfo();
    }

    public void showMarchTroopInfoByCoord(int starId, Vector2 coord)
    {
        this.coord = coord;
        List<TroopItem> items = SingletonEx<DataMgr>.Singleton.getMarchTroopItemsByCoord(starId, coord);
        showTroopInfo(items.ToArray());
    }

    public void showMarchTroopInfo( params TroopItem[] troops)
    {
        coord = -Vector2.one;
        showTroopInfo(troops);
    }

    void showTroopInfo(params TroopItem[] infos)
    {
        if (infos == null || infos.Length <= 0)
        {
            return;
        }
        // Clears the current rows first, so each info gets a row that createTroopInfoItem takes
        // from the pool or instantiates.
        hideTroopInfo();

        isShow = true;
        mGo.SetActive(true);
        for (int i = 0; i < infos.Length; i++)
        {
            if( i< troops.Count )
            {
                TroopInfoItem online = troops[i];
                online.updateTroopInfo(infos[i]);
            }
            else
            {
                createTroopInfoItem(infos[i]);
            }
            // Resizes after each row. With four infos the panel ends four item-heights tall.
            reDisplayTroopInfoView();
        }

        mCoroutineId = CoroutineManager.Singleton.startCoroutine(showTroopAnimation());
    }

    IEnumerator showTroopAnimation()
    {
        // Waits three frames, then slides the panel linearly from x = viewWidth to 0 over half a
        // second.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ui_TroopScrollPanel.DOLocalMoveX(0, 0.5f, false).SetEase(Ease.Linear);
    }

    public void hideTroopInfo()
    {
        CoroutineManager.Singleton.stopCoroutine(mCoroutineId);
        // Snaps the panel off-screen and kills its tween, so a slide already running cannot pull
        // it back into view.
        ui_TroopScrollPanel.transform.setLocalX(viewWidth);
        ui_TroopScrollPanel.DOKill();
        isShow = false;
        mGo.SetActive(false);

        for (int i = 0; i < troops.Count; i++)
        {
            pushTroopObj(troops[i].mGo);
        }
        troops.Clear();
    }

    public void hideTroopInfo(int troopId)
    {
        TroopInfoItem item = getTroopInfoItem(troopId);
        if (item != null)
        {
            // Removing the last remaining row hides the whole panel rather than leaving it empty.
            if (troops.Count <= 1)
            {
                hideTroopInfo();
            }
            else
            {
                removeTroopInfo(item);
            }
        }
    }

    public void removeTroopInfo(params TroopInfoItem[] cells)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            var item = cells[i];
            if (troops.Contains(item))
            {
                troops.Remove(item);
                pushTroopObj(item.gameObject);
            }
            else
            {
                // An item that is not in the list is only logged and is not pooled.
                Debug.LogError("error:remove the not exist TroopInfoItem  by id:" + item.troopItem.troopId);
            }
        }
        reDisplayTroopInfoView();
    }

    public  void  reDisplayTroopInfoView()
    {
        // Example: with an item height of 80 and three rows, the panel becomes 240 tall and the
        // scroll view keeps srollSize.y. With one row or none, the scroll view shrinks to 80.
        float itemHeight = (ui_troopInfoItem.GetComponent<RectTransform>().sizeDelta).y;
        ui_TroopScrollPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(viewWidth, itemHeight * troops.Count);
        float height = (troops.Count <= 1) ? itemHeight : srollSize.y;
        ui_TroopScrollview.GetComponent<RectTransform>().sizeDelta = new Vector2(srollSize.x, height);
    }

    public void addTroopInfo(TroopItem info)
    {
        if (isShow)
        {
            TroopInfoItem item = getTroopInfoItem(info.troopId);
            if (item == null)
            {
                item = createTroopInfoItem(info);
                if (troops.Count > 0)
                {
                    // Moves the new row to the sibling index held by the previous last row.
                    item.gameObject.transform.SetSiblingIndex(troops[troops.Count - 1].gameObject.transform.GetSiblingIndex());
                }
            }
            reDisplayTroopInfoView();
        }
    }

    public void updateTroopInfo(TroopItem info)
    {
        if (isShow)
        {
            Message.Point point = null;
            var battleInfo = info.Evt.evtSD;
            TroopInfoItem item = getTroopInfoItemByEvtId(battleInfo.uId);
            if (item != null)
            {
                // These checks read the event already stored on the row, not the incoming info. A
                // finished event, or one with noField, removes the row.
                if (item.troopItem.Evt.evtSD.type == Message.MarchEvtType.eveOver)
                {
                    removeTroopInfo(item);
                }
                else if (item.troopItem.Evt.evtSD.filedType == Message.EnumFieldType.noField)
                {
                    removeTroopInfo(item);
                }
                else
                {
                    item.updateTroopInfo(info);
                }
            }
            else
            {
                // An unknown event of one of these five types is added only when the panel was
                // opened by coordinate and the event's end point equals that coordinate.
                if (battleInfo.type == Message.MarchEvtType.evtFightDraw ||
                        battleInfo.type == Message.MarchEvtType.evtQuartere ||
                        battleInfo.type == Message.MarchEvtType.evtTunTian ||
                        battleInfo.type == Message.MarchEvtType.evtTraining || 
                        battleInfo.type == Message.MarchEvtType.evtDispatch)
                {
                    point = battleInfo.endPoint;
                    if (!(ToolsEx.isEqualCoord(coord, -Vector2.one)) && ToolsEx.isEqualCoord(coord, point))
                    {
                        addTroopInfo(info);
                    }
                }
            }
        }
    }

    public TroopInfoItem createTroopInfoItem(TroopItem troopInfo)
    {
        TroopInfoItem item = new TroopInfoItem();
        GameObject go = popTroopObj();
        go.transform.SetParent(ui_TroopScrollPanel);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);

        item.DoStart(go, troopInfo);

        troops.Add(item);
        return item;
    }

    public void pushTroopObj(GameObject item)
    {
        // Once five objects are pooled, any further returned row is destroyed at once.
        if (troopPool.Count >= 5)
        {
            UnityEngine.GameObject.DestroyImmediate(item);
        }
        else
        {
            item.SetActive(false);
            // The Contains check stops the same object from being pushed twice and later popped
            // for two rows.
            if (!troopPool.Contains(item))
                troopPool.Push(item);
        }
    }

    public GameObject popTroopObj()
    {
        GameObject go = null;
        if (troopPool.Count <= 0)
        {
            // Clones the template row, which DoStart left inactive. createTroopInfoItem activates
            // the clone.
            go = GameObject.Instantiate(ui_troopInfoItem.gameObject);
        }
        else
        {
            go = troopPool.Pop();
        }
        return go;
    }
	
	/// <summary>
	/// Linear search that returns the first row with a matching troop id, or null if there is none.
	/// </summary>
	public TroopInfoItem getTroopInfoItem(int troopId)
    {
        for (int i = 0; i < troops.Count; i++)
        {
            if (troops[i].troopItem.troopId == troopId)
            {
                return troops[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search by march event uId. It returns the first match or null.
    /// </summary>
    public TroopInfoItem getTroopInfoItemByEvtId(long evtId)
    {
        for (int i = 0; i < troops.Count; i++)
        {
            if (troops[i].troopItem.Evt.evtSD.uId == evtId)
            {
                return troops[i];
            }
        }
        return null;
    }
}
