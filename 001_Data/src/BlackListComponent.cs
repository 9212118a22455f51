/*
 * Renders the blacklist panel from the user list DataMgr holds. origin_Start shows the panel and
 * registers it as BlackListCtr's view, so later blacklist change events redraw it. It then sets
 * the fixed texts, hides the row template and draws the list once. Each redraw destroys the old
 * rows, then either shows the empty tip or clones one row per user.
 */
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 黑名单
/// </summary>
public class BlackListComponent : ComponentEx
{
    public Transform ui_TipImage;
    public Text ui_TipTxt;
    public Text ui_NoBlackTip;
    public Transform ui_ListPanel;
    public Transform ui_BlackCell;
    public Transform ui_ListContent;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        this.gameObject.SetActive(true);
        SingletonEx<BlackListCtr>.Singleton.view = this;

        ui_NoBlackTip.text = BeanFactory.getLanguageContent(20213);
        ui_TipTxt.text = BeanFactory.getLanguageContent(19806001);
        ui_BlackCell.gameObject.SetActive(false);
        showBlackList();
    }

    /// <summary>
    /// 显示黑名单列表
    /// </summary>
    public void showBlackList()
    {
        // DestroyImmediate removes the child at once, so i-- brings the index back to 0 and each
        // pass deletes the new first child until childCount reaches 0.
        for (int i = 0; i < this.ui_ListContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_ListContent.GetChild(i).gameObject);
            i--;
        }

        List<UserSimpleData> list = SingletonEx<DataMgr>.Singleton.getAllBlackList();
        // An empty list hides the list panel and tip image and shows only the no-entry text.
        if (list.Count == 0)
        {
            this.ui_ListPanel.gameObject.SetActive(false);
            this.ui_NoBlackTip.gameObject.SetActive(true);
            this.ui_TipImage.gameObject.SetActive(false);
        }
        else
        {
            this.ui_ListPanel.gameObject.SetActive(true);
            this.ui_NoBlackTip.gameObject.SetActive(false);
            this.ui_TipImage.gameObject.SetActive(true);
            foreach (var item in list)
            {
                // Clones come from the hidden template and are switched on, then reset to unit
                // scale and zero local position after reparenting.
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(ui_BlackCell.gameObject);
                go.SetActive(true);
                go.transform.SetParent(this.ui_ListContent);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                BlackCellComponent cell = new BlackCellComponent();
                cell.DoStart(go, item);
            }
        }
    }
}
