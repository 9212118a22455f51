/// <summary>
/// 当前角色的基本数值 (旧界面读取)
/// </summary>
public class CharacterService : SingletonTemplate<CharacterService>
{
    public long mRoleId;
    public string mToken;
    public string mName;
    /// <summary>
    /// Starts at 1 until something assigns the role's level.
    /// </summary>
    public int Level = 1;
    public int mFightPower;
    public int mEnergy;
    public int mPractice;
    public int mDiamond;
    public int mGold;
    public int mJingshi;

    public bool waitingQuitGame;
    /// <summary>
    /// Set by reqClientOver; nothing here clears it.
    /// </summary>
    public bool ServerInited;
    public bool needSync;

    public void clearNeedSync()
    {
        needSync = false;
    }

    /// <summary>
    /// 创建角色的流程在客户端结束
    /// </summary>
    public void reqClientOver()
    {
        // Only flips the local flag; no message is sent to the server here.
        ServerInited = true;
    }
}
