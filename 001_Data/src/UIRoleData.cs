/*
 * Holds display data for one selectable role and controls its preview model. initOutline
 * instantiates the model once under this transform, and showSkill, hideSkill and PlayZhuanshen
 * play clips on the Animation of the first child. showSkill also starts the role's sounds and
 * keeps their ids in sndIdList, which hideSkill and OnDestroy use to remove them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UIRoleData : BaseBehaviour  
{
    /// <summary>
    /// Model names indexed by Profession / 100 - 1, so 100, 200 and 300 map to the three entries.
    /// </summary>
    public static string[] RenwuList = { "SiXi_XuanRen", "LiuSiXi_WaiGuan_002", "JiuMei_XuanRen"};
    [HideInInspector]
    public bool Created = false;

    public bool IsLeftReversed = false;
    public bool IsRightReversed = false;

    /// <summary>
    /// This default and the description below are read from the language table when the component
    /// instance is created.
    /// </summary>
    [HideInInspector]
    public string RoleName = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20145));
    [HideInInspector]
    public string RoleDescribtion = BeanFactory.getLanguageContent(System.Convert.ToInt16(StrFixedLanguage.lang_20146));
    [HideInInspector]
    public int RoleOpreaDifficulty = 5;
    [HideInInspector]
    public int RoleOutPut = 4;
    [HideInInspector]
    public int RoleMoveSpeed = 3;
    [HideInInspector]
    public string RoleSnd = string.Empty;
    public int Profession = 1;
    public int LeftProfession = -1;
    public int RightProfession = -1;

    public string ShowAnimation = "DaiJi";
    public string CloseToAnimation = string.Empty;

    public string LeftAnimation = string.Empty;
    public string RightAnimation = string.Empty;

    /// <summary>
    /// Ids returned by AudioManager.play, kept so that the sounds can be removed later.
    /// </summary>
    private List<long> sndIdList = new List<long>();

    public void showSkill()
    {
        // If the model child is not there yet, the call is retried every 0.05 s until one appears.
        if (transform.childCount == 0)
        {
            CoroutineManager.Singleton.delayedCall(0.05f, showSkill);
            return;
        }
        Animation ani = transform.GetChild(0).GetComponent<Animation>();
        if (ani != null && ani.GetClipExt(ShowAnimation) != null)
        {
            if (!string.IsNullOrEmpty(RoleSnd))
            {
                // RoleSnd may list several sound ids joined with '+'; each one is played and its
                // returned id recorded.
                string[] sndList = RoleSnd.split('+');
                foreach (string id in sndList)
                {
                    sndIdList.Add(SingletonBehaviour<AudioManager>.Singleton.play(id));
                }
            }
            ani.PlayExt(ShowAnimation);
            // After the length of the show clip, the model is returned to the DaiJi idle clip.
            delayCall(ani[ShowAnimation].length, delegate
            {
                Animation ani2 = transform.GetChild(0).GetComponent<Animation>();
                if (ani2 != null && ani.GetClipExt("DaiJi") != null)
                {
                    ani2.PlayExt("DaiJi");
                }
            });
        }

    }

    /// <summary>
    /// Returns the model to DaiJi and removes the sounds recorded by showSkill. Clearing the list
    /// keeps a second call from removing the same ids again.
    /// </summary>
    public void hideSkill()
    {
        if (transform.childCount > 0)
        {
            Animation ani = transform.GetChild(0).GetComponent<Animation>();
            if (ani != null && ani.GetClipExt("DaiJi") != null)
            {
                ani.PlayExt("DaiJi");
            }
        }
        if (sndIdList.Count > 0)
        {
            foreach (long id in sndIdList)
            {
                SingletonBehaviour<AudioManager>.Singleton.removeSound(id);
            }
        }
        sndIdList.Clear();
    }
    public void PlayZhuanshen()
    {
        if (transform.childCount > 0)
        {
            Animation ani = transform.GetChild(0).GetComponent<Animation>();
            if (ani != null && ani.GetClipExt("XuanRenZhuanTouZhanQi") != null)
            {
                ani.PlayExt("XuanRenZhuanTouZhanQi");
            }
        }
    }
    void Awake () 
    {
        
    }
	
    public void Show(bool isCreateUI=true)
    {

       
    }

    public void Hide()
    {
        if (Mounting != null)
        {
            Mounting.Hide();
        }
        if (NameMounting != null)
        {
            NameMounting.Hide();
        }
    }

    public void chooseXingxiang(int xingxiangId)
    {

    }
  
    GameObject showObj;
	private ZUIMountingPoint Mounting;
    private ZUIMountingPoint NameMounting;
    /// <summary>
    /// The model is instantiated only while showObj is null; later calls just reactivate it. For
    /// example, Profession 200 gives 200/100-1 = 1, the second name in RenwuList.
    /// </summary>
    private void initOutline(int[] equipments, bool created)
    {   
        if (showObj == null)
        {
            showObj = SingletonTemplate<Res>.Singleton.InstantiateModel(RenwuList[Profession / 100-1]);
            showObj.transform.SetParent(transform, false);
        }
        showObj.SetActive(true);
    }

    /// <summary>
    /// Removes any role sounds still recorded and destroys the Mounting object along with this
    /// component.
    /// </summary>
    void OnDestroy()
    {
        
        if (sndIdList.Count > 0)
        {
            foreach (long id in sndIdList)
            {
                SingletonBehaviour<AudioManager>.Singleton.removeSound(id);
            }
        }
        sndIdList.Clear();
        if (Mounting != null)
        {
            Destroy(Mounting.gameObject);
        }
    }

}
