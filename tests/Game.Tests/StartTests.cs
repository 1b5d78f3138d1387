/*
 * Starts the game through GameHost, then checks that it ends on the Login scene with the login
 * panel open.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartReachesTheLoginSceneAndOpensItsPanel()
    {
        GameHost.Start();

        Assert.Equal("Login", GameHost.SceneAfterStart);
        Assert.True(GameHost.LoginPanelAfterStart);
    }
}
