// Stand-in for the game's server: listens on the address and port named by the game's server-list
// setting (the game's ServerIndexConfig.bytes) and answers each client on its own thread.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Program
    {
        // Usage: GameServer [PORT | PATH-TO-ServerIndexConfig]
        // Without an argument it reads the game's shipped ServerIndexConfig.bytes, copied beside the program.
        public static void Main(string[] args)
        {
            string arg = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "ServerIndexConfig.bytes");
            string host;
            int port;
            if (int.TryParse(arg, out port))
            {
                host = "127.0.0.1";
            }
            else
            {
                JToken server = JObject.Parse(File.ReadAllText(arg))["ServerList"]["ServerLists"][0];
                host = (string)server["ServerUrl"];
                port = (int)server["Port"];
            }
            World world = new World();
            TcpListener listener = new TcpListener(IPAddress.Parse(host), port);
            listener.Start();
            Console.WriteLine("GameServer listening on " + host + ":" + port);
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(100);
                    lock (world) world.RunDue();
                }
            }) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(world, client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(World world, TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            Session session = new Session(world, stream);
            Console.WriteLine("client connected " + client.Client.RemoteEndPoint);
            try
            {
                int id;
                byte[] body;
                while (Wire.Read(stream, out id, out body))
                {
                    Type t = Wire.TypeOf(id);
                    if (t == null)
                    {
                        Console.WriteLine("unknown message id " + id);
                        continue;
                    }
                    object req = Wire.Decode(t, body);
                    lock (world)
                    {
                        session.Handle(req);
                    }
                }
            }
            catch (IOException)
            {
            }
            lock (world) session.Closed();
            Console.WriteLine("client closed");
            client.Close();
        }
    }
}
