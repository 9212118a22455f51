/*
 * Fills the redemption confirmation panel. DoStart binds the fields and sets the prompt text.
 * displayView then rebuilds one cloned cost cell per ShuhuiResComp, and each cell shows that
 * resource's chosen amount against its stock.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConfirmShuhuiComp : ComponentEx {

    public Text ui_ConfirmText;

    public Transform ui_CostResCell;

    public Transform ui_CostResPanel;


    public void DoStart(GameObject go) {
        AutoSetGoProperty(this, go);

        ui_ConfirmText.text = BeanFactory.getLanguageContent(10336);
    }


    public void displayView(List<ShuhuiResComp> shuishouResCompList) {
        //先删除原来的
        for (int i = 0; i < ui_CostResPanel.childCount; i++) {
            GameObject.DestroyImmediate(ui_CostResPanel.GetChild(i).gameObject);
            i--;
        }

        for (int i = 0; i < shuishouResCompList.Count; i++) {
            GameObject cell = GameObject.Instantiate(ui_CostResCell.gameObject);
            cell.transform.SetParent(ui_CostResPanel);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;

            CostResCellComp comp = new CostResCellComp();
            comp.DoStart(cell, shuishouResCompList[i]);
            cell.SetActive(true);
        }
    }
}
