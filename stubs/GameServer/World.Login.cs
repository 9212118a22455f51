// Stand-in for the game's server: the login and profile state kept per player (notices announced, push switches).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public string NoticesAnnounced = string.Empty;
        // push notice switches the player changed, by their t_notify t_title
        public Dictionary<int, int> PushNotif = new Dictionary<int, int>();

        public List<Message.PushNotifItem> PushNotifList()
        {
            List<Message.PushNotifItem> list = new List<Message.PushNotifItem>();
            foreach (KeyValuePair<int, int> item in PushNotif) list.Add(new Message.PushNotifItem { cId = item.Key, isOpen = item.Value });
            return list;
        }
    }

    public partial class World
    {
        /// <summary>Players in rank order: power (forces), then prestige, then the earlier id.</summary>
        public List<Player> Ranked()
        {
            List<Player> list = new List<Player>(Players.Values);
            list.Sort((a, b) => a.Forces != b.Forces ? b.Forces.CompareTo(a.Forces)
                : a.Prestige.value != b.Prestige.value ? b.Prestige.value.CompareTo(a.Prestige.value) : a.UserId.CompareTo(b.UserId));
            return list;
        }
    }
}
