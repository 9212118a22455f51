/*
 * Shows a license text block. origin_Start accepts a LicTxtData as its first argument and copies
 * its string into ui_LicenseTxt and its size into this object's RectTransform sizeDelta. Any other
 * first argument is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class LicTxtData
{
    public Vector2 size;
    public string str;
}

public class LicTxtComp : ComponentEx
{
    public Text ui_LicenseTxt;

    public override void DoStart(UnityEngine.GameObject obj, params object[] param)
    {
        base.DoStart(obj, param);

        this.AutoSetGoProperty(this, obj, param);
    }
    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        //data解析
        if (data != null && data.Length > 0 && data[0] is LicTxtData)
        {
            LicTxtData licData = data[0] as LicTxtData;
            ui_LicenseTxt.text = licData.str;
            gameObject.transform.rectTransform().sizeDelta = licData.size;
        }

    }
}
