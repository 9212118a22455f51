using System.Text;
using Xunit;

public class GuideUpdateTests
{
    [Fact]
    public void TheStartLoadsTheHotUpdatePartAndCallsIt()
    {
        StringBuilder log = new StringBuilder();
        string output = GameRun.Host("wait 1\n", null, log);
        Assert.Contains("Use ILRuntime", log.ToString());
        Assert.Contains("test1", log.ToString());
        Assert.Contains("热更代码加载完成", output);
    }

    [Fact]
    public void GmCommandReachesTheServer()
    {
        string screen = GameRun.Host(GameRun.Enter + GameRun.CreatePlayer("Gina", 1) +
            "click GMBtn\ntype GMInputField addres 1000\nclick GMSend\nwait 1\nscreen\n");
        Assert.Matches(GameRun.MainCity + "SteelText\tText\t<color=#8DB6D9>60[0-9][0-9]</color> /100K", screen);
    }
}
