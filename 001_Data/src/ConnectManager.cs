/*
 * Owns the connection flow to the game server. connectToServer or reconnect starts a connect whose
 * callback only records success or failure. update, called each frame, turns that result into a
 * login or reconnect request, or into a connect-failed event. It then hands every received message
 * to Controller.dispatch, and on a lost link it closes the connection and, in the main game state,
 * reconnects. send serializes with protobuf, and while disconnected it queues messages for
 * sendPending to replay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 连接游戏服务器, 发送请求, 并在游戏线程(Main 的每帧 update)里分发收到的消息.
/// 连接成功后发登录请求; 游戏中断线则重连并发重连请求.
/// </summary>
public class ConnectManager : SingletonTemplate<ConnectManager>
{
    public bool isConnecting;

    string mHost;
    int mPort;
    bool mReconnect;
    volatile int mConnectResult;        // 0 等待, 1 成功, -1 失败
    List<object> mPending = new List<object>();

    public void connectToServer(string host, int port)
    {
        mHost = host;
        mPort = port;
        startConnect(false);
    }

    void startConnect(bool reconnect)
    {
        mReconnect = reconnect;
        isConnecting = true;
        mConnectResult = 0;
        // The callback only records the outcome; all follow-up happens in update on a later frame.
        SingletonTemplate<NetworkManager>.Singleton.connect(mHost, mPort, ok => mConnectResult = ok ? 1 : -1);
    }

    /// <summary>
    /// 断线后重新连接当前服务器, 连上后发重连请求
    /// </summary>
    public void reconnect()
    {
        // Ignored while a connect is in flight or before any host was given, so repeated loss
        // starts at most one attempt.
        if (isConnecting || string.IsNullOrEmpty(mHost))
        {
            return;
        }
        startConnect(true);
    }

    public void update(float deltaTime)
    {
        NetworkManager net = SingletonTemplate<NetworkManager>.Singleton;
        if (isConnecting && mConnectResult != 0)
        {
            // Clearing isConnecting means the result is acted on once, so later frames do not
            // resend the login.
            isConnecting = false;
            if (mConnectResult > 0)
            {
                if (mReconnect)
                {
                    SingletonEx<LoginMainCtr>.Singleton.reqReconnect();
                }
                else
                {
                    // A fresh connection logs in with the stored activation code, while a
                    // reconnect sends the reconnect request instead.
                    SingletonEx<LoginMainCtr>.Singleton.reqLogin(SingletonEx<LoginMainCtr>.Singleton.ActivationCode);
                }
            }
            else
            {
                SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventId.Net_ConnectFailed, null);
            }
        }

        RMessage msg;
        // Drains every waiting message this frame before checking for loss.
        while (net.tryReceive(out msg))
        {
            Controller.dispatch(msg);
        }

        if (net.isLost())
        {
            net.close();
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventId.Net_Disconnect, null);
            // Only the main game state reconnects automatically; in other states the disconnect
            // event is all that happens.
            if (Main.Singleton.CurrentState == Main.EnumGameState.Main)
            {
                reconnect();
            }
        }
    }

    /// <summary>
    /// 发送一条请求; 未连接时先留着, 重连成功后补发
    /// </summary>
    public void send(object msg)
    {
        int id = MsgIdMap.getId(msg.GetType());
        NetworkManager net = SingletonTemplate<NetworkManager>.Singleton;
        if (!net.isConnected())
        {
            // Queued for sendPending only during a reconnect or in the main state; otherwise the
            // message is discarded.
            if (mReconnect || Main.Singleton.CurrentState == Main.EnumGameState.Main)
            {
                mPending.Add(msg);
            }
            return;
        }
        byte[] body;
        using (MemoryStream ms = new MemoryStream())
        {
            ProtoBuf.Serializer.NonGeneric.Serialize(ms, msg);
            body = ms.ToArray();
        }
        // Locks the screen with this request's id; Controller.dispatch calls LockScreen(false,
        // ...) with each received message's id.
        SingletonEx<Common_SecCtr>.Singleton.LockScreen(true, id);
        net.send(id, body);
    }

    /// <summary>
    /// 重连成功后补发断线期间的请求
    /// </summary>
    public void sendPending()
    {
        // mReconnect is cleared first so replayed sends are not treated as a reconnect. The list
        // is swapped before the replay, so anything send re-queues lands in a fresh list rather
        // than the one being iterated.
        mReconnect = false;
        List<object> pending = mPending;
        mPending = new List<object>();
        foreach (object msg in pending)
        {
            send(msg);
        }
    }

    public string getServerIP()
    {
        return mHost;
    }

    public void stop()
    {
        isConnecting = false;
        mReconnect = false;
        // Pending messages are dropped here, so a later connection starts with none.
        mPending.Clear();
        SingletonTemplate<NetworkManager>.Singleton.close();
    }

    /// <summary>
    /// 断开并回到登录界面
    /// </summary>
    public void logout()
    {
        // The order is: stop the network, stop the sync timer, close the windows, switch to the
        // Login state, then show the login view.
        stop();
        SingletonEx<LoginMainCtr>.Singleton.stopSyncDataTimer();
        SingletonTemplate<UIMgr>.Singleton.closeAllWindow();
        Main.Singleton.changeState(Main.EnumGameState.Login);
        SingletonTemplate<UIMgr>.Singleton.ReplaceView<LoginMainView>();
    }

    public void quitGame()
    {
        stop();
        Application.Quit();
    }
}
