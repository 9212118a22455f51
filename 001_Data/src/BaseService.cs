/*
 * Base for services that talk to the server. The constructor calls the virtual initService, so a
 * subclass registers its message handlers when its singleton is created. Handlers are keyed by the
 * message type M through Controller, and outgoing messages go to the ConnectManager singleton.
 */
using System;

/// <summary>
/// 服务: 初始化一次
/// </summary>
public interface IService
{
    void init();
}

/// <summary>
/// 处理客户端内部消息的服务
/// </summary>
public interface IServiceHandler : IService
{
}

/// <summary>
/// 与服务器通信的服务基类: 单例, 创建时登记它要接收的服务器消息
/// </summary>
public class BaseService<T> : SingletonTemplate<T> where T : BaseService<T>, new()
{
    public BaseService()
    {
        initService();
    }

    public virtual void initService()
    {
    }

    public void addMsgReceiver<M>(Action<RMessage> handler)
    {
        Controller.addReceiver(typeof(M), handler);
    }

    public void removeMsgReceiver<M>(Action<RMessage> handler)
    {
        Controller.removeReceiver(typeof(M), handler);
    }

    public void sendMessage<M>(M msg)
    {
        SingletonTemplate<ConnectManager>.Singleton.send(msg);
    }
}

/// <summary>
/// 标记处理服务器消息的方法
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class NetMethordAttribute : Attribute
{
}
