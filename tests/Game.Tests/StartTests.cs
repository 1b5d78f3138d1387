using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartReachesTheLoginSceneAndOpensItsPanel()
    {
        GameHost.Start();

        Assert.Equal("Login", Singleton<GameManager>.inst.CurrentScene());
        Assert.True(UI.IsPanelVisible<Panel_Login>());
    }
}
