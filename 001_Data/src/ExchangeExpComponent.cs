/*
 * Set up in DoStart, which passes go to AutoSetGoProperty and wires go's Button click to
 * onExchangeExp.
 */
using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// 兑换经验
/// </summary>
public class ExchangeExpComponent : ComponentEx
{
    public Text ui_ExpValue;
    public Text ui_zhuanhuanDes;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        go.GetComponent<Button>().onClick.AddListener(onExchangeExp);
    }

    void onExchangeExp()
    {
    }
}
