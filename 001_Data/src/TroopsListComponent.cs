/*
 * Pools the troop slot cells for one city. showData first moves every shown cell into a hidden
 * holder, then takes one cell per troop from that pool. A new cell is created from the template
 * only when the pool is empty. Each cell is appended to the content in troop order, and
 * refreshTroopList redraws the cells that are shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Data.Beans;
using Message;
using Data;

public class TroopsListComponent: ComponentEx
{
	public Transform ui_TroopsContent;
	public List<TroopInfoCellComponent> kengweiList;
	private Transform curObj;
	private Transform cellObj;
	private GameObject cellObjParent;
	private List<TroopInfoCellComponent> cellComList;

	public void DoStart(Transform TroopListPart, Transform listCell)
	{
		this.AutoSetGoProperty(this, TroopListPart.gameObject);
		curObj = TroopListPart;
		cellObj = listCell;

		kengweiList = new List<TroopInfoCellComponent>();
		cellComList = new List<TroopInfoCellComponent>();

		// i-- and i++ cancel out, so child 0 is destroyed until none are left.
		for(int i = 0; i<ui_TroopsContent.childCount; i--,i++)
		{
			GameObject.DestroyImmediate(ui_TroopsContent.GetChild(i).gameObject);
		}
	}

	public void showData(CityTroopItem cityTroopItem)
	{
		pushAllCellObj();
		int nums = cityTroopItem.troops.Count;
		for(int i=0; i<nums; i++)
		{
			// Each reused cell is reparented to the end of the content, so the display order
			// follows the troop index.
			TroopInfoCellComponent cellComp = popCellObj();
			cellComp.curGo.transform.SetParent(ui_TroopsContent);
			cellComp.showData(cityTroopItem, i);
			kengweiList.Add(cellComp);
		}
	}

	public void refreshTroopList()
	{
		for(int i=0; i<kengweiList.Count; i++)
		{
			kengweiList[i].refreshView();
		}
	}

	public TroopInfoCellComponent popCellObj()
	{
		TroopInfoCellComponent cellCom = null;
		// The pool is used first and instantiation is only the fallback, which keeps the number of
		// objects at the largest count shown so far.
		if(cellComList.Count > 0)
		{
			cellCom = cellComList[0];
			cellComList.RemoveAt(0);
			return cellCom;
		}
		GameObject go = GameObject.Instantiate(cellObj.gameObject) as GameObject;
		go.transform.SetParent(ui_TroopsContent);
		go.SetActive(true);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		cellCom = new TroopInfoCellComponent();
		cellCom.DoStart(go);
		return cellCom;
	}

	public void pushAllCellObj()
	{
		foreach(TroopInfoCellComponent c in kengweiList)
		{
			if(cellObjParent==null)
			{
				// The holder is created inactive on first use, so pooled cells are hidden without
				// changing their own active flag.
				cellObjParent = new GameObject();
				cellObjParent.SetActive(false);
				cellObjParent.transform.SetParent(curObj);
				cellObjParent.transform.localScale = Vector3.one;
				cellObjParent.transform.localPosition = Vector3.zero;
			}
			c.curGo.transform.SetParent(cellObjParent.transform);
			cellComList.Add(c);
		}

		kengweiList.Clear();
	}
}
