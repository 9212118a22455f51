/*
 * Sorts reward entries into normal, limited, hero and skill lists by the prop config's type.
 * Entries come either from server prop lists or from "id+num" strings. Helpers count heroes, hand
 * heroes out one at a time and find an entry by id. TipCellModel pairs an id and amount with its
 * prop config, which stays null when the id has no config; AwardTipModel uses that null to drop
 * the entry.
 */
using System.Collections.Generic;
using Message;
using System;
/// <summary>
/// 掉落物品的数据组合
/// </summary>
public class AwardTipModel
{
    public List<TipCellModel> normalPropList;
    public List<TipCellModel> limitPropList;
    public List<TipCellModel> heroPropList;
    public List<TipCellModel> skillPropList;
    public AwardTipModel()
    {
        normalPropList = new List<TipCellModel>();
        limitPropList = new List<TipCellModel>();
        heroPropList = new List<TipCellModel>();
        skillPropList = new List<TipCellModel>();
    }

    /// <summary>
    /// std数据接收
    /// </summary>
    public AwardTipModel(List<PropItemInfo> list)
    {

        normalPropList = new List<TipCellModel>();
        limitPropList = new List<TipCellModel>();
        heroPropList = new List<TipCellModel>();
        skillPropList = new List<TipCellModel>();
        // Only types 1, 6 and 7 are added, as normal, hero and skill entries. Type 2, other types
        // and entries with no config are left out, so limitPropList stays empty here.
        foreach (PropItemInfo info in list)
        {
            TipCellModel data = new TipCellModel(info);
            if (data.propBean != null)
            {
                if (data.propBean.type == 1)
                {
                    normalPropList.Add(data);
                }
                else if (data.propBean.type == 2)
                {//限时
                    
                }
                else if (data.propBean.type == 6)
                {//武将
                    heroPropList.Add(data);
                }
                else if (data.propBean.type == 7)
                {//技能
                    skillPropList.Add(data);
                }
            }
        }
    }

    public AwardTipModel(string[] list)
    {
        normalPropList = new List<TipCellModel>();
        limitPropList = new List<TipCellModel>();
        heroPropList = new List<TipCellModel>();
        skillPropList = new List<TipCellModel>();
        for (int i = 0; i < list.Length; ++i)
        {
            TipCellModel data;
            try
            {
                // "5+100" gives cId 5 and num 100. An entry that fails to parse, such as "5" or
                // "x+1", throws and is skipped.
                string[] param = list[i].split('+');
                data = new TipCellModel(int.Parse(param[0]), int.Parse(param[1]));
            }
            catch (Exception)
            {
                continue;
            }
            if (data.propBean != null)
            {
                if (data.propBean.type == 1)
                {
                    normalPropList.Add(data);
                }
                else if (data.propBean.type == 6)
                {//武将
                    heroPropList.Add(data);
                }
                else if (data.propBean.type == 7)
                {//技能
                    skillPropList.Add(data);
                }
            }
        }
    }

    /// <summary>
    /// Sums num over the hero entries: entries with 1 and 2 give 3. The sum shrinks as
    /// getHeroInfoWithDel hands heroes out.
    /// </summary>
    public int getHeroCount()
    {
        int num = 0;
        if (heroPropList != null)
        {
            foreach (TipCellModel model in heroPropList)
            {
                num += model.num;
            }
        }
        return num;
    }

    /// <summary>
    /// Decrements and returns the last hero entry, removing it once its count reaches 0. With [A:1,
    /// B:2], calls return B, B, then A, then null.
    /// </summary>
    public TipCellModel getHeroInfoWithDel()
    {
        TipCellModel model = null;
        if (heroPropList != null)
        {
            for (int i = heroPropList.Count - 1; i >= 0; i--)
            {
                TipCellModel temp = heroPropList[i];
                // Once model is set, the remaining iterations do nothing, so only the last entry
                // changes per call.
                if (model == null)
                {
                    temp.num -= 1;
                    model = temp;
                    if (temp.num <= 0)
                    {
                        heroPropList.RemoveAt(i);
                    }
                }
            }
        }
        return model;
    }

    /// <summary>
    /// Searches normal, limited, hero, then skill lists and returns the first entry with that id;
    /// null if none match.
    /// </summary>
    public TipCellModel getTipCellModelById(int id)
    {
        if (normalPropList != null)
        {
            foreach (var item in normalPropList)
            {
                if (item.cId == id)
                {
                    return item;
                }
            }
        }
        if (limitPropList != null)
        {
            foreach (var item in limitPropList)
            {
                if (item.cId == id)
                {
                    return item;
                }
            }
        }
        if (heroPropList != null)
        {
            foreach (var item in heroPropList)
            {
                if (item.cId == id)
                {
                    return item;
                }
            }
        }
        if (skillPropList != null)
        {
            foreach (var item in skillPropList)
            {
                if (item.cId == id)
                {
                    return item;
                }
            }
        }
        return null;
    }

}
//////////////////////////////////////////////////////////
public class TipCellModel
{
    public int cId;
    public Data.Beans.t_propBean propBean;
    public int num;

    /// <summary>
    /// std解析
    /// </summary>
    public TipCellModel(PropItemInfo info)
    {
        cId = info.id;
        num = info.num;
        // propBean stays null when the id has no config, which tells AwardTipModel to drop the
        // entry.
        Data.Beans.t_propBean bean = BeanFactory.getPropBean(cId);
        if (bean != null)
        {
            propBean = bean;
        }
    }

    public TipCellModel(int id, int num)
    {
        cId = id;
        this.num = num;
        Data.Beans.t_propBean bean = BeanFactory.getPropBean(cId);
        if (bean != null)
        {
            propBean = bean;
        }
    }

}
