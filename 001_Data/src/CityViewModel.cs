/*
 * Holds the cities shown by CityView and a static pool of CityInfoComp rows. Pop takes a pooled
 * row or builds one from the given template, and push parks a row under the view's ui_TempObj for
 * reuse.
 */
using UnityEngine;
using System;
using System.Collections;
using Data;
using System.Collections.Generic;
using UnityEngine.Events;
using Message;
using Data.Beans;

public class CityViewModel {

    public List<CityTroopItem> curStarCities;
    public static Stack<CityInfoComp> cityInfoCompStack = new Stack<CityInfoComp>();

    public CityInfoComp popCityInfoCompComp(GameObject obj)
	{
		CityInfoComp cell = null;
		// A pooled comp keeps its parent ui_TempObj, and a new one has no parent, so the caller
		// has to reparent the returned row.
		if (cityInfoCompStack.Count <= 0) {
			GameObject go = UnityEngine.Object.Instantiate (obj) as GameObject;
			go.SetActive (true);
			cell = new CityInfoComp ();
			cell.DoStart (go);
		} else {
			cell = cityInfoCompStack.Pop ();
		}
		if (cell.curObj == null) {
			Debug.LogError ("ssssss");
		}
		return cell;
	}

    /// <summary>
    /// Needs a loaded CityView, because the row is parked under its ui_TempObj; CityView.OnDestroy
    /// later destroys those objects and clears the stack.
    /// </summary>
    public void pushCityInfoCompComp(CityInfoComp item)
	{
		item.curObj.transform.SetParent (SingletonEx<CityViewCtr>.Singleton.view.ui_TempObj);
		cityInfoCompStack.Push (item);
	}
}
