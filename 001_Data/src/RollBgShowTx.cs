/*
 * Scrolls copies of mainImg upward in an endless vertical strip with DOTween. Initialize stacks
 * the copies downward from the parent's top edge, with the original last, and moves each one
 * linearly to endY at a shared speed. When a copy arrives, it jumps to minY and repeats the full
 * cycle forever. OnDestroy kills every tween it created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

class RollBgShowTx : MonoBehaviour
{
    public Image mainImg;
    List<Tweener> tweenList;
    public float Rolltime = 18;
    bool inited;

    private Vector2 imgSize;
    private Vector3 imgPos;
    private Vector2 pSize = Vector2.zero;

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
        tweenList = new List<Tweener>();
        if (Rolltime <= 0)
        {
            Rolltime = 18;
        }

        // A zero-height rect, as before layout has run, falls back to 1280x720.
        pSize = transform.rectTransform().rect.size;
        if (pSize.y == 0)
        {
            pSize = new Vector2(1280f, 720f);
        }
        if (mainImg != null)
        {
            imgSize = mainImg.rectTransform().sizeDelta;
            imgPos = mainImg.transform.localPosition;

            // Example: parent 720 high, image 300 high, Rolltime 18 gives speed 40, num =
            // ceil(2.4)+1 = 4, endY 660, minY -540, loop time 30; copy 0 starts at 360 and takes
            // 7.5 to reach endY.
            float speed = pSize.y / Rolltime;
            int num = (int)Math.Ceiling(pSize.y / imgSize.y) + 1;
            float endY = pSize.y / 2 + imgSize.y;
            float minY = pSize.y / 2 - (num - 1) * imgSize.y;
            float maxTime = num * imgSize.y / speed;

            for (int i = 0; i < num; i++)
            {
                Image img = null;
                if (i == num - 1)
                {
                    img = mainImg;
                }
                else
                {
                    img = GameObject.Instantiate(mainImg.gameObject).GetComponent<Image>();
                    img.gameObject.getOrAddComponent<IgnoreRaycast>();
                    img.transform.SetParent(mainImg.transform.parent);
                    img.transform.localScale = Vector3.one;
                }

                float startY = pSize.y / 2 - i * imgSize.y;
                img.transform.localPosition = new Vector3(imgPos.x, startY, imgPos.z);

                float time = (endY - startY) / speed;

                Tweener tweener = img.transform.DOLocalMoveY(endY, time).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // minY is exactly num image heights below endY, so the looping copies keep
                    // their spacing of one image height.
                    img.transform.localPosition = new Vector3(imgPos.x, minY, imgPos.z);
                    Tweener t = img.transform.DOLocalMoveY(endY, maxTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
                    // Loop tweens are added as they are created so OnDestroy can kill them too.
                    tweenList.Add(t);
                });
                tweenList.Add(tweener);
            }
        }

    }

    void setAnchor(RectTransform tran)
    {
        tran.anchorMin = new Vector2(0f, 1f);
        tran.anchorMax = new Vector2(0f, 1f);
        tran.pivot = new Vector2(0.5f, 1f);
    }

    public void OnDestroy()
    {
        inited = false;
        foreach (Tweener t in tweenList)
        {
            t.Kill();
        }
        tweenList.Clear();
    }

    #endregion
}
