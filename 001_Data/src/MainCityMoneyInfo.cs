/*
 * Shows the player's gold and diamond totals, and opens the matching charge-mall page from the add
 * buttons. Start subscribes to property changes and draws once immediately; OnDestroy removes that
 * listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainCityMoneyInfo : BaseBehaviour
{
    public Text TxtCoin;
    public Text TxtCrystal;

    void Start()
    {
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)EventDefine.ePlayerPropertyChange, onPlayerPropertyChange);
        onPlayerPropertyChange();
    }

    /// <summary>
    /// The null default lets Start call it directly and also lets it serve as the event handler.
    /// </summary>
    void onPlayerPropertyChange(BaseEvent evt = null)
    {
        TxtCoin.text = SingletonTemplate<CharacterService>.Singleton.mGold.ToString();
        TxtCrystal.text = SingletonTemplate<CharacterService>.Singleton.mDiamond.ToString();
    }

    void OnDestroy()
    {
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)EventDefine.ePlayerPropertyChange, onPlayerPropertyChange);
    }

    public void OnAddCoin()
    {
        GameStoreCaller.openStore(null, (int)ChargeMall.ChargeMall_COIN);
    }

    public void OnAddCrystal()
    {
        GameStoreCaller.openStore(null, (int)ChargeMall.ChargeMall_DIAMOND);
    }
}
