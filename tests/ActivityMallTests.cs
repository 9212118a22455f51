/*
 * Checks the activity, mall and month-card screens end to end. Each test feeds GameRun.Host a
 * script of newline-separated commands (click, wait, screen, set, type) and asserts on the printed
 * text, where each UI element's line reads path, tab, component, tab, text. Screens cuts that text
 * into one piece per listing, so a test can check the state after each step in order. Coins
 * matches the main city's coin label. Through the server alias, GameServer.Payment.SetPaid marks a
 * player name as paid before that player is created, and each test uses its own name.
 */
extern alias server;
using Xunit;

public class ActivityMallTests
{
    const string Activity = "UIRoot/ActivityView/";
    const string SignIn = Activity + "ContentScrollView/signinview/SignInScroll/Child0/SignInCell(Clone)/";
    const string Gift = Activity + "ContentScrollView/cdkview/";
    const string Charge = Activity + "ContentScrollView/ChargeView/";
    /// <summary>
    /// A notice line's prefix: a test appends the expected message to check what a refused or empty
    /// action showed.
    /// </summary>
    const string Notice = "UIRoot/CommonView/NotifyText\tText\t";
    const string Mall = "UIRoot/MallView/";
    const string Card = "UIRoot/MallCardView/";

    // Each screen listing of the output, from the first on (every listing starts with the common view).
    static string[] Screens(string output)
    {
        // Splits on the roll notifier's path, which opens each listing, and [1..] drops the text
        // before the first one: three screen commands give four pieces and an array of three. A
        // piece runs up to the next listing, so a line checked in screens[1] must come after the
        // second screen command.
        return output.Split("UIRoot/CommonView/RollNotifier/txtContent")[1..];
    }

    static void Coins(int coins, string screen)
    {
        // The label spans two lines: .* takes the rest of the label's line, since it stops at a
        // newline, and the count must follow on the next line in the colour tag, e.g.
        // <color=#8DD0FF>1100</color>.
        Assert.Matches(GameRun.MainCity + "GoldNum\tText\t.*\n<color=#8DD0FF>" + coins + "</color>", screen);
    }

    [Fact]
    public void SignInClaimsTodaysRewardAndShowsWhenLaterDaysCome()
    {
        // Opens the activity view and lists it, claims today's award and lists again, then sets
        // the sign-in scroll to 0 and lists a third time.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Sigrid", 1) +
            "click ActivityTip\nwait 1\nscreen\nclick GetButton\nwait 1\nscreen\nset SignInScroll 0\nscreen\n");
        string[] screens = Screens(output);
        Assert.Contains(Activity + "TitleText\tText\tDaily sign-in", screens[0]);
        Assert.Contains(SignIn + "SignInDays\tText\tDay 1", screens[0]);
        Assert.Contains(SignIn + "CurSignInPanel/AwardItem(Clone)/AwardNum\tText\t1000", screens[0]);
        Assert.Contains(SignIn + "GetButton\tButton", screens[0]);
        Assert.Contains(GameRun.MainCity + "ActivityNumTxt\tText\t1", screens[0]);
        // 1100 is day 1's 1000 coins on top of the 100 a new player has; the gift test's 600 = 500
        // + 100 agrees.
        Coins(1100, screens[1]);
        Assert.DoesNotContain(SignIn + "GetButton", screens[1]);
        // a day to come: its condition, no button
        Assert.Contains(SignIn + "SignInDays\tText\tDay 7", screens[2]);
        Assert.Contains(SignIn + "SignInConditionTxt\tText\tClaimable in 6 days", screens[2]);
        Assert.DoesNotContain(SignIn + "GetButton", screens[2]);
    }

    [Fact]
    public void GiftCodeGivesItsRewardOnceAndAnEmptyCodeIsAskedFor()
    {
        // Tab 5 is the gift code view. The first confirm has an empty field; then GIFT1 is typed
        // and confirmed, then confirmed once more.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Codex", 2) +
            "click ActivityTip\nwait 1\nclick TilteCellBg#5\nclick SDKSureBtn\nscreen\ntype InputFieldSearch GIFT1\nclick SDKSureBtn\nwait 1\nscreen\n" +
            "click SDKSureBtn\nscreen\n");
        string[] screens = Screens(output);
        Assert.Contains(Gift + "CDKTitle\tText\tGift code", screens[0]);
        Assert.Contains(Notice + "Please enter a gift code", screens[0]);
        Assert.Contains("NumTipItem_new(Clone)/ItemNum\tText\t500", screens[1]);
        Coins(600, screens[1]);
        // The second use of GIFT1 is refused and the coins stay at 600.
        Assert.Contains(Notice + "This code is invalid or already used", screens[2]);
        Coins(600, screens[2]);
    }

    [Fact]
    public void RechargeSpendingAndPrestigeAwardsShowTheTotalsAndAnAwardBelowItsLimitIsRefused()
    {
        // Tabs 2, 3 and 4 are the recharge, spending and prestige awards. On the spending tab,
        // GetButton is pressed with nothing spent.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Rhiannon", 3) +
            "click ActivityTip\nwait 1\nclick TilteCellBg#2\nscreen\nclick TilteCellBg#3\nclick GetButton\nscreen\nclick TilteCellBg#4\nwait 1\nscreen\n");
        string[] screens = Screens(output);
        Assert.Contains(Activity + "TitleText\tText\tRecharge awards", screens[0]);
        Assert.Contains("ChargeCell(Clone)/SignInConditionTxt\tText\tRecharged: 0/60", screens[0]);
        Assert.Contains(Charge + "SliderTxt1\tText\tRecharge 60 more diamonds for the next reward", screens[0]);
        Assert.Contains(Activity + "TitleText\tText\tSpending awards", screens[1]);
        Assert.Contains("ChargeCell(Clone)/SignInConditionTxt\tText\tSpent: 0/100", screens[1]);
        Assert.Contains(Notice + "Not enough diamonds spent for this reward yet", screens[1]);
        // the prestige race: the rank from ReqRank, its forces awards out of reach for a new player
        Assert.Contains(Activity + "TitleText\tText\tPrestige race", screens[2]);
        // Only the form of the red rank line is checked (a name, a colon and a number), not the
        // rank itself.
        Assert.Matches("<color=#ff0707>[^<]+: [0-9]+</color>", screens[2]);
        Assert.Contains("WeiwangConditionTxt(Clone)\tText\tForces reach 100", screens[2]);
        Assert.DoesNotContain("WeiWangAwardBg(Clone)/GetButton", screens[2]);
    }

    [Fact]
    public void SpendingPastATierLetsItBeClaimed()
    {
        // 110 diamonds with the sign-in's 10: the Barracks finished now (1) and two paid taxes (50 each) spend 101
        const string tree = "UIRoot/BuildingTreeView/", info = "UIRoot/BuildingInfoView/";
        const string tax = "click UIRoot/InteriorView/ShuishouPanel/ZhengshouButton\nwait 2\n";
        // Diamonds: 100 to start, as the mall test shows, plus the sign-in's 10 make 110; less 1 +
        // 50 + 50 spent, 9 remain.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Spender", 2) +
            "click ActivityTip\nwait 1\nclick GetButton\nwait 1\nclick " + Activity + "backButton\nwait 1\n" +
            "click MenuCitys\nwait 1\nclick " + tree + "BuildingPanel/60200/BuildingButton\nwait 1\nclick " + info + "ShengjiButton\nwait 1\n" +
            "click " + info + "ShengjiButton\nwait 1\nclick " + info + "BackButton\nwait 1\nclick " + tree + "BackButton\nwait 1\n" +
            "click MenuCommerce\nwait 2\n" + tax + tax + tax + "click UIRoot/InteriorView/BackButton\nwait 1\n" +
            "click ActivityTip\nwait 1\nclick TilteCellBg#3\nscreen\nclick GetButton\nwait 1\nscreen\n");
        string[] screens = Screens(output);
        Assert.Contains(GameRun.MainCity + "MoneyNum\tText\t9", screens[0]);
        Assert.Contains("ChargeCell(Clone)/SignInConditionTxt\tText\tSpent: 100/100", screens[0]);
        // The first tier reads 100/100 though 101 were spent, while the slider gives the real
        // total against the next tier: 101/500.
        Assert.Contains(Charge + "SliderTxt\tText\t101/500", screens[0]);
        Assert.Contains("NumTipItem_new(Clone)/ItemNum\tText\t2000", screens[1]);
        Coins(3400, screens[1]);
    }

    [Fact]
    public void WonTileRaisesThePrestige()
    {
        // the tile's guard row gives 10 prestige: the main interface's prestige (the player's forces)
        string output = BattleTests.MarchOnTheGuard("Victor", 10, (x, y) => "screen\n");
        // Checked on the whole output, so the line may appear in any listing.
        Assert.Contains(GameRun.MainCity + "PrestigeText\tText\tPrestige\n<color=#8DD0FF>10</color>", output);
    }

    [Fact]
    public void MallListsThePacksAndBuyingEndsUnpaidWithNothingCredited()
    {
        // SPCell#2 is the 60-diamond pack for 98. The player is not marked paid, so diamonds stay
        // at 100 after buying. LBTogBtn#2 opens the gift packs and LBImage#2 opens the second
        // pack's details.
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Mallory", 1) +
            "click MoneyBg\nwait 1\nscreen\nclick SPCell(Clone)#2\nwait 1\nscreen\nclick LBTogBtn#2\nscreen\nclick LBImage#2\nscreen\n");
        Assert.Contains(Mall + "TitleText\tText\tMall", output);
        Assert.Contains(Mall + "SPListContent/SPCell(Clone)/SPBuyNumTxt\tText\t60", output);
        Assert.Contains(Mall + "SPListContent/SPCell(Clone)/SPBuyBtnTxt\tText\t98", output);
        string[] screens = Screens(output);
        Assert.Contains(GameRun.MainCity + "MoneyNum\tText\t100", screens[1]);
        // the second gift pack's page, then its contents by name, with no discount and no limit
        Assert.Contains(Mall + "LBNameTxt\tText\tResource pack", screens[2]);
        Assert.Contains(Mall + "LBDetailPanel/PropContent/Cell0/Text\tText\tCoinX10000", screens[3]);
        Assert.Contains(Mall + "LBDetailPanel/PropContent/Cell1/Text\tText\tDiamondX300", screens[3]);
        // The discount text is empty: the element's line ends right after its last tab.
        Assert.Contains(Mall + "LBDetailPanel/DiscountText\tText\t\n", screens[3]);
        Assert.DoesNotContain("RemainCountText", screens[3]);
    }

    [Fact]
    public void PaidDiamondsCountTowardsTheRechargeAwards()
    {
        // Set before the player exists, so the 60-diamond pack bought below is credited and counts
        // towards the recharge awards.
        server::GameServer.Payment.SetPaid("Penelope", true);
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Penelope", 2) +
            "click MoneyBg\nwait 1\nclick SPCell(Clone)#2\nwait 1\nclick BackButton\n" +
            "click ActivityTip\nwait 1\nclick TilteCellBg#2\nscreen\nclick GetButton\nwait 1\nscreen\n");
        string[] screens = Screens(output);
        // 220 here, where the unpaid test stays at 100. Recharged 60/60 reaches the first tier,
        // whose 2000 coins make 2100 with the starting 100.
        Assert.Contains(GameRun.MainCity + "MoneyNum\tText\t220", screens[0]);
        Assert.Contains("ChargeCell(Clone)/SignInConditionTxt\tText\tRecharged: 60/60", screens[0]);
        Assert.Contains("NumTipItem_new(Clone)/ItemNum\tText\t2000", screens[1]);
        Coins(2100, screens[1]);
    }

    [Fact]
    public void PaidMonthCardGivesItsDiamondsOnceADay()
    {
        // Buying SPCell#1 takes diamonds from 100 to 400, and the card view's GetBtn then brings
        // them to 700.
        server::GameServer.Payment.SetPaid("Cardholder", true);
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Cardholder", 3) +
            "click MoneyBg\nwait 1\nclick SPCell(Clone)#1\nwait 1\nscreen\nclick GetBtn\nwait 1\nscreen\n" +
            "click SPCell(Clone)#1\nwait 1\nclick BackButton\nclick YuekaTip\nwait 1\nclick GetBtn\nwait 1\nscreen\n");
        string[] screens = Screens(output);
        Assert.Contains(Card + "PropNum\tText\t300", screens[0]);
        Assert.Contains(GameRun.MainCity + "MoneyNum\tText\t400", screens[0]);
        Assert.Contains(GameRun.MainCity + "MoneyNum\tText\t700", screens[1]);
        // A second purchase is refused, and a second claim through YuekaTip leaves diamonds at
        // 700.
        Assert.Contains(Notice + "This item cannot be bought now", screens[2]);
        Assert.Contains(Card + "PropNum\tText\t300", screens[2]);
        Assert.Contains(GameRun.MainCity + "MoneyNum\tText\t700", screens[2]);
    }
}
