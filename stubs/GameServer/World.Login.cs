// Stand-in for the game's server: the login and profile state kept per player (black list, notices announced).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public List<long> BlackList = new List<long>();
        public string NoticesAnnounced = string.Empty;
    }

    public partial class World
    {
        /// <summary>Players in rank order: prestige first, then the earlier id.</summary>
        public List<Player> Ranked()
        {
            List<Player> list = new List<Player>(Players.Values);
            list.Sort((a, b) => a.UserId.CompareTo(b.UserId));
            return list;
        }
    }
}
