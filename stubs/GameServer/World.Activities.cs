// Stand-in for the game's server: what it keeps for the activities, gift codes, the mall and the month card, and
// the payment provider it asks whether an order was paid.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public long ActivityStart = World.Now();        // the activities run from the player's start
        public long SignInFirstDay = -1;                // the day of the first sign-in (days since 1970)
        public readonly Dictionary<int, HashSet<int>> ClaimedAwards = new Dictionary<int, HashSet<int>>();
        public int Recharged, TokenSpent;               // diamonds bought with payments, diamonds spent
        public readonly Dictionary<string, int> PayCounts = new Dictionary<string, int>();
        public string CardProductId;                    // the month card bought, its end and the day last claimed
        public long CardEnd, CardClaimedDay = -1;

        /// <summary>Takes diamonds the player spends; they count towards the spending awards.</summary>
        public void Spend(int tokens)
        {
            Token -= tokens;
            TokenSpent += tokens;
        }

        public bool Claimed(int activityId, int awardId)
        {
            HashSet<int> ids;
            return ClaimedAwards.TryGetValue(activityId, out ids) && ids.Contains(awardId);
        }

        public void Claim(int activityId, int awardId)
        {
            if (!ClaimedAwards.ContainsKey(activityId)) ClaimedAwards[activityId] = new HashSet<int>();
            ClaimedAwards[activityId].Add(awardId);
        }
    }

    public partial class World
    {
        public const int SignInActivity = 5, PrestigeRank = 1, PrestigeAwards = 2, FirstRecharge = 6, LastRecharge = 13, CdkTab = 14;
        public const long Day = 24L * 3600 * 1000;

        /// <summary>The gift codes and the t_Reward row each gives.</summary>
        public static readonly Dictionary<string, int> GiftCodes = new Dictionary<string, int> { { "GIFT1", 21 }, { "WELCOME", 1 } };

        public static long Today()
        {
            return Now() / Day;
        }

        long nextOrderId = 1;
        /// <summary>Orders placed and not yet delivered: order id -> (player, product id).</summary>
        public readonly Dictionary<long, Tuple<Player, string>> Orders = new Dictionary<long, Tuple<Player, string>>();

        public long NewOrder(Player p, string productId)
        {
            long id = nextOrderId++;
            Orders[id] = Tuple.Create(p, productId);
            return id;
        }
    }

    /// <summary>Stand-in for the payment provider the server checks an order with: nothing is paid, unless a test
    /// itself marks a player as paying.</summary>
    public static class Payment
    {
        static readonly HashSet<string> paying = new HashSet<string>();

        public static void SetPaid(string playerName, bool paid)
        {
            lock (paying)
            {
                if (paid) paying.Add(playerName); else paying.Remove(playerName);
            }
        }

        public static bool Paid(Player p)
        {
            lock (paying) return paying.Contains(p.Name);
        }
    }
}
