/*
 * Runs a single TCP connection. connect starts a background thread that connects, reports through
 * done, and then reads frames into a concurrent queue. The game thread drains that queue with
 * tryReceive. Every connect and every close increments a generation counter, so a thread from a
 * replaced connection can detect that and close only its own client. send frames messages on the
 * caller's thread and writes them under a lock.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// 与游戏服务器的 TCP 连接.
/// 每条消息的帧: 4 字节长度(大端, 不含自身) + 4 字节消息号(大端) + protobuf 消息体.
/// 连接和接收在后台线程进行, 收到的消息排队, 由游戏线程取出.
/// </summary>
public class NetworkManager : SingletonTemplate<NetworkManager>
{
    TcpClient mClient;
    NetworkStream mStream;
    readonly object mSendLock = new object();
    readonly ConcurrentQueue<RMessage> mReceived = new ConcurrentQueue<RMessage>();
    volatile bool mConnected;
    volatile bool mLost;
    int mGeneration;

    public string Host { get; private set; }

    public bool isConnected()
    {
        return mConnected;
    }

    /// <summary>
    /// 连接断开且不是本端主动关闭
    /// </summary>
    public bool isLost()
    {
        return mLost;
    }

    /// <summary>
    /// 在后台线程连接, 结束后在后台线程回调 done(是否成功)
    /// </summary>
    public void connect(string host, int port, Action<bool> done)
    {
        // Closing first discards the state and any queued messages left from the previous
        // connection.
        close();
        Host = host;
        int generation = Interlocked.Increment(ref mGeneration);
        TcpClient client = new TcpClient();
        mClient = client;
        new Thread(() =>
        {
            try
            {
                client.NoDelay = true;
                client.Connect(host, port);
            }
            catch (Exception e)
            {
                Logger.err("Network connect failed: " + e.Message);
                // done(false) is called on the background thread, even if a newer connect or a
                // close has already replaced this attempt.
                done(false);
                return;
            }
            // If a close or a newer connect happened during the blocking Connect, this client is
            // stale, so it is closed and done is not called.
            if (generation != mGeneration)
            {
                client.Close();
                return;
            }
            mStream = client.GetStream();
            mLost = false;
            mConnected = true;
            done(true);
            receiveLoop(client, mStream, generation);
        }) { IsBackground = true, Name = "NetworkReceive" }.Start();
    }

    void receiveLoop(TcpClient client, NetworkStream stream, int generation)
    {
        byte[] head = new byte[8];
        try
        {
            while (true)
            {
                readFully(stream, head, 8);
                // Big-endian: the bytes 00 00 00 0A give len 10, which is the 4-byte id plus a
                // 6-byte body.
                int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                int id = (head[4] << 24) | (head[5] << 16) | (head[6] << 8) | head[7];
                byte[] body = new byte[len - 4];
                readFully(stream, body, body.Length);
                mReceived.Enqueue(new RMessage(id, body));
            }
        }
        catch (Exception e)
        {
            // close() also makes the blocked Read throw; the generation check keeps that from
            // being reported as a lost connection.
            if (generation == mGeneration && mConnected)
            {
                Logger.err("Network connection lost: " + e.Message);
                mConnected = false;
                mLost = true;
            }
            client.Close();
        }
    }

    static void readFully(Stream stream, byte[] buf, int count)
    {
        int read = 0;
        while (read < count)
        {
            // Read may return fewer bytes than requested, so the loop continues until count is
            // reached; a return of zero means the peer closed.
            int n = stream.Read(buf, read, count - read);
            if (n <= 0)
            {
                throw new EndOfStreamException("closed by server");
            }
            read += n;
        }
    }

    public bool send(int id, byte[] body)
    {
        if (!mConnected)
        {
            return false;
        }
        byte[] frame = new byte[8 + body.Length];
        // The length includes the id, so a 6-byte body is sent with len 10, which matches the len
        // - 4 used in receiveLoop.
        int len = body.Length + 4;
        frame[0] = (byte)(len >> 24); frame[1] = (byte)(len >> 16); frame[2] = (byte)(len >> 8); frame[3] = (byte)len;
        frame[4] = (byte)(id >> 24); frame[5] = (byte)(id >> 16); frame[6] = (byte)(id >> 8); frame[7] = (byte)id;
        Buffer.BlockCopy(body, 0, frame, 8, body.Length);
        try
        {
            // The lock keeps frames written from different threads from interleaving in the
            // stream.
            lock (mSendLock)
            {
                mStream.Write(frame, 0, frame.Length);
            }
            return true;
        }
        catch (Exception e)
        {
            Logger.err("Network send failed: " + e.Message);
            mConnected = false;
            mLost = true;
            return false;
        }
    }

    public bool tryReceive(out RMessage msg)
    {
        return mReceived.TryDequeue(out msg);
    }

    public void close()
    {
        Interlocked.Increment(ref mGeneration);
        mConnected = false;
        mLost = false;
        if (mClient != null)
        {
            mClient.Close();
            mClient = null;
        }
        mStream = null;
        RMessage dropped;
        // Queued messages are drained so nothing from the closed connection reaches the game
        // thread.
        while (mReceived.TryDequeue(out dropped)) { }
    }
}
