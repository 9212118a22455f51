/*
 * Shows one purchasable product card from a ProductInfoModel. origin_Start stores the model, makes
 * the whole card clickable and calls display. display fills the icon, amount and price, picks
 * sprite variants by product type, greys out parts when status is not 0 and writes a tip line.
 * Type 1 products get a tip built from a remaining duration, while other types choose between
 * first-purchase and repeat-purchase descriptions by payCount. Clicks pass the model to
 * MallCtr.buySP.
 */
using System;
using UnityEngine;
using Data.Beans;
using UnityEngine.UI;
using DG.Tweening;
using Message;

public class MallSPComponet : ComponentEx
{
        public Image ui_SPHuawenImg;

        public Image ui_SPImage;

        public Image ui_SPStatusImg;

        public Image ui_SPFengeImg;

        public Image ui_SPMoneyIcon;

        public Transform ui_SPBuyBtn;

        public Text ui_SPBuyBtnTxt;

        public Text ui_SPBuyNumTxt;

        public Text ui_SPTipTxt;

        ProductInfoModel info;

        public void DoStart(GameObject go, ProductInfoModel data)
        {
                this.AutoSetGoProperty(this, go, data);
        }

        public override void origin_Start(params object[] param)
        {
                base.origin_Start(param);
                if (param.Length > 0 && param[0] is ProductInfoModel)
                {
                        // Adds a Button to the card's root if it has none, so the whole card acts
                        // as the click target.
                        gameObject.getOrAddComponent<Button>().onClick.AddListener(
                                click
                            );
                        info = param[0] as ProductInfoModel;

                        display();
                }



        }
        public void display()
        {
                if (info == null) return;

                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SPImage, info.bean.icon);

                ui_SPBuyNumTxt.text = info.bean.diamond.ToString();
                ui_SPBuyBtnTxt.text = info.bean.price;//pay

                

                Image img = gameObject.getComponent<Image>();
                if (img != null)
                {
                        // Type 1 uses the sprites ending in 2 for the background, divider and
                        // ornament; every other type uses the plain ones.
                        SingletonTemplate<Res>.Singleton.SetImageSprite(img, info.bean.type == 1 ? "chongzhi_dikuang2" : "chongzhi_dikuang");
                }
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SPFengeImg, info.bean.type == 1 ? "chongzhi_fengexian2" : "chongzhi_fengexian");
                SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SPHuawenImg, info.bean.type == 1 ? "chongzhi_dikuangzhuangshiwen2" : "chongzhi_dikuangzhuangshiwen");


                
                // && binds before ||, so the status image shows for any type 1 product, and for
                // other types only when status is 0 and nothing has been paid yet.
                ui_SPStatusImg.gameObject.SetActive(info.info.status==0 &&  info.info.payCount == 0 ||info.bean.type==1);
                // Any status other than 0 greys the button, its texts, the product image and the
                // money icon.
                ui_SPBuyBtn.gameObject.setToGray(!(info.info.status == 0));
                ui_SPBuyBtn.gameObject.setTextToGrayIncludeChilds(!(info.info.status == 0));
                ui_SPImage.gameObject.setToGray(!(info.info.status == 0));
                ui_SPMoneyIcon.gameObject.setToGray(!(info.info.status == 0));

                if (info.bean.type == 1)
                {
                        string durationTxt = string.Empty;
                        // With a workTime of -1 or less no duration is computed, and the tip below
                        // falls back to the first-gift text.
                        if (info.info.workTime > -1)
                        {
                                long remianTicks = ToolsEx.getRemainTime(info.info.workTime);
                                if (remianTicks > 0)
                                {
                                        // The remaining value is scaled by 10,000,000 ticks, so it
                                        // is read as seconds. For example, 90000 gives 1 day 1
                                        // hour and uses the day format with 1, while 5400 gives 0
                                        // days and 1.5 hours, which Math.Ceiling rounds up to 2.
                                        System.TimeSpan span = new System.TimeSpan(remianTicks * 10000000L);

                                        if (span.Days > 0)
                                        {
                                                durationTxt = string.Format(BeanFactory.getLanguageContent(12610004),span.Days);
                                        }
                                        else {
                                                durationTxt = string.Format(BeanFactory.getLanguageContent(12610005), Math.Ceiling(span.TotalHours));                                        
                                        }

                                }

                        }

                        // Without a computed duration only the first-gift text shows; otherwise
                        // status 0 adds the duration to the first-gift text and any other status
                        // shows the duration alone.
                        if (durationTxt == string.Empty)
                        {
                                ui_SPTipTxt.text = string.Format(BeanFactory.getLanguageContent(12610001), info.bean.firstgift);
                        }
                        else {
                                ui_SPTipTxt.text = info.info.status == 0 ? string.Format(BeanFactory.getLanguageContent(12610002), info.bean.firstgift, durationTxt) : string.Format(BeanFactory.getLanguageContent(12610003), durationTxt);
                        }

               
                }
                else {
                        
       
                // After any payment the next-gift description is used, and before it the
                // first-purchase one; both are format strings from the product definition.
                ui_SPTipTxt.text =  info.info.payCount > 0 ? 
                        string.Format(info.bean.desc_next, info.bean.nextgift) : string.Format(info.bean.desc_fitst, info.bean.firstgift);
                }
        
                
        }

        public void click()
        {
                // Ignores clicks before a model has arrived.
                if (info == null) return;
                Debug.LogError("点击了++" + info.info.productId);
                SingletonEx<MallCtr>.Singleton.buySP(info);
        }


}
