/*
 * Fills a queue header row: a fixed icon, then a label for the free or the extra queue followed by
 * "curNum/totleNum". With curNum 2 and totleNum 3 the text ends in "  2/3".
 */
using UnityEngine;
using UnityEngine.UI;
using Data;
using Data.Beans;
using Message;

public class DuiLieDesCompenent : ComponentEx
{

	public Text ui_DesText;
	public Image ui_DesIcon;

	public void DoStart(GameObject go, int totleNum, int curNum, bool isFree)
	{
		this.AutoSetGoProperty(this,go);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_DesIcon, BeanFactory.getIconNameBeanById(18).pic);
		if(isFree)
		{
			ui_DesText.text = BeanFactory.getLanguageContent(10081)+"  "+curNum+"/"+totleNum;
		}
		else
		{
			ui_DesText.text = BeanFactory.getLanguageContent(10082)+"  "+curNum+"/"+totleNum;
		}
	}



}
