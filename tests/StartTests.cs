using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void TheStartLoadsTheMainMenu()
    {
        Assert.Equal(0, Program.Main());
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
