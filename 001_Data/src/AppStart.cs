using UnityEngine;

// The MonoBehaviour that the game's first scene holds: it starts the game.
public class AppStart : MonoBehaviour
{
    void Start()
    {
        // 先加载热更代码, 调用热更部分后再开始游戏
        IOTools.Init();
        ILMgr.Init(() =>
        {
            ILMgr.InvokeMember("DebugLogger", "test", ILMgr.Instantiate("DebugLogger"));
            GameMain.Start(this);
        });
    }
}
