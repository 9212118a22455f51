/*
 * A tab button for choosing among gift packs. origin_Start activates it only when given an int
 * index, hides its checkmark and forwards clicks with that index to MallCtr.LbTogClick.
 * setCheckmark shows the checkmark only when the passed index equals the tab's own.
 */
using UnityEngine;
using Data.Beans;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 限时礼包badge
/// </summary>
public class MallLbTogComponet : ComponentEx
{

        public Image ui_Background;

        public Image ui_Checkmark;

        public Button ui_LBTogBtn;

        int index;

        public void DoStart(GameObject go, int index)
        {
                this.AutoSetGoProperty(this, go, index);
        }

        public override void origin_Start(params object[] param)
        {
                base.origin_Start(param);

                if (param.Length > 0 && param[0] is int)
                {
                        gameObject.SetActive(true);
                        index = (int)param[0];
                        ui_Checkmark.gameObject.SetActive(false);

                        ui_LBTogBtn.onClick.AddListener(
                                togClick
                            );

                }


        }

        public void setCheckmark(int curIndex)
        {
                // If the tabs have distinct indices, calling this on every tab with the selected
                // index leaves one checkmark visible.
                ui_Checkmark.gameObject.SetActive(curIndex == index);
        }

        public void togClick()
        {
                SingletonEx<MallCtr>.Singleton.LbTogClick(index);
        }
}
