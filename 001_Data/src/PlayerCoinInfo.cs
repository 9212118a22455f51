/// <summary>
/// Shows the player's three currency amounts from CharacterService and refreshes them whenever the
/// money-change event fires. Two buttons open the store with different index arguments. The
/// listener is added in Start and removed in OnDestroy.
/// </summary>
public class PlayerCoinInfo : BaseWindowBehavior
{
    public UnityEngine.UI.Text TxtGouyu;
    public UnityEngine.UI.Button BtnGouyu;
    public UnityEngine.UI.Text TxtJinbi;
    public UnityEngine.UI.Button BtnJinbi;
    public UnityEngine.UI.Text TxtXueShi;

    void Start()
    {
        // Called once directly so the labels show current values before any change event arrives.
        refresh();
        SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)UIEventType.MzMyMonyChange, refresh);

        // Existing listeners are cleared first so a click runs only this handler, including any
        // wired up beforehand.
        BtnGouyu.onClick.RemoveAllListeners();
        BtnGouyu.onClick.AddListener(onGouyu);

        BtnJinbi.onClick.RemoveAllListeners();
        BtnJinbi.onClick.AddListener(onJinbi);
    }

    void refresh(BaseEvent evt=null){
        // Each label is optional; a missing one is skipped.
        if (TxtGouyu != null)
        {
            TxtGouyu.text = SingletonTemplate<CharacterService>.Singleton.mDiamond.ToString();
        }

        if (TxtJinbi != null)
        {
            TxtJinbi.text = SingletonTemplate<CharacterService>.Singleton.mGold.ToString();
        }

        if (TxtXueShi != null)
        {
            TxtXueShi.text = SingletonTemplate<CharacterService>.Singleton.mJingshi.ToString();
        }
    }

    private void onGouyu()
    {
        // The store is opened with index 0 here and 2 for the other button.
        GameStoreCaller.openStore(null, 0);
    }

    private void onJinbi()
    {
        GameStoreCaller.openStore(null, 2);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)UIEventType.MzMyMonyChange, refresh);
    }

    public void onHelp()
    {

    }
}
