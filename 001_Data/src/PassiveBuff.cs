/*
 * Defines a static table of attack-property rows keyed by skill id, filled by the static
 * constructor and searched linearly. It also defines two plain data holders: a battle result
 * record (outcome, gold, experience) and a per-unit snapshot of position, health and boss flag.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;


public class AttackPropertyDataList
{

    static AttackPropertyDataList()
    {
        atklist = new List<AttackPropertyData>
        {
            new AttackPropertyData{id=1,correction=0,AtkCount=-1 ,LiveTime =10 ,AtkPreTime =1 ,buffid =500026 ,bufftype =2 ,buffValue1 =3 ,buffValue2 =0 ,bufftime =3 ,buffeffectiveTime =0},
        };
        YunXuanSkillList = new List<int>();
    }
    public static List<AttackPropertyData> atklist;
    private static List<int> YunXuanSkillList;
    /// <summary>
    /// Returns the first row whose id matches; with no match it logs an error and returns null, so
    /// callers need a null check.
    /// </summary>
    public static AttackPropertyData GetATKpropertiesDataByID(int id)
    {
        for (int i = 0; i < atklist.Count; i++)
        {
            if (atklist[i].id == id)
                return atklist[i];
        }
        Debug.LogError("can not get ATKpropertiesData by ID:" + id);
        return null;
    }

}


public class AttackPropertyData
{
    public int id;                  //技能id
    public int correction;          //伤害修正
    public int AtkCount;            //攻击次数
    public double LiveTime;         //连续攻击时间
    public double AtkPreTime;       //连续攻击间隔时间
    public int buffid;              //buff 的id
    public int bufftype;            //buffType
    public double buffValue1;       //buffValue1
    public double buffValue2;       //buffValue2
    public double bufftime;         //bufftime
    public double buffeffectiveTime;    //buff生效时间
    /// <summary>
    /// The constructor's table row does not set Attktype, so that row keeps the int default of 0.
    /// </summary>
    public int Attktype;            //攻击类型（1.指定时间攻击 2.智能US 3.不攻击）

}


//战斗结果数据
public class BattleResultInfo
{
    public bool isAttack = false;
    public BattleResultType resultType;
    public int gold;
    public int exp;
}

//战斗参数
public class UnitUpdatePamaer
{
    public int unitid;
    public Vector3 pos;
    public int currentHp;
    public int maxHp;
    public bool isBoss;
    public String name;
}
