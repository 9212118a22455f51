/*
 * Back-button panel: after binding its fields, it wires the button so each click pops the top view
 * from UIMgr.
 */
using UnityEngine.UI;
using UnityEngine;

public class SecComComponent :ComponentEx {
	public Button ui_BackButton;
	public void DoStart(GameObject go)
	{
		AutoSetGoProperty(this,go);
		ui_BackButton.onClick.AddListener(OnClose);
	}

	private void OnClose()
	{
        SingletonTemplate<UIMgr>.Singleton.PopView();
    }

}
