/*
 * Builds and maintains the build queue list. DoStart clears the panel and splits the events into
 * free and extra queues. For each group that is not empty it adds a header row and then one cell
 * per event, so in the panel each header sits above its own cells. queneCellDict maps a "march" or
 * "build" prefix plus the event uId to its cell. addQueneEvent and removeQueneEvent go through
 * that map, and every change re-lays out the scroll view at its previous scroll offset.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using Data.Beans;
using Message;
using UnityEngine.UI;

public class DuilieListComponent : ComponentEx {
	public Dictionary<string,DuilieCellComponent> queneCellDict;
	public Transform ui_DuilieDesCell;
	public Button ui_DuilieCell;
	public Transform ui_DuilieListView;
	public Transform ui_DuilieListPanel;

	List<CityBuildEvent> freeEventList;
	List<CityBuildEvent> addEventList;


	public void DoStart(GameObject obj,List<CityBuildEvent> eventList)
	{
		this.AutoSetGoProperty(this, obj);
		// The map is created anew on each DoStart, so earlier cells are forgotten at the same time
		// their objects are destroyed below.
		queneCellDict = new Dictionary<string, DuilieCellComponent>();
		
		// i-- and i++ cancel out, so i stays 0 and each pass destroys the current first child
		// until the panel is empty.
		for(int i = 0; i < ui_DuilieListPanel.childCount; i--,i++)
		{
			GameObject.DestroyImmediate(ui_DuilieListPanel.GetChild(i).gameObject);
		}
		
		// With the panel empty, its size is reset to zero and the scroll view relists its children
		// before new rows are added.
		if(ui_DuilieListPanel.childCount == 0)
		{
			ui_DuilieListPanel.gameObject.getComponent<RectTransform>().sizeDelta = Vector2.zero;
			ui_DuilieListView.gameObject.GetComponent<UIScrollRectEx>().ReListChildern();
		}
		
		//push the nessary event
		freeEventList = new List<CityBuildEvent>();
		addEventList = new List<CityBuildEvent>();

		for(int i=0; i<eventList.Count; i++)
		{
			CityBuildEvent cbEvent = eventList[i];
			// The isFreeQueue flag alone decides which group, and so which header, an event falls
			// under.
			if(cbEvent.isFreeQueue == true)
			{
				freeEventList.Add(eventList[i]);

			}
			else
			{
				addEventList.Add(eventList[i]);
			}
		}
		if(freeEventList.Count > 0)
		{
			GameObject desCellGo = GameObject.Instantiate(ui_DuilieDesCell.gameObject) as GameObject;
			desCellGo.SetActive(true);
			desCellGo.transform.SetParent(ui_DuilieListPanel);
			desCellGo.transform.localScale = Vector3.one;
			desCellGo.transform.localPosition = Vector3.zero;
			
			DuiLieDesCompenent des = new DuiLieDesCompenent();

			// The header shows a capacity read from a configuration bean and, as the current
			// count, the number of free events.
			des.DoStart(desCellGo,BeanFactory.getAnythingBean(42).value, freeEventList.Count,true);

			// Adding the cells right after their header places them beneath it, because each new
			// child is appended at the end of the panel.
			addQueneEvent(freeEventList.ToArray());
		}


		if(addEventList.Count > 0)
		{
			GameObject desCellGo = GameObject.Instantiate(ui_DuilieDesCell.gameObject) as GameObject;
			desCellGo.SetActive(true);
			desCellGo.transform.SetParent(ui_DuilieListPanel);
			desCellGo.transform.localScale = Vector3.one;
			desCellGo.transform.localPosition = Vector3.zero;

			DuiLieDesCompenent des = new DuiLieDesCompenent();
			
			des.DoStart(desCellGo,BeanFactory.getAnythingBean(43).value, addEventList.Count, false);

			addQueneEvent(addEventList.ToArray());
		}
	}

	public DuilieCellComponent getQueneCellComp(string id)
	{
		if(queneCellDict.ContainsKey(id))
			return queneCellDict[id];
		return null;
	}
	
	
	/// <summary>
	/// An event whose key already has a cell only refreshes that cell. New events get new cells,
	/// which are all registered in one addQueneCell call so the layout runs once.
	/// </summary>
	public void addQueneEvent<T>(params T[] evts)
	{
			List<DuilieCellComponent> willAddCellComList = new List<DuilieCellComponent>();
			for(int i=0; i<evts.Length; i++)
			{
				
				T tmpEvent = evts[i];
				string cellKey = getQueneCellKey(tmpEvent);
				if(queneCellDict.ContainsKey(cellKey) == true)
				{
					DuilieCellComponent cellComp = queneCellDict[cellKey];
					cellComp.updateData(tmpEvent);
				}
				else
				{
					DuilieCellComponent willAddCellComp = createQueneCellWithEvent(tmpEvent);
					willAddCellComList.Add(willAddCellComp);
				}
			}
			addQueneCell(willAddCellComList.ToArray());
	}
	
	/// <summary>
	/// A key with no cell is logged and skipped. The others are collected and removed together.
	/// </summary>
	public void removeQueneEvent<T>(params T[] evts)
	{
			List<DuilieCellComponent> willRemoveCelllist = new List<DuilieCellComponent>();
			
			for(int i=0; i<evts.Length; i++)
			{
				T tmpEvent = evts[i];
				string cellKey = getQueneCellKey(tmpEvent);
				if(queneCellDict.ContainsKey(cellKey) == true)
				{
					DuilieCellComponent cellComp = queneCellDict[cellKey];
					willRemoveCelllist.Add(cellComp);
				}
				else
				{
					Debug.LogError("error: can not remove the not exsit event by id:" + cellKey);
				}
			}
			removeQueneCell(willRemoveCelllist.ToArray());
	}
	
	/// <summary>
	/// An unknown event type is logged, and string.Empty is returned as its key.
	/// </summary>
	public string getQueneCellKey<T>(T evt)
	{
		string key = string.Empty;
		if(evt is MarchEvent)
		{
			MarchEvent tmpEvent = evt as MarchEvent;
			key = "march"+tmpEvent.uId;
		}
		else if(evt is CityBuildEvent)
		{
			CityBuildEvent tmpEvent = evt as CityBuildEvent;
			key = "build"+tmpEvent.uId;
		}
		else
		{
			Debug.LogError("add the Quene event with unknow type");
		}
		return key;
	}
	
	public DuilieCellComponent createQueneCellWithEvent<T>(T evt)
	{
			GameObject tmpCellGo = GameObject.Instantiate(ui_DuilieCell.gameObject) as GameObject;
			tmpCellGo.transform.SetParent(ui_DuilieListPanel);
			tmpCellGo.SetActive(true);
			tmpCellGo.transform.localScale = Vector3.one;
			tmpCellGo.transform.localPosition = Vector3.zero;
			DuilieCellComponent tmpCellComp = new DuilieCellComponent();
			tmpCellComp.DoStart(tmpCellGo.transform, evt);
			string cellId = getQueneCellKey(evt);
			return tmpCellComp;
	}
	
	/// <summary>
	/// A duplicate Id is logged and the map keeps its existing cell.
	/// </summary>
	public void addQueneCell(params DuilieCellComponent[] cells)
	{
			for(int i=0; i<cells.Length; i++)
			{
				DuilieCellComponent cell = cells[i];
				if(queneCellDict.ContainsKey(cell.Id) == true)
				{
					Debug.LogError("error:add the same event by id:" + cell.Id);
				}
				else
				{
					queneCellDict[cell.Id] = cell;
				}
			}
			reDisplayQueneView();
	}
	
	
	/// <summary>
	/// The scroll offset is read before relisting and repositioning and is restored afterwards, so
	/// updates do not jump the list.
	/// </summary>
	public void reDisplayQueneView()
	{
			UIScrollRectEx listView = ui_DuilieListView.gameObject.GetComponent<UIScrollRectEx>();
			float offset = listView.GetOffset();
			listView.ReListChildern();
			listView.Reposition(true, true);
			listView.GotoOffset(offset);
	}
	
	/// <summary>
	/// A cell is destroyed only when its Id is still in the map, so the map and the panel stay in
	/// step.
	/// </summary>
	public void removeQueneCell(params DuilieCellComponent[] cells)
	{
			for(int i=0; i<cells.Length; i++)
			{
				DuilieCellComponent cell = cells[i];
				if(queneCellDict.ContainsKey(cell.Id) == true)
				{
					queneCellDict.Remove(cell.Id);
					GameObject.DestroyImmediate(cell.gameObject);
				}
				else
				{
					Debug.LogError("error:remove the not exist event  by id:" + cell.Id);
				}
			}
			
			reDisplayQueneView();
	}
}
