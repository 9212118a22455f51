/*
 * Cycles through a list of images on a repeating timer started in Awake. In single mode one image
 * is visible at a time. In the other mode the images appear one by one and stay on, then all hide
 * for one tick before the cycle restarts. OnDestroy stops the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


class TitleshowTx : MonoBehaviour
{
    public List<Image> imgaeList;
    public float spaceTime =1;
    bool inited;
    long timerID;
    int index;
    int length;
    public TitleShowMode type;

    #region Components

    // Use this for initialization

    void Awake()
    {
        Initialize(true);
    }

    void Initialize(bool doRepos = true)
    {
        if (inited) return;
        inited = true;
        index = 0;
        length = imgaeList.Count;
        if (length>0)
        {
            hideAllImage();
            if (type == TitleShowMode.single)
            {
                timerID = TimeInfoMgr.Singleton.AddTimer_LoopNoStartWait(spaceTime, showTxSingle);
            }
            else
            {
                timerID = TimeInfoMgr.Singleton.AddTimer_LoopNoStartWait(spaceTime, showTxMult);
            }
        }       
    }


    void hideAllImage()
    {
        for (int i = 0; i < length; i++)
        {
            imgaeList[i].gameObject.SetActive(false);
        }
    }

    void showTxSingle()
    {
        for (int i = 0; i < length; i++)
        {           
            Image img = imgaeList[i];
            img.gameObject.SetActive(i==index);           
        }
        index++;
        // With 3 images the visible index runs 0, 1, 2, 0, and so on.
        index %= length;

    }

    void showTxMult()
    {
        for (int i = 0; i < length; i++)
        {
            Image img = imgaeList[i];
            if (index >= length)
            {
                img.gameObject.SetActive(false);
            }
            else if (i == index )
            {
                img.gameObject.SetActive(true);
            }      
        }
        index++;
        // Modulo length+1 adds an extra tick: with 3 images the ticks show image 0, then 0–1, then
        // 0–2, and at index 3 all are hidden before index wraps to 0.
        index %= (length+1);

    }

    public void OnDestroy()
    {
        inited = false;
        imgaeList.Clear();
        TimeInfoMgr.Singleton.StopTimer(timerID);
    }

    #endregion
}
