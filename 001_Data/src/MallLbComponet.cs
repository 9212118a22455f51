/*
 * Shows one time-limited gift pack card. origin_Start takes a GiftInfoModel from its first
 * parameter and wires the card image to the detail view and the buy button to purchase. display
 * then fills the image, discount and price or sold-out text, starts a once-per-second countdown
 * and lays out the contained items. The countdown state in timerId and remainTime is shared
 * between display and timerCallback, while clicks and item layout all read the same info field.
 * Purchases and detail views are handed to MallCtr rather than handled here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data.Beans;
using UnityEngine.UI;
using DG.Tweening;
using Message;
using System.Linq;

public class MallLbComponet : ComponentEx
{
        public Button ui_LBImage;

        public Image ui_LBStatusImage;

        public Text ui_LBDisCountTxt;

        public Image ui_LBRemainTimeImg;

        public Text ui_LBRemainTimeTxt;

        public Button ui_LBBuyBtn;

        public Text ui_LBBuyBtnTxt;

        public Image ui_LBProp1;

        public Image ui_LbPropIcon1;

        public Image ui_LBProp2;

        public Image ui_LbPropIcon2;

        public Image ui_LBProp3;

        public Image ui_LbPropIcon3;

        public Image ui_LBZuanShi;

        public ImgFont ui_LBZuanshiPanel;

        /// <summary>
        /// Gift pack being shown; it stays null until origin_Start receives a GiftInfoModel, and
        /// the click handlers and display return early while it is null.
        /// </summary>
        GiftInfoModel info;

        /// <summary>
        /// Handle of the countdown timer started in display, used to stop it from origin_Start or
        /// from timerCallback.
        /// </summary>
        long timerId;

        /// <summary>
        /// Seconds still to show; timerCallback prints it and then decrements it, so it ends at -1
        /// after the zero frame.
        /// </summary>
        int remainTime;


        public void DoStart(GameObject go, GiftInfoModel data)
        {
                this.AutoSetGoProperty(this, go, data);
        }
        public override void origin_Start(params object[] param)
        {
                base.origin_Start(param);
                ui_LBImage.onClick.AddListener(
                        showLBDetail
                    );
                ui_LBBuyBtn.onClick.AddListener(
                        BuyLbclick
                    );
                // Stops the timer from an earlier run before display starts a new one, so an old
                // countdown does not keep writing to the same text.
                SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);                
                if (param.Length > 0 && param[0] is GiftInfoModel)
                {
                        info = param[0] as GiftInfoModel;

                        display();
                }
                
        }

        //显示档期窗口
        public void display()
        {
                if (info == null) return;
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_LBImage.GetComponent<Image>(), info.info.imgName);
                //折扣
                ui_LBDisCountTxt.text = info.info.disCount;
                if (SingletonEx<MallCtr>.Singleton.isSoldOutLB(info))
                {
                        ui_LBBuyBtnTxt.text = BeanFactory.getLanguageContent(12620003);
                }
                else
                {
                        ui_LBBuyBtnTxt.text = info.bean.t_price;                        
                }
                
                // Puts a zero countdown in place before the timer writes the real value.
                ui_LBRemainTimeTxt.text = ToolsEx.CoverttoCountdownWithDay(0);


                // Converts the pack's end time to a remaining count through getRemainTime; the
                // cast to int truncates it for the countdown.
                remainTime = (int)ToolsEx.getRemainTime(info.info.remainTime);
                timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer_LoopNoStartWait(1, timerCallback,remainTime-1);

                displayProp();
        }

        void timerCallback()
        {
                // Trace with remainTime 2: the ticks show 2, 1 and 0, leaving -1, and the next
                // tick stops the timer; a destroyed text also stops it.
                if (ui_LBRemainTimeTxt != null && remainTime >= 0)                
                {
                        ui_LBRemainTimeTxt.text = ToolsEx.CoverttoCountdownWithDay(remainTime);
                        remainTime--;
                }
                else
                {
                        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);                        
                }

        }


        public void BuyLbclick()
        {
                if (info == null) return;
                Debug.LogError("点击了购买礼包++" + info.info.gId);
                SingletonEx<MallCtr>.Singleton.buyLB(info);
        }

        public void showLBDetail()
        {
                if (info == null) return;
                SingletonEx<MallCtr>.Singleton.showLbDetai(info);
        }



        #region 限时礼包刷新装备图标

        /// <summary>
        /// Splits the pack's items. The entry with id 6 goes to the numeric panel, and a later id 6
        /// entry replaces an earlier one. The first three other entries fill the three icon slots
        /// in list order, and any further entries are dropped. Expects info to be set, which
        /// display checks before calling it.
        /// </summary>
        public void displayProp()
        {
                PropItemInfo zuanshiInfo = null;
                List<PropItemInfo> listTempProp = new List<PropItemInfo>();
                foreach (var prop in info.info.propList)
                {
                        if (prop.id == 6)
                        {
                                zuanshiInfo = prop;
                        }
                        else
                        {
                                if (listTempProp.Count < 3)
                                {
                                        listTempProp.Add(prop);
                                }
                        }
                }
                // A missing id 6 entry, or one with an amount of zero or less, hides the numeric
                // panel entirely.
                if (zuanshiInfo == null || zuanshiInfo.num <= 0)
                {
                        ui_LBZuanShi.gameObject.SetActive(false);
                }
                else
                {
                        int num = zuanshiInfo.num;
                        int strLen = num.ToString().Length;
                        // The offset grows with the digit count and uses integer division: 150 has
                        // 3 digits and gives 29*3/2 = 43, while 1500 has 4 digits and gives 58.
                        int realLen = 29 * strLen / 2;
                        
                        // The panel's x is that offset minus half of ui_LBZuanShi's width.
                        ui_LBZuanshiPanel.transform.setLocalX(realLen- ui_LBZuanShi.rectTransform.sizeDelta.x / 2);                                                
                        
                                

                        ui_LBZuanShi.gameObject.SetActive(true);
                        ui_LBZuanshiPanel.setTxt2(zuanshiInfo.num.ToString(), "chongzhi_", "chongzhi");
                }

                // Each slot is shown only when the filtered list reaches its position; with two
                // items, slot 3 is hidden.
                if (listTempProp.Count >= 1)
                {
                        ui_LBProp1.gameObject.SetActive(true);
                        showPropIcon(listTempProp[0], ui_LbPropIcon1);
                }
                else
                {
                        ui_LBProp1.gameObject.SetActive(false);
                }

                if (listTempProp.Count >= 2)
                {
                        ui_LBProp2.gameObject.SetActive(true);
                        showPropIcon(listTempProp[1], ui_LbPropIcon2);

                }
                else
                {
                        ui_LBProp2.gameObject.SetActive(false);
                }

                if (listTempProp.Count >= 3)
                {
                        ui_LBProp3.gameObject.SetActive(true);
                        showPropIcon(listTempProp[2], ui_LbPropIcon3);

                }
                else
                {
                        ui_LBProp3.gameObject.SetActive(false);
                }

        }

        /// <summary>
        /// Looks up the item definition, then its icon entry, and sets the sprite; if either lookup
        /// returns null, the image keeps whatever sprite it had.
        /// </summary>
        public void showPropIcon(PropItemInfo data, Image img)
        {
                var prop = BeanFactory.getPropBean(data.id);
                if (prop == null) return;
                var t_iconListBean = BeanFactory.getIconNameBeanById(prop.icon);
                if (t_iconListBean == null) return;
                SingletonTemplate<Res>.Singleton.SetImageSprite(img, t_iconListBean.pic);
        }



        #endregion
}
