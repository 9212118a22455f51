// Stand-in for the game's server: GM commands, logged as received; "addres N" adds N of each resource, up to the
// warehouse, and N coin.
using System;
using Message;

namespace GameServer
{
    public partial class Session
    {
        void On(ReqGm req)
        {
            Console.WriteLine("GM command from " + (player == null ? "nobody" : player.Name) + ": " + req.command);
            string[] words = req.command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int amount;
            if (player == null || words.Length != 2 || words[0] != "addres" || !int.TryParse(words[1], out amount)) return;
            player.Produce(World.Now());
            int cap = player.Effect(Player.Warehouse);
            player.Steel = Math.Min(cap, player.Steel + amount);
            player.Crystal = Math.Min(cap, player.Crystal + amount);
            player.H = Math.Min(cap, player.H + amount);
            player.Water = Math.Min(cap, player.Water + amount);
            player.Coin += amount;
            Send(player.Resources());
        }
    }
}
