/*
 * Holds fixed resource identifiers as public static fields: string names for textures, character
 * models, effects and images, and integer ids for newer effects and pickup items. Nothing here
 * loads anything; other code reads these fields, and since none is const or readonly, any code can
 * reassign them at runtime.
 */
using UnityEngine;

public class StrFixedResource
{
    /// <summary>
    /// 纹理资源
    /// </summary>
    public static string Image_loadingTexture = "Image_loadingBackTexture";
    public static string Image_SkillTypeTexture = "Image_skillTexture"; 
    public static string Image_RolebgTexture = "Image_role_bg_Texture";
    public static string Image_TaskTexture = "Image_taskTexture";

    /// <summary>
    /// 角色模型资源
    /// </summary>
    public static string Character_zhanshi_nv = "Character_zhanshi_nv";
    //战士模型(男)
    public static string Character_PlayerNew = "cha_zhanshi_offset";
    /// <summary>
    /// Holds the same asset name as Character_PlayerNew; the two are separate fields, so
    /// reassigning one leaves the other unchanged.
    /// </summary>
    public static string Character_Player = "cha_zhanshi_offset";

    /// <summary>
    /// 特效资源
    /// </summary>
    public static string eft_jian_tou = "eft_jian_tou";
    public static string eft_dong_jie = "eft_dong_jie";

    /// <summary>
    /// The value carries a _01 suffix that the field name lacks, so search by value rather than by
    /// name.
    /// </summary>
    public static string eft_general_guaiwufuhuo = "eft_general_guaiwufuhuo_01";
    public static string eft_general_xunlu_01 = "eft_general_xunlu_01";

    /// <summary>
    /// 图片资源
    /// </summary>
    public static string img_result_bg = "Image_fight_win.assetbundle";
    public static string img_endlessViewl_bg = "Image_endlessViewl_bg";

    /// <summary>
    /// 特效 新
    /// </summary>
    public static int eft_BloodInGround = 2512;    
    public static int eft_ShowLevelUp = 2503;
    public static int eft_renwuwancheng = 2520;
    public static int eft_chuchang = 20001;
    public static int eft_show_10001 = 10001;
    public static int eft_show_10002 = 10002;
    public static int eft_show_10003 = 10003;
    /// <summary>
    /// 光柱 装备
    /// </summary>
    public static int eft_xihun = 2522;
    /// <summary>
    /// 飞行单球
    /// </summary>
    public static int eft_flyBall = 2527;
    /// <summary>
    /// 复活
    /// </summary>
    public static int eft_Revive = 2518;

    /// <summary>
    /// 抢红包道具id
    /// </summary>
    public static int item_Money = 692801;//金钱
    public static int item_HP = 692802;//生命
    public static int item_XP = 692805;//经验
}
