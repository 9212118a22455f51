/*
 * Runs scripted client sessions for soldier upgrades and tech, drafting, heroes, recruiting, the
 * hero catalogue and the skill pool, and checks the dumped widget lines. Play sends a new player
 * and its whole script through one Host call without a data folder, so each test plays in a single
 * run from the same starting stock. Notify and Popup end in "\tText\t", so a message appended to
 * them forms a whole dump line. Single dumps are picked out with GameRun.Screens, where index 1 is
 * the first dump, or by splitting on a title line.
 */
using System.Text.RegularExpressions;
using Xunit;

public class SoldierHeroSkillTests
{
    const string Soldier = "UIRoot/SoldierMianView/";
    const string Tech = "UIRoot/SoldierTechView/";
    const string HeroInfo = "UIRoot/HeroInfoView/";
    const string Recruit = "UIRoot/RecruitHeroView/";
    const string SkillMain = "UIRoot/SkillMainView/";
    const string Detail = "UIRoot/CommonView/Panel/secondPopView(Clone)/contentView/SkillDetailView/";
    const string SkillCell = "skillListContent/skillCategoryContent/skillCategoryItem(Clone)/skillContent/skillCell(Clone)/";
    const string Notify = "UIRoot/CommonView/NotifyText\tText\t";
    const string Popup = "UIRoot/CommonView/Panel/thirdPopView(Clone)/contentText\tText\t";

    // A new player (Assault T1 soldiers, heroes Ryan and Ava, coin 100, skill exp 150) runs these commands; names
    // of their own, as all tests share one server.
    static string Play(string name, string commands)
    {
        // The "Sh" prefix sets these players apart from those the other classes make, so "Sam"
        // plays as "ShSam".
        return GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Sh" + name, 2) + commands);
    }

    [Fact]
    public void SoldierUpgradeEndsAtItsTimeWithATechPointThenCoinRunsShort()
    {
        // One upgrade is started and dumped two seconds in while it runs. It is dumped again five
        // seconds later when done, and then a second upgrade is tried.
        string output = Play("Sam", "click MenuSoldier\nwait 2\nclick " + Soldier + "Btn\nwait 2\nscreen\nwait 5\nscreen\n" +
            "click " + Soldier + "Btn\nwait 1\nscreen\n");
        // The level sits inside the white color tag with any non-digit text around it, so the
        // pattern pins the digit 1 before the upgrade and 2 after it without fixing the wording.
        Assert.Matches(Soldier + "SoldierNameTxt\tText\tAssault T1: <color=#FFFFFF>[^<0-9]*1[^<0-9]*</color>", output);
        // Two seconds after the start the timer still shows one to four seconds, so the upgrade
        // has not ended early.
        Assert.Matches(Soldier + "TimePercentTxt\tText\t00:00:0[1-4]", output);
        Assert.Matches(Soldier + "SoldierNameTxt\tText\tAssault T1: <color=#FFFFFF>[^<0-9]*2[^<0-9]*</color>", output);
        // The finished upgrade gives one tech point, and the second upgrade is refused for want of
        // coin.
        Assert.Contains(Soldier + "TechPointTxt\tText\tTech points: 1", output);
        Assert.Contains(Notify + "Not enough coin", output);
    }

    [Fact]
    public void SoldierTechTakesTheTechPointTheUpgradeGaveAndAResetReturnsIt()
    {
        // The script has four phases. It opens the tech view and leaves it, then tries a tech with
        // no points. Next it waits seven seconds for a soldier upgrade to earn a point and spends
        // it. Last it confirms and resets.
        string output = Play("Tess", "click MenuSoldier\nwait 2\nclick TechBtn\nwait 2\nclick " + Tech + "BackButton\nwait 1\nscreen\n" +
            "click TechBtn\nwait 2\nclick TechIcon\nclick UpdateBtn\nwait 1\nscreen\n" +
            "click " + Tech + "BackButton\nwait 1\nclick " + Soldier + "Btn\nwait 7\nclick TechBtn\nwait 2\nclick TechIcon\nclick UpdateBtn\nwait 2\nscreen\n" +
            "click " + Tech + "okButton\nwait 1\nclick ResetBtn\nwait 2\nscreen\n");
        Assert.Contains(Notify + "Not enough tech points", output);
        // With the one point from the upgrade the tech reaches 1/1 and the points drop to 0; the
        // reset then leaves two resets.
        Assert.Contains(Tech + "TreeContent/TechCell(Clone)/LvTxt\tText\t<color=#FFFFFF>1</color>/1", output);
        Assert.Contains(Tech + "title1\tText\tTech points: 0", output);
        Assert.Contains(Tech + "ResetTip1\tText\t2 left", output);
        // a freshly opened tech view closes
        int first = output.IndexOf("UIRoot/CommonView/NotifyText");
        // IndexOf from first + 1 finds the next NotifyText line, and the span between the two must
        // hold no tech view path. If no second line exists, IndexOf gives -1 and Substring throws.
        Assert.DoesNotContain(Tech, output.Substring(first, output.IndexOf("UIRoot/CommonView/NotifyText", first + 1) - first));
    }

    [Fact]
    public void DraftRunsUntilItsTimeAndTheSoldiersJoinTheSquad()
    {
        const string Draft = "UIRoot/DraftSoldierView/PanelSquadContent/PanelSquadCell(Clone)/";
        // A hero is dragged into the squad before drafting. DraftBtn first runs with no count,
        // then with 5 set on Slider#3. Six seconds later the five have joined, and a second draft
        // of 5 is started and then cancelled.
        string output = Play("Dra", "click MenuTroop\nwait 2\nclick TroopInfoButton\nwait 1\nclick peizhiBtn\nwait 1\n" +
            "drag HeroItemCell(Clone) UIRoot/ArmyConfigView/Panel1/squadObj(Clone)/heroObj\nwait 2\nclick zhengbingBtn\nwait 1\n" +
            "click DraftBtn\nwait 1\nscreen\nset " + Draft + "Slider#3 5\nclick DraftBtn\nwait 1\nclick zhengbingBtn\nwait 1\nscreen\nwait 6\nscreen\n" +
            "set " + Draft + "Slider#3 5\nclick DraftBtn\nclick zhengbingBtn\nwait 1\nscreen\nclick " + Draft + "cancelBtn#3\nclick okButton\nwait 1\nscreen\n");
        Assert.Contains(Notify + "Choose how many to draft", output);
        Assert.Contains(Draft + "DraftingNum\tText\tDrafting:5", output);
        Assert.Contains("UIRoot/ArmyConfigView/zhengbingTxt\tText\tDrafting", output);    // the army view, its squad drafting
        Assert.Contains(Draft + "curSoldierNum\tText\t5/1000", output);
        string[] screens = GameRun.Screens(output);
        // The last dump follows the cancel; the one before it shows the second draft still
        // running.
        string cancelled = screens[screens.Length - 1];
        Assert.Contains(Draft + "DraftingNum\tText\tDrafting:5", screens[screens.Length - 2]);
        Assert.DoesNotContain("Drafting:5", cancelled);
        // After the cancel the squad still holds the 5 from the first draft, so the cancelled 5
        // are not added.
        Assert.Contains(Draft + "curSoldierNum\tText\t5/1000", cancelled);
    }

    [Fact]
    public void HeroIsLockedAndAHeroWithoutASplitSkillIsRefused()
    {
        // Cell1 is Ryan at level 1 and Cell0 is Ava at level 10. Ryan's view is dumped before and
        // after ProtectButton, then Ava's split is tried.
        string output = Play("Hana", "click MenuHero\nwait 2\nclick Cell1\nwait 2\nscreen\nclick ProtectButton\nwait 2\nscreen\n" +
            "click " + HeroInfo + "BackButton\nwait 1\nclick Cell0\nwait 2\nclick ChaijieSkill\nwait 1\nscreen\n");
        Assert.Contains("heroListContent/Cell0\tButton\tAva Lv.10", output);
        Assert.Contains("heroListContent/Cell1\tButton\tRyan Lv.1", output);
        // The second dump, after protecting, shows Ryan's view with its LeftButton and without its
        // RightButton.
        string locked = GameRun.Screens(output)[2];
        Assert.Contains(HeroInfo + "NameText\tText\tRyan", locked);
        Assert.Contains(HeroInfo + "LeftButton\tButton", locked);
        Assert.DoesNotContain(HeroInfo + "RightButton", locked);
        Assert.Contains(HeroInfo + "NameText\tText\tRyan", output);
        Assert.Contains(HeroInfo + "ExpNumText\tText\t0/100", output);
        Assert.Contains(HeroInfo + "GongjijuliDesText\tText\tRange: <color=#8dd0ff>1</color>", output);
        // The button reads Protect before the click and Unprotect after it.
        Assert.Contains(HeroInfo + "ProtectText\tText\tProtect", output);
        Assert.Contains(HeroInfo + "ProtectText\tText\tUnprotect", output);
        Assert.Contains(Notify + "This hero has no skill to split", output);
        // Ava's siege, TroopModel's rule: 100 + 10 x 9 levels + her Heavy T1's 60, as the army view adds it up
        Assert.Contains(HeroInfo + "GongchengNum\tText\t250", GameRun.Screens(output)[3]);
    }

    [Fact]
    public void RecruitOnceThenTenMoreThanTheHeroLimitAllows()
    {
        // One recruit, then the ten-recruit button, which stops at a popup because the heroes
        // would pass the limit.
        string output = Play("Rita", "click RecruitButton\nwait 3\nclick OnceBtn\nwait 3\nclick MultBtn\nwait 1\nscreen\n");
        Assert.Contains(Recruit + "BagListContent/BagCell(Clone)/bagName\tText\tRecruit", output);
        Assert.Matches(Recruit + "HeroListContent/HeroCell\\(Clone\\)/HeroCardItem/NameText\tText\t(Ryan|Ava|Carlos|Hoshino)", output);
        // Coin drops from 100 to 90, so one recruit costs 10.
        Assert.Contains(Recruit + "GoldNum\tText\t90", output);
        Assert.Contains(Popup + "You have as many heroes as you can hold. Dismiss some?", output);
    }

    [Fact]
    public void CustomRecruitDrawsTheChosenCount()
    {
        // SureBtn with no count gives the notice; with the slider at 1 the draw runs.
        string output = Play("Cora", "click RecruitButton\nwait 3\nclick CustomBtn\nwait 1\nclick SureBtn\nwait 1\nscreen\n" +
            "set Slider 1\nclick SureBtn\nwait 2\nscreen\n");
        Assert.Contains(Notify + "Choose how many to recruit", output);
        Assert.Contains(Recruit + "InfoPanel/InfoCell(Clone)/InfoTitleTxt\tText\tRecruited", output);
        // Ten heroes are recruited and coin falls to 0, as 10 recruits at 10 coin each spend the
        // 100. The [^0-9] after 10 keeps a value such as 100 from matching.
        Assert.Matches(Recruit + "InfoPanel/InfoCell\\(Clone\\)/InfoValTxt\tText\t10[^0-9]", output);
        Assert.Contains(Recruit + "GoldNum\tText\t0", output);
    }

    [Fact]
    public void CatalogueShowsTheBagsHeroes()
    {
        string output = Play("Cato", "click RecruitButton\nwait 3\nclick HeroTjBtn\nwait 2\nscreen\n");
        // Each of the four heroes the recruit result may show has a card in the catalogue.
        foreach (string name in new[] { "Ryan", "Ava", "Carlos", "Hoshino" })
        {
            Assert.Contains("UIRoot/HeroTujianView/HerosCardsContent/HeroCardItem(Clone)/NameText\tText\t" + name, output);
        }
    }

    [Fact]
    public void SkillIsDeletedAndALearntOneIsKept()
    {
        // The first skill's detail is dumped, then the skill is deleted with leftButton and
        // okButton; deleting the new first skill is then tried.
        string output = Play("Dora", "click MenuSkill\nwait 2\nclick skillImage\nwait 1\nscreen\nclick leftButton\nclick okButton\nwait 2\nscreen\n" +
            "click skillImage\nwait 1\nclick leftButton\nwait 1\nscreen\n");
        Assert.Contains(Detail + "probabilityContent\tText\t40%", output);
        // Splitting on the main view's title line puts each dump after its title into its own
        // element. screens[2] runs from the second dump's title to the third's, so it holds the
        // skill list right after the delete.
        string[] screens = output.Split(SkillMain + "TitleText");
        string after = screens[2];
        // Hoshino Strike, the skill the first cell held, is gone, and Carlos Strike now fills the
        // first cell.
        Assert.DoesNotContain("Hoshino Strike", after);
        Assert.Contains(SkillMain + SkillCell + "skillImage\tButton\tCarlos Strike", after);
        // The second delete hits that skill, which heroes have learnt, and is refused.
        Assert.Contains(Notify + "A skill heroes have learnt cannot be deleted", output);
    }

    [Fact]
    public void SkillResearchConsumesTheChosenHeroAndRaisesTheRate()
    {
        const string YanJiu = "UIRoot/YanJiuSkillView/";
        // rightButton opens research for the first skill. ResearchButton is pressed once with no
        // hero chosen and once with Cell0 chosen.
        string output = Play("Yana", "click MenuSkill\nwait 2\nclick skillImage\nwait 1\nclick rightButton\nwait 1\n" +
            "click " + YanJiu + "ResearchButton\nwait 1\nscreen\nclick " + YanJiu + "heroListContent/Cell0\nclick " + YanJiu + "ResearchButton\nwait 1\nscreen\n");
        string[] screens = GameRun.Screens(output);
        Assert.Contains(YanJiu + "skillNameText\tText\tHoshino Strike", screens[1]);
        Assert.Contains(YanJiu + "rateText\tText\t40%", screens[1]);
        Assert.Contains(YanJiu + "heroListContent/Cell0\tButton\tRyan", screens[1]);
        Assert.Contains(YanJiu + "heroListContent/Cell1\tButton\tAva", screens[1]);
        // Giving up Ryan raises the rate from 40% to 70%, and the list closes up: Ava moves to
        // Cell0 and Cell1 is gone.
        Assert.Contains(YanJiu + "rateText\tText\t70%", screens[2]);
        Assert.Contains(YanJiu + "heroListContent/Cell0\tButton\tAva", screens[2]);
        Assert.DoesNotContain(YanJiu + "heroListContent/Cell1", screens[2]);
    }

    [Fact]
    public void DecomposingAHeroPutsItsSkillIntoThePoolButNotAProtectedOne()
    {
        const string Decompose = "UIRoot/DecomposeSkillView/";
        // The script first deletes a pool skill through skillImage#3. It then tries to split Ryan
        // while he is protected, unprotects and splits him, decomposes, and reopens the skill
        // pool.
        string output = Play("Deco", "click MenuSkill\nwait 2\nclick skillImage#3\nwait 1\nclick leftButton\nclick okButton\nwait 2\n" +
            "click " + SkillMain + "BackButton\nwait 1\nclick MenuHero\nwait 2\nclick Cell1\nwait 2\nclick ProtectButton\nwait 1\n" +
            "click ChaijieSkill\nwait 1\nclick leftButton\nwait 1\nscreen\nclick ProtectButton\nwait 1\nclick ChaijieSkill\nwait 1\nclick leftButton\nwait 1\nscreen\n" +
            "click " + Decompose + "DecomposeButton\nwait 1\nclick leftButton\nwait 1\nscreen\nclick " + Decompose + "BackButton\nwait 1\nclick MenuSkill\nwait 2\nscreen\n");
        string[] screens = GameRun.Screens(output);
        // Each later dump matches one step: [1] the refusal, [2] the decompose view for Ryan, [3]
        // after decomposing, [4] the skill pool.
        Assert.Contains(Notify + "A protected hero cannot be split", screens[1]);
        Assert.Contains(Decompose + "heroListContent/Cell0\tButton\tRyan", screens[2]);
        Assert.Contains(Decompose + "skillNameText\tText\tRyan Strike", screens[2]);
        // Once decomposed, Ryan is gone from the list and Ryan Strike has joined the pool.
        Assert.DoesNotContain(Decompose + "heroListContent/Cell0", screens[3]);
        Assert.Contains(SkillMain + SkillCell + "skillImage\tButton\tRyan Strike", screens[4]);
    }

    [Fact]
    public void HeroSkillUpgradeTakesSkillExpUntilItRunsShort()
    {
        // Ryan's first skill is upgraded with the skill exp the player starts with, then Ava's
        // first skill upgrade is tried with what is left.
        string output = Play("Uma", "click MenuHero\nwait 2\nclick Cell1\nwait 2\nclick FirstSkill\nwait 1\nclick rightButton\nwait 2\nscreen\n" +
            "click " + HeroInfo + "BackButton\nwait 1\nclick Cell0\nwait 2\nclick FirstSkill\nwait 1\nclick rightButton\nwait 1\nscreen\n");
        // Ryan's skill shows Lv.2 both in the detail popup and on the hero view's button, while
        // Ava's upgrade is refused with the popup.
        Assert.Contains(Detail + "numText\tText\tLv.2", output);
        Assert.Contains(HeroInfo + "FirstSkill\tButton\tLv2", output);
        Assert.Contains(Popup + "Not enough skill exp", output);
    }

    [Fact]
    public void HeroStudiesAPoolSkillButNotOneItHas()
    {
        // Ava's second skill slot opens the study list. The first skill there is dumped as known,
        // and the one behind skillImage#2 is learnt.
        string output = Play("Stu", "click MenuHero\nwait 2\nclick Cell0\nwait 2\nclick SecondSkill\nwait 2\nclick skillImage\nwait 1\nscreen\n" +
            "click skillImage#2\nwait 1\nclick leftButton\nwait 2\nscreen\n");
        Assert.Contains("UIRoot/StudySkillListView/" + SkillCell + "SkillStudyStatus\tText\tAlready known", output);
        Assert.Contains(Notify + "Already known", output);
        // Ryan Strike now fills Ava's second slot.
        Assert.Contains(HeroInfo + "SecondSkill/SkillNameText\tText\tRyan Strike", output);
    }

    [Fact]
    public void BreakingAHeroGivesSkillExp()
    {
        string output = Play("Obi", "click MenuSkill\nwait 2\nclick obtainSkillExp\nwait 1\nclick Cell0\nclick ObtainButton\nwait 2\nscreen\n");
        // Skill exp goes from 150 to 450, so the broken hero gave 300; only Ava is left, in Cell0.
        Assert.Contains("UIRoot/ObtainSkillExpView/SkillExpNum\tText\t450", output);
        Assert.Contains("UIRoot/ObtainSkillExpView/heroListContent/Cell0\tButton\tAva", output);
        Assert.DoesNotContain("heroListContent/Cell1", output);
    }
}
