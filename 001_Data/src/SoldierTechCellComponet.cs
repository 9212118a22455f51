/*
 * Shows one soldier tech as a clickable icon with its current and maximum level, greyed out with
 * its texts while the model reports the tech locked. DoStart must run first, since it binds the UI
 * fields and the click listener. Clicking passes the data last given to display to the
 * controller's update panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using UnityEngine.Events;

public  class SoldierTechCellComponet :ComponentEx
{
	public Button ui_TechIcon;
	public Image ui_UnLockImg;
	public Image ui_Image;
	public Text ui_LvTxt;

	SoldierTechData info;
	public  void DoStart (GameObject go)
	{
		AutoSetGoProperty<SoldierTechCellComponet>(this,go);
		ui_TechIcon.onClick.AddListener(onclick);
	}

	public  void display (SoldierTechData data)
	{
		info = data;
		SingletonTemplate<Res>.Singleton.SetImageSprite (ui_TechIcon.GetComponent<Image> (), info.bean.name);
		ui_LvTxt.text = "<color=#FFFFFF>" + info.curLev + "</color>/" + info.bean.max_level;
		if (SingletonEx<SoldierTechCtr>.Singleton.Model.IsLocked (info.bean)) {
			ui_UnLockImg.gameObject.SetActive (false);
			ui_TechIcon.gameObject.setToGrayIncludeChilds<Image> (true);
			ui_TechIcon.gameObject.setTextToGrayIncludeChilds (true);
		} else {
			// Once unlocked, this image shows only at level zero: curLev 0 shows it, and curLev 1
			// or higher hides it.
			ui_UnLockImg.gameObject.SetActive (info.curLev==0);
			ui_TechIcon.gameObject.setToGrayIncludeChilds<Image> (false);
			ui_TechIcon.gameObject.setTextToGrayIncludeChilds (false);
		}
	}

	public void onclick ()
	{
		// Guards clicks that arrive before display has stored any data.
		if (info == null) {
			return;
		}
		SingletonEx<SoldierTechCtr>.Singleton.showUpdatePanel (info);
	}
}
