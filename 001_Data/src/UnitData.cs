/*
 * Holds a unit's base stats and config; Init sets only the config bean and camp, and the stat
 * fields keep their defaults until assigned.
 */
using UnityEngine;
using Data.Beans;

public class UnitData
{
    public int UID;
    public UnitJobEnum job;
    public CampEnum camp;
    public string model;
    public string name;
    public int level;
    public int maxHP;
    public int Attack;
    public int def;
    public float moveSpeed = 0;
    public int atkDistance = 0;
    public t_soldierBean unitConfig;

    public UnitData()
    {

    }
    public void Init(t_soldierBean config, CampEnum camp)
    {
        this.unitConfig = config;
        this.camp = camp;
        
    }
}
