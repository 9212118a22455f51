/*
 * Checks in a single run that steel grows over a 31-second wait and that the ranking view opens
 * again after it has been closed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MainInterfaceTests
{
    [Fact]
    public void ResourcesGrowUpToTheWarehouseAndMenusOpenAgainAfterClosing()
    {
        string output = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Dana", 3) + "screen\nwait 31\n" +
            "click MenuRank\nwait 1\nclick UIRoot/RankView/BackButton\nwait 1\nclick MenuRank\nwait 1\nscreen\n");
        // The two matches come from the two screen commands, taken before and after the wait.
        int[] steel = Regex.Matches(output, "/SteelText\tText\t<color=#8DB6D9>([0-9]+)</color> /100K")
            .Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(2, steel.Length);
        Assert.True(steel[1] > steel[0], "steel " + steel[0] + " then " + steel[1]);
        Assert.Contains(GameRun.MainCity + "PanelMoreFunctionMask/MenuSetting\tButton\tSettings", output);
        Assert.Contains("UIRoot/RankView/BackButton", output);
    }
}
