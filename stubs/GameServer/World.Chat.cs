// Stand-in for the game's server: the state of chat, mail, the black list, tasks and the chronicle, per player
// and for the world.
using System;
using System.Collections.Generic;
using Message;

namespace GameServer
{
    public partial class Player
    {
        // chat: what is left to send per channel today, and when the next line may go
        public Dictionary<ChannelType, ChannelInfo> Channels = new Dictionary<ChannelType, ChannelInfo>();
        public List<MailInfo> Mails = new List<MailInfo>();
        public Dictionary<long, Player> Blocked = new Dictionary<long, Player>();
        // the main-line tasks in hand (task id -> progress), and the tasks claimed
        public Dictionary<int, TaskInfo> Tasks;
        public HashSet<int> TasksDone = new HashSet<int>();
        public HashSet<int> ChroniclesClaimed = new HashSet<int>();
    }

    public partial class World
    {
        long nextMailId = 1;
        // the chronicle runs from the world's start; when each chapter (cId * 100 + planet) was reached
        public readonly long ChronicleStart = Now();
        public readonly Dictionary<int, long> ChronicleDone = new Dictionary<int, long>();

        public long NextMailId()
        {
            return nextMailId++;
        }
    }
}
