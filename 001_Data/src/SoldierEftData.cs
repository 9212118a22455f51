/*
 * Builds, for one soldier config row, a map from effect kind to a list of effect records looked up
 * by id. InitSoldier must run first, because it creates the map that every AddEft writes to. It
 * then fills the map from the soldier's '+'-separated id strings and finally derives hit effects
 * from the hitEftId of each bullet effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Data.Beans;
using DG.Tweening;

public class SoldierEftData
{
    public t_soldierBean soldierBean;
    /// <summary>
    /// Holds at most one list per kind; the string overload skips kinds already present, so the
    /// first string for a kind wins.
    /// </summary>
    public Map<UnitEftType, List<EftData>> efts;
    
	public SoldierEftData()
	{
	}

	public void InitSoldier(t_soldierBean soldierBean)
	{
        this.efts = new Map<UnitEftType, List<EftData>>();
		this.soldierBean = soldierBean;
        AddAllEfts();
	}

	public void AddAllEfts()
	{		
		if(this.soldierBean == null)
		{
			return;
		}
		AddEft(UnitEftType.fire, soldierBean.attack1Eft);
		AddEft(UnitEftType.bullet, soldierBean.bulletEft);
		AddEft(UnitEftType.idle, soldierBean.idleEft);
		AddEft(UnitEftType.trail, soldierBean.trailEft);
		AddEft(UnitEftType.walk, soldierBean.walkEft);
        AddEft(UnitEftType.dead, soldierBean.dieEft);

        // Bullet effects must already be added here; when the bullet string is empty no list
        // exists, get yields nothing and no hit entry is made.
        List<EftData> bulletEft = efts.get(UnitEftType.bullet);
        AddHitEftsByBulletEft(bulletEft);
	}

    public void AddHitEftsByBulletEft(List<EftData> bulletEft)
    {
        //hit
        if (bulletEft != null && bulletEft.Count > 0)
        {
            // For example, bullets with hitEftId 7 and 9 give a hit list looked up from ids 7 and
            // 9.
            int[] arr = new int[bulletEft.Count];
            for (int i = 0; i < bulletEft.Count; i++)
            {
                arr[i] = bulletEft[i].hitEftId;
            }
            AddEft(UnitEftType.hit, arr);
        }
    }

    public void AddEft(UnitEftType key, string eftsStr)
	{
		if (eftsStr.isNullOrEmpty())
		{
			return;
		}
        if (this.efts.ContainsKey(key))
		{
			return;
		}
        int[] arr = eftsStr.splitToIntArray('+');
		if(arr.Length < 1)
		{
			return;
		}
        AddEft(key, arr);
	}

    /// <summary>
    /// Unlike the string overload, this one does not check for an existing key. Ids of -1 are
    /// skipped, unknown ids are logged and dropped, and the list is stored even if it ends up
    /// empty.
    /// </summary>
    public void AddEft(UnitEftType key, int[] arr)
    {
        var list = new List<EftData>();
        for (int i = 0; i < arr.Length; i++)
        {
            int id = arr[i];
            if (id == -1)
            {
                continue;
            }
            var eft = EftDataList.getEftById(id);
            if (eft == null)
            {
                Debug.LogError("can not find soldier normal skill:" + soldierBean.t_id + "[" + key + ":" + arr[i] + " ]");
                continue;
            }
            list.Add(eft);
        }
        this.efts.add(key, list);
    }
}
