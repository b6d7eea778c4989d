using UnityEngine;
using Xunit;

public class SplashScreenTests : GameTest
{
    [Fact]
    public void LogoIsScaledToTheScreenAndTheMenuLoadsAfterThreeSeconds()
    {
        Start("640", "400");
        Run("wait 0.1");
        Assert.Equal(new Vector3(12.5f, 0.5f, 10.5f), Find("Splash").transform.localScale);
        Assert.Equal(new Vector2(0.65722656f, 0.31933594f), FirstUv("Splash"));

        Run("wait 2.8");
        Assert.DoesNotContain("MainMenuScreen", Printed());
        Run("wait 0.2");
        Assert.Contains("level loaded: MainMenuScreen", Printed());
    }

    [Fact]
    public void PressOrBackKeyOnAndroidSkipsTheSplash()
    {
        Start();
        Run("back");
        Assert.DoesNotContain("MainMenuScreen", Printed());
        Run("press 10 10");
        Assert.Contains("level loaded: MainMenuScreen", Printed());

        Start("--android");
        Run("back");
        Assert.Contains("level loaded: MainMenuScreen", Printed());
    }
}
