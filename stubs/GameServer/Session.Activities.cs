// Stand-in for the game's server: the activities (sign-in, recharge and spending awards, prestige), gift codes, the
// mall and the month card.
using System;
using System.Collections.Generic;
using Data.Beans;
using Message;

namespace GameServer
{
    public partial class Session
    {
        const int CannotClaim = 19818070;
        const int CodeRefused = 19801087;
        const int NotForSale = 12640006;

        // After the player info: the current activities (the red dot; the main interface has started by then, so the
        // sign-in view does not open by itself) and a running month card (claimable, it opens by itself).
        void SendActivitiesAtLogin()
        {
            Player p = player;
            AcityListNotice list = new AcityListNotice { type = DataHandleType.add };
            list.activityList.AddRange(Activities(p));
            Send(list);
            if (p.CardEnd > World.Now()) Send(CardNotice(p));
        }

        void On(ReqAcityList req)
        {
            Player p = player;
            if (p == null) return;
            // the client clears its list before this answer, so it carries every current activity
            AcityListNotice res = new AcityListNotice { type = DataHandleType.add };
            res.activityList.AddRange(Activities(p));
            Send(res);
        }

        List<Activity> Activities(Player p)
        {
            List<Activity> list = new List<Activity>();
            foreach (int id in Tables.Map<t_activityBean>().Keys)
            {
                if (id != World.CdkTab) list.Add(Activity(p, id));   // the gift code tab is the client's own
            }
            return list;
        }

        static Activity Activity(Player p, int id)
        {
            t_activityBean row = Tables.Map<t_activityBean>()[id];
            Activity a = new Activity { activityId = id, endTime = p.ActivityStart + row.endTime * World.Day };
            if (id == World.SignInActivity)
            {
                if (p.SignInFirstDay < 0) p.SignInFirstDay = World.Today();
                a.curTrun = 1;
                int last = 0;
                foreach (t_sign_rewardBean day in Tables.Map<t_sign_rewardBean>().Values)
                {
                    if (day.round != a.curTrun) continue;
                    a.awardInfo.Add(new AwardInfo { awardId = day.t_id, status = p.Claimed(id, day.t_id) ? 1 : 0 });
                    last = Math.Max(last, day.days);
                }
                a.gotDays = (int)Math.Min(last, World.Today() - p.SignInFirstDay + 1);
            }
            else if (id == World.PrestigeAwards)
            {
                t_event_rank_rewardBean awards = RankReward(id);
                foreach (string sign in awards.sign.Split(';'))
                {
                    a.awardInfo.Add(new AwardInfo { awardId = int.Parse(sign), status = p.Claimed(id, int.Parse(sign)) ? 1 : 0 });
                }
                a.oldForces = p.OldMaxForces;
            }
            else if (id >= World.FirstRecharge && id <= World.LastRecharge && RankReward(id) != null)
            {
                // recharge (even ids and 13) or spending awards: the tiers of its t_event_rank_reward row
                t_event_rank_rewardBean tiers = RankReward(id);
                RechargeActivity r = new RechargeActivity
                {
                    userRechargeNum = Recharge(id) ? p.Recharged : p.TokenSpent,
                    activitySTime = p.ActivityStart, activityETime = a.endTime,
                };
                string[] signs = tiers.sign.Split(';'), targets = tiers.target.Split(';'), rewards = tiers.taskReward.Split(';');
                for (int i = 0; i < signs.Length; i++)
                {
                    rechargeActAwardData award = new rechargeActAwardData
                    {
                        awardId = int.Parse(signs[i]), limitNum = int.Parse(targets[i]),
                        status = p.Claimed(id, int.Parse(signs[i])) ? 1 : 0,
                    };
                    award.props.AddRange(Props(Tables.Map<t_RewardBean>()[int.Parse(rewards[i])].reward));
                    r.awardList.Add(award);
                }
                a.rechargeActivity = r;
            }
            return a;
        }

        static bool Recharge(int activityId)
        {
            return activityId % 2 == 0 || activityId == World.LastRecharge;
        }

        static t_event_rank_rewardBean RankReward(int eventId)
        {
            foreach (t_event_rank_rewardBean row in Tables.Map<t_event_rank_rewardBean>().Values)
            {
                if (row.eventId == eventId) return row;
            }
            return null;
        }

        // The t_Reward row an award gives, or 0 while it cannot be claimed.
        static int AwardReward(Player p, int activityId, int awardId)
        {
            if (p.Claimed(activityId, awardId) || !Tables.Map<t_activityBean>().ContainsKey(activityId)) return 0;
            if (activityId == World.SignInActivity)
            {
                t_sign_rewardBean day;
                Activity a = Activity(p, activityId);
                if (!Tables.Map<t_sign_rewardBean>().TryGetValue(awardId, out day) || day.round != a.curTrun || day.days != a.gotDays) return 0;
                return int.Parse(day.reward);
            }
            t_event_rank_rewardBean tiers = RankReward(activityId);
            if (tiers == null || activityId != World.PrestigeAwards && (activityId < World.FirstRecharge || activityId > World.LastRecharge)) return 0;
            string[] signs = tiers.sign.Split(';'), targets = tiers.target.Split(';'), rewards = tiers.taskReward.Split(';');
            int i = Array.IndexOf(signs, awardId.ToString());
            if (i < 0) return 0;
            int total = activityId == World.PrestigeAwards ? p.OldMaxForces : Recharge(activityId) ? p.Recharged : p.TokenSpent;
            return total >= int.Parse(targets[i].Split('+')[0]) ? int.Parse(rewards[i]) : 0;
        }

        void On(ReqGetAward req)
        {
            Player p = player;
            if (p == null) return;
            int reward = AwardReward(p, req.activityId, req.awardId);
            if (reward == 0)
            {
                Refuse(CannotClaim);
                return;
            }
            p.Claim(req.activityId, req.awardId);
            AcityListNotice changed = new AcityListNotice { type = DataHandleType.modify };
            changed.activityList.Add(Activity(p, req.activityId));
            Send(changed);
            GiveAward(Props(Tables.Map<t_RewardBean>()[reward].reward));
        }

        void On(ReqUseCDKey req)
        {
            Player p = player;
            if (p == null) return;
            int reward;
            if (req.cdkey == null || !World.GiftCodes.TryGetValue(req.cdkey, out reward) || !p.UsedCdKeys.Add(req.cdkey))
            {
                Send(new ResUseCDKey { res = CodeRefused });
                return;
            }
            ResUseCDKey res = new ResUseCDKey { res = 0 };
            res.awards.Add(new AwardInfo { awardId = reward, status = 1 });
            Send(res);
            GiveAward(Props(Tables.Map<t_RewardBean>()[reward].reward));
        }

        // ---- mall

        void On(ReqProductList req)
        {
            Player p = player;
            if (p == null) return;
            ResProductList res = new ResProductList { res = 0 };
            foreach (t_payBean pay in Tables.Map<t_payBean>().Values)
            {
                bool cardRunning = pay.type == 1 && p.CardEnd > World.Now();
                res.products.Add(new ProductInfo
                {
                    productId = pay.t_id.ToString(), status = cardRunning ? 1 : 0, payCount = PayCount(p, pay.t_id.ToString()),
                    workTime = cardRunning ? p.CardEnd : -1,
                });
            }
            foreach (t_package_priceBean pack in Tables.Map<t_package_priceBean>().Values)
            {
                GiftInfo gift = new GiftInfo
                {
                    productId = pack.t_id.ToString(), gId = pack.t_id, gType = 1, imgName = "gift_" + pack.t_id,
                    disCount = string.Empty, remainTime = p.ActivityStart + 7 * World.Day, payLimit = -1,
                    payCount = PayCount(p, "gift" + pack.t_id), remainCount = -1, giftName = GiftName + pack.t_id,
                };
                gift.propList.AddRange(Props(Tables.Map<t_RewardBean>()[GiftReward + pack.t_id].reward));
                res.giftBag.Add(gift);
            }
            Send(res);
        }

        const int GiftName = 12620010, GiftReward = 30;     // a gift pack's name and contents by its t_package_price id

        static int PayCount(Player p, string key)
        {
            int n;
            return p.PayCounts.TryGetValue(key, out n) ? n : 0;
        }

        void On(ReqPayItem req)
        {
            Player p = player;
            if (p == null) return;
            int id;
            bool known = int.TryParse(req.productId, out id) &&
                         (req.type == 2 ? Tables.Map<t_package_priceBean>().ContainsKey(id) : Tables.Map<t_payBean>().ContainsKey(id));
            if (!known || req.type != 2 && Tables.Map<t_payBean>()[id].type == 1 && p.CardEnd > World.Now())
            {
                Send(new ResPayItem { res = NotForSale, productId = req.productId ?? string.Empty, extInfo = string.Empty });
                return;
            }
            long order = world.NewOrder(p, req.type == 2 ? "gift" + id : req.productId);
            Send(new ResPayItem { res = 0, productId = req.productId, extInfo = string.Empty, orderId = order });
        }

        // The store reports an order's outcome (its order id); the provider tells whether it was paid.
        void On(ReqDeliverGoodsFB req)
        {
            Player p = player;
            long orderId;
            Tuple<Player, string> order;
            Send(new ResDeliverGoodsFB());
            if (p == null || !long.TryParse(req.result, out orderId) || !world.Orders.TryGetValue(orderId, out order) || order.Item1 != p) return;
            if (!Payment.Paid(p)) return;
            world.Orders.Remove(orderId);
            Deliver(p, order.Item2);
        }

        void Deliver(Player p, string product)
        {
            int count = PayCount(p, product);
            p.PayCounts[product] = count + 1;
            if (product.StartsWith("gift"))
            {
                GiveAward(Props(Tables.Map<t_RewardBean>()[GiftReward + int.Parse(product.Substring(4))].reward));
            }
            else
            {
                t_payBean pay = Tables.Map<t_payBean>()[int.Parse(product)];
                int diamonds = pay.type == 1 ? pay.firstgift : pay.diamond + (count > 0 ? pay.nextgift : pay.firstgift);
                p.Token += diamonds;
                p.Recharged += pay.type == 1 ? pay.firstgift : pay.diamond;
                if (pay.type == 1)
                {
                    p.CardProductId = product;
                    p.CardEnd = World.Now() + 30 * World.Day;
                    p.CardClaimedDay = -1;
                    Send(CardNotice(p));
                }
                Send(p.Resources());
            }
            AcityListNotice changed = new AcityListNotice { type = DataHandleType.modify };
            foreach (Activity a in Activities(p))
            {
                if (a.rechargeActivity != null) changed.activityList.Add(a);
            }
            Send(changed);
            Send(new BuyResultNotice { res = 0 });
        }

        // ---- month card

        static MallCardNotice CardNotice(Player p)
        {
            int type = p.CardEnd <= World.Now() ? 0 : p.CardClaimedDay == World.Today() ? 2 : 1;
            return new MallCardNotice { info = new MallCardInfo { type = type, productId = p.CardProductId ?? string.Empty, remainTime = p.CardEnd } };
        }

        void On(ReqGetMallCardAward req)
        {
            Player p = player;
            if (p == null) return;
            if (p.CardEnd <= World.Now() || req.productId != p.CardProductId || p.CardClaimedDay == World.Today())
            {
                Refuse(CannotClaim);
                return;
            }
            p.CardClaimedDay = World.Today();
            Send(CardNotice(p));
            t_payBean pay = Tables.Map<t_payBean>()[int.Parse(p.CardProductId)];
            GiveAward(new List<PropItemInfo> { new PropItemInfo { id = 6, num = pay.diamond } });
            // the next day's diamonds are claimable from midnight on
            world.At((World.Today() + 1) * World.Day, () => Push(p, CardNotice(p)));
        }
    }
}
