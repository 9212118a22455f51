/*
 * Shows one animated reward tip: an icon, a number that counts up from a current value to current
 * plus added, and a particle effect rendered into a RawImage. The caller starts the cell with an
 * IconAndStrData, then calls showAni with a stagger index and an optional render texture. When the
 * animation ends, the cell hides itself and asks CommonCtr's view to check the tips. destroy stops
 * the tweens, removes the effect and releases any texture the cell took.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameEngine.Component;
using Message;

/// <summary>
/// 相关iconname和人口数据
/// </summary>
public class IconAndStrData
{
    /// <summary>
    /// 图片名称
    /// </summary>
    public string IconName;
    /// <summary>
    /// 当前数量
    /// </summary>
    public int CurNum;
    /// <summary>
    /// 增加数量
    /// </summary>
    public int AddNum;

    public IconAndStrData(string img, int num1, int num2)
    {
        IconName = img;
        CurNum = num1;
        AddNum = num2;
    }
}

public class RollAddTipCellComponent : ComponentEx
{
    public Transform ui_Content;
    public Image ui_IconImage;
    public Text ui_NumText;
    public RawImage ui_TipRawImage;
    public CanvasGroup ui_TempAlphaImg;

    public IconAndStrData data;

    public bool isPlayIng = false;
    private int index;

    private float timeScale = 1;

    private RenderTexture tempTexture;

    public override void DoStart(GameObject obj, params object[] param)
    {
        this.AutoSetGoProperty(this, obj, param);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param.Length > 0 && param[0] is IconAndStrData)
        {
            data = param[0] as IconAndStrData;
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IconImage, data.IconName);
        }
    }

    public void showAni(int idx,RenderTexture texture)
    {
        index = idx;
        isPlayIng = true;
        ui_Content.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0;
        ui_TempAlphaImg.alpha = 0;

        // Tips are staggered by 0.2 seconds per index, so index 3 starts fading in after 0.6
        // seconds. The effect and the count-up start when the fade starts playing, and ani1
        // follows when the fade completes.
        float curDelayTime = index * 0.2f;
        Tweener tempTween = ui_Content.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.OutCubic).SetDelay(curDelayTime*timeScale);
        tempTween.OnPlay(delegate(){
            paly(texture);
            showRollNumAni();
        });
        tempTween.OnComplete(delegate()
        {
            ani1();
        });
    }

    private void ani1()
    {
        ui_Content.setScaleY(1);
        ui_Content.DOScaleY(0,0.5f).SetDelay(1).OnComplete(delegate()
        {
            ui_Content.gameObject.SetActive(false);
            isPlayIng = false;
            SingletonEx<CommonCtr>.Singleton.view.checkRollAddTip();
        });
    }

    private void showRollNumAni()
    {
        // ui_TempAlphaImg's alpha serves as a progress value, going from 0 to 1 in 0.7 seconds and
        // setting the shown number. With CurNum 100 and AddNum 50, alpha 0.5 shows 125, and the
        // end shows 150 followed by +50 in color.
        ui_TempAlphaImg.DOFade(1, 0.7f).SetEase(Ease.Linear).OnUpdate(delegate()
        {
            ui_NumText.text = string.Empty + (data.CurNum + (int)(data.AddNum * ui_TempAlphaImg.alpha));
        }).OnComplete(delegate()
        {
            ui_NumText.text = data.AddNum + data.CurNum + "  <color=#ffd964ff>+" + data.AddNum + "</color>";
        });
    }

    private void paly(RenderTexture texture)
    {
        // Without a supplied texture, a 256 by 256 temporary render texture is taken and
        // remembered, so destroy releases only textures this cell obtained. The effect name
        // includes index so that tips playing together get distinct keys, and destroy removes the
        // effect by the same key.
        if (texture == null)
        {
            texture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            texture.name = "RollAddNumTipRender";
            tempTexture = texture;
        }

        ui_TipRawImage.texture = texture;
        SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_shengwanghuode_" + index, ui_TipRawImage, "UIeffect_shengwanghuode");
    }

    public void destroy()
    {
        // DOKill(false) stops the tweens without completing them, so ani1 and the hide callback do
        // not run for a cell being destroyed.
        ui_TempAlphaImg.DOKill(false);
        ui_Content.gameObject.getOrAddComponent<CanvasGroup>().DOKill(false);
        ui_Content.DOKill(false);
        SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_shengwanghuode_" + index);
        if (tempTexture != null)
        {
            ui_TipRawImage.texture = null;
            RenderTexture.ReleaseTemporary(tempTexture);
            tempTexture = null;
        }
        DestroyImmediate(gameObject);
    }
}
