/*
 * Defines two states of the Main state machine. UpdateResState subscribes to the updater's
 * total-size, progress and done events before starting AppUpdater's check, so events raised during
 * check are caught, and it shows each event as a notice. When the update completes, it switches
 * Main to Login and opens the login view, and OnLeave removes the same handlers. CharacterState
 * plays the opening CG only when the app config's open_cg is 1.
 */
using UnityEngine;

/// <summary>
/// 更新资源状态: 启动时检查分包, 程序和资源更新, 显示进度; 更新完成后进入登录
/// </summary>
public class UpdateResState : State<Main>
{
    public override int GetStateId()
    {
        return (int)Main.EnumGameState.UpdateRes;
    }

    public override void OnEnter(object obj = null)
    {
        GlobalED.Singleton.ED.addListener(101205, onTotalSize);
        GlobalED.Singleton.ED.addListener(101204, onProgress);
        GlobalED.Singleton.ED.addListener(101207, onUpdateDone);
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(20017);
        AppUpdater.Singleton.check();
    }

    public override void OnLeave()
    {
        GlobalED.Singleton.ED.removeListener(101205, onTotalSize);
        GlobalED.Singleton.ED.removeListener(101204, onProgress);
        GlobalED.Singleton.ED.removeListener(101207, onUpdateDone);
    }

    void onTotalSize(BaseEvent evt)
    {
        // The payload must be a boxed int. It is divided by 1024 using integer division, so
        // 5,000,000 shows as 4882.
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(string.Format(BeanFactory.getLanguageContent(19801206), (int)evt.Data / 1024));
    }

    void onProgress(BaseEvent evt)
    {
        // The payload must be a boxed float fraction, shown as a rounded percent: 0.456 becomes
        // 46%.
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20017) + " " + Mathf.RoundToInt((float)evt.Data * 100) + "%");
    }

    void onUpdateDone(BaseEvent evt)
    {
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(20018);
        Main.Singleton.changeState(Main.EnumGameState.Login);
        SingletonEx<CommonCtr>.Singleton.view.EnterLogin();
    }
}

/// <summary>
/// 创建角色状态: 新玩家先看开场动画(appconfig open_cg), 看完或跳过后选择星球
/// </summary>
public class CharacterState : State<Main>
{
    public override int GetStateId()
    {
        return (int)Main.EnumGameState.Character;
    }

    public override void OnEnter(object obj = null)
    {
        if (AppConfigList.Current.open_cg == 1)
        {
            // OnEnd is set before the view is pushed, so it is already in place to pop the CGView
            // when playback ends.
            SingletonEx<StartCGContrl>.Singleton.Model.OnEnd = () => SingletonTemplate<UIMgr>.Singleton.PopView<CGView>();
            SingletonTemplate<UIMgr>.Singleton.PushView<CGView>();
        }
    }
}
