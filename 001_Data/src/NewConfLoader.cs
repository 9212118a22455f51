/// <summary>
/// Registers a handler for the config-update-check event once. The handler shows a single-button
/// dialog when CharacterService reports needSync. onUpdateEnd reloads configuration, game data and
/// the sensitive-word list, then clears the sync flag.
/// </summary>
public class NewConfLoader
{

    /// <summary>
    /// Ensures init adds the listener at most once.
    /// </summary>
    static bool inited = false;
    public static void init()
    {
        if(!inited)
        {
			inited = true;
			SingletonTemplate<GlobalED>.Singleton.ED.addListener((int)UIEventType.ConfigCheckUpdate, checkNewConf);
        }
    }

    /// <summary>
    /// evt defaults to null so the method can be called directly as well as from the event.
    /// </summary>
    public static void checkNewConf(BaseEvent evt=null)
    {
        if (SingletonTemplate<CharacterService>.Singleton.needSync)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(
                BeanFactory.getLanguageContent(20001),
                BeanFactory.getLanguageContent(10151),
                PopupBtnType.SingleBtn, 
                null, 
                onUpdate);
        }
    }

    static void onUpdate()
    {
		UnityEngine.Debug.LogError("TODO 更新abcd");
    }

    static void onUpdateEnd(BaseEvent evt)
    {
        // The listener is removed first so this runs once per registration. The data loaders run
        // between ConfLoader.init and kill, and the sync flag is cleared last.
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener((int)UIEventType.ResourceUpdate, onUpdateEnd);
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)UIEventType.ZDownInitCompoment, null);
        
        SingletonTemplate<ConfLoader>.Singleton.init("123456");
        Data.Containers.GameDataManager.Instance.loadAll();
        ToolsEx.loadSensitive();
        SingletonTemplate<ConfLoader>.Singleton.kill();

        SingletonTemplate<CharacterService>.Singleton.clearNeedSync();
    }
}
