using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartReachesTheMenuAndKeepsProgressAcrossARestart()
    {
        StartMenu();
        Assert.Equal("_MasterLevel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("Level59"));
        Assert.Equal("1", TextOf("HUDMenu/Level"));
        GamePrefs.gold = 40;
        GamePrefs.savePrefs();
        Restart();
        Assert.Equal("40", TextOf("HUDMenu/Gold"));
    }
}
