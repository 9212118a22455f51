/*
 * Makes a cloned skill cell fade in from transparent to opaque over one second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SkillTipsComp : ComponentEx
{
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        CanvasGroup can = go.getComponent<CanvasGroup>();
        can.alpha = 0;
        can.DOFade(1f, 1f);
    }
}
