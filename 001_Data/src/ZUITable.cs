/*
 * Runs a tab control. Titles in TableTitles pair by index with panels in TablePanels, and
 * CurrentIndex picks the one shown. SetViewByIndex selects the current title, unselects the rest
 * and shows only the matching panel. It sets lockView while doing so, so the titles' UnSelect
 * calls don't switch panels or fire ChangeIndexCallback themselves; the callback fires once at the
 * end. Pointer-driven changes come from ZUITableTitle instead, which calls SetCurrentTitle and
 * SetViewOfPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 选项卡
/// </summary>
public class ZUITable : MonoBehaviour
{
	public List<ZUITableTitle> TableTitles = new List<ZUITableTitle>();
	public List<GameObject> TablePanels = new List<GameObject>();
	public int CurrentIndex = 0;

	internal bool lockView = false;
	internal ZUITableTitle LastTitle;
	internal ZUITableTitle CurrentTitle;

	public UnityAction<int> ChangeIndexCallback;		//回调绑定方法 index，第几个
    public UnityAction<int> onTapIndexCallBack;		//回调绑定方法 index，第几个

    private bool inited;

    void Start()
    {
        var qudao_di = this.transform.GetChild(0);
        if(qudao_di.name == "TagImage")
        {
			//更新高度
			Image comImg = qudao_di.GetComponent<Image>();
			if(comImg == null)
			{
				return;
			}
			var titleCount = 0;
			for(var i = 0; i < this.TableTitles.Count; i++)
			{
				if(this.TableTitles[i].gameObject.activeSelf)
				{
					titleCount ++;
				}
			}
			// The height is 90 per active title plus 120, so 3 active titles give 390.
			comImg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(26, titleCount * 90 + 120);
        }

		// If SetCurrentIndex has already run, Start keeps the view it set.
		if(inited)
		{
			return;
		}

		inited = true;
		SetViewByIndex();
    }

	/// <summary>
	/// 加入选项卡页签以及面板
	/// </summary>
	/// <param name="title"></param>
	/// <param name="panel"></param>
	public void AddTitle(ZUITableTitle title, GameObject panel = null, int toIndex = -1)
	{
		if(inited)
		{
			title.UnSelect();
		}

		if(toIndex < 0)
		{
			toIndex = TableTitles.Count;
		}
		toIndex = Mathf.Clamp(toIndex, 0, TableTitles.Count);

		TableTitles.Insert(toIndex, title);

		// Panels are only changed when one is given or when the insertion falls inside the panel
		// list, so existing panels shift along with their titles. Gaps are padded with null. For
		// example, with 3 titles, 1 panel and toIndex -1, toIndex becomes 3, two nulls are added
		// and the panel lands at 3.
		if(panel != null || toIndex < TablePanels.Count)
		{
			while(TablePanels.Count < toIndex)
			{
				TablePanels.Add(null);
			}
			TablePanels.Insert(toIndex, panel);
		}
	}

	/// <summary>
	/// 根据Index设置需要显示页面
	/// </summary>
	private  void SetViewByIndex()
	{
		lockView = true;

		for (int i = 0; i < TableTitles.Count; i++)
		{
			if (CurrentIndex == i)
			{
				TableTitles[i].Select();
				if (TablePanels.Count > i && TablePanels[i] !=null)
					TablePanels[i].SetActive(true);
			}
			else
			{
				TableTitles[i].UnSelect();
				if (TablePanels.Count > i && TablePanels[i] !=null)
					TablePanels[i].SetActive(false);
			}
		}
		if(ChangeIndexCallback != null) ChangeIndexCallback(CurrentIndex);
		lockView = false;
	}

	internal void SetViewOfPanel()
	{
		for (int i = 0; i < TableTitles.Count; i++)
		{
			if (TablePanels.Count > i && TablePanels[i] !=null)
				TablePanels[i].SetActive(CurrentIndex == i);
		}

	}

	/// <summary>
	/// 设置当前显示的Index
	/// </summary>
	public void SetCurrentIndex(int index)
	{
		//新旧值相等时不调整显示内容
		if(CurrentIndex == index && inited)
		{
			return;
		}

		inited = true;

		// Both are cleared so that the titles' Select starts a fresh record.
		LastTitle = CurrentTitle = null;
		CurrentIndex = index;
		SetViewByIndex();
	}

	/// <summary>
	/// 设置当前显示的内容
	/// </summary>
	/// <param name="title"></param>
	internal void SetCurrentTitle(ZUITableTitle title)
	{
		for(var idx = 0; idx < TableTitles.Count; idx++)
		{
			// If no title matches, CurrentIndex is left unchanged.
			if(TableTitles[idx].Equals(title))
			{
				CurrentIndex = idx;
				break;
			}
		}
	}


	/// <summary>
	/// 添加回调
	/// </summary>
	public void AddChangeIndexCallback(UnityAction<int> callback)
	{
		ChangeIndexCallback += callback;
	}

	/// <summary>
	/// 移除回调
	/// </summary>
	public void RemoveChangeIndexCallback(UnityAction<int> callback)
	{
		ChangeIndexCallback -= callback;
	}

    public void OnDestroy()
    {
        LastTitle = null;
        CurrentTitle = null;

        ChangeIndexCallback = null;
        if (TableTitles != null)
        {
            TableTitles.Clear();
            TableTitles = null;
        }
        if (TablePanels != null)
        {
            TablePanels.Clear();
            TablePanels = null;
        }
    }
}
