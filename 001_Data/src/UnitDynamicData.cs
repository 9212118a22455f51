/*
 * Adds runtime stats with a d_ prefix, current HP and super-armor flags on top of the base stats.
 */
using UnityEngine;

public class UnitDynamicData : UnitData
{

    public int d_curHP = 100;
    public float d_atkDistance = 0;

    public int d_maxHP =0;
    public int d_Attack = 0;
    public int d_def = 0;
    public float d_moveSpeed = 0;
    public bool d_unHurt = false;
    public bool isBorn = false; // 用于一些 角色死亡前 需要动画播放的出生状态

    public BuffSuperArmorEnum d_superArmor = BuffSuperArmorEnum.None;
    public bool d_sa_NormalHit_break = false;
    public bool d_sa_NormalHit_flyback = false;
    public bool d_sa_SpeedDown = false;


    public UnitDynamicData()
    {

    }
    /// <summary>
    /// Copies base stats into the runtime stats and clears invulnerability; current HP is left
    /// unchanged.
    /// </summary>
    public void ReSetDynamicData()
    {
        this.d_maxHP = this.maxHP;
        this.d_Attack= this.Attack;
        this.d_def = this.def;
        this.d_moveSpeed = this.moveSpeed;
        this.d_unHurt = false;
    }
    public void ResetValue()
    {
        d_maxHP = maxHP;
        d_curHP = maxHP;
    }

    /// <summary>
    /// For example, 30 of 120 gives 0.25; while d_maxHP is still 0, the float division yields
    /// infinity or NaN.
    /// </summary>
    public float GetLifePercent()
    {
        return ((float)d_curHP)/((float)d_maxHP);
    }
}
