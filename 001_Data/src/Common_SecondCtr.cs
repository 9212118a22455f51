/*
 * Shows or hides a lock-screen overlay depending on network message ids. LockScreen skips showing
 * for ids in one static list and skips hiding for ids in another. Every call reaches the
 * registered view only when that view and its root object exist; otherwise it does nothing. Model
 * creates its object on first read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Common_SecCtr :Controller<Common_SecCtr>
{
    public Common_SecondView view;

    Common_SecModel _model;
    public Common_SecModel Model
    {
        get
        {
            if (this._model == null)
            {
                this._model = new Common_SecModel();
            }
            return this._model;
        }
        set
        {
            this._model = value;
        }
    }


	public  void LockScreen(bool islock, int msgid)
	{
        if (view == null || view.RootObject == null) return;
        if (islock)
		{
            // Locking with an id from unlockMsgid never shows the overlay, and unlocking with an
            // id from unOpenMsgid never hides it; 121102 is in both lists, so it does neither.
            if (!Common_SecModel.unlockMsgid.Contains(msgid))
            {
				showLockScreen();
            }
        }else{                    

            if (!Common_SecModel.unOpenMsgid.Contains(msgid))
            {
				hideLockSreen();
            }
        }
 
	}

	public void showLockScreen(bool autoClose = true,bool delayShow = true)
	{
        if (view == null || view.RootObject == null) return;
		view.showLockScreen(autoClose,delayShow);
	}

    public Vector2 screenSize()
    {
        if (view != null && view.RootObject != null)
        {
            return view.screenSize;
        }
        // When no view is loaded the size falls back to (1,1).
        return Vector2.one;
    }

	public void hideLockSreen()
	{
        if (view != null && view.RootObject != null)
        {
            view.hideLockSreen();
        }
    }
}
public class Common_SecModel
{
    public Common_SecModel() { }
    public static List<int> unlockMsgid;//严格解锁
    public static List<int> unOpenMsgid;//严格激活
    static Common_SecModel()
	{
        List<int> list = new List<int>();
        list.Add(121102);
        list.Add(121104);
        list.Add(200201);
        list.Add(900210);
        list.Add(999299);
        list.Add(109103);
        list.Add(600211);
        list.Add(101115);
        list.Add(100210);
        unlockMsgid = list;

        List<int> list2 = new List<int>();
        list2.Add(121102);
        list2.Add(121104);
        list2.Add(200202);
        list2.Add(900110);
        unOpenMsgid = list2;
    }

}
