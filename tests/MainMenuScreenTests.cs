/*
 * Plays the main menu through Program.Run and checks positions, scales, first UVs, printed audio,
 * URL and level lines, and the files in the save folder. Each test starts on an empty temporary
 * save folder, so settings and progress begin at their defaults unless the test writes a file
 * before Start. Printed is called to drop earlier output before the step whose output is checked.
 * At the default 1280 by 800 screen, one world unit is one pixel, so the button constants are
 * world positions shifted by (640, 400).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuScreenTests : GameTest
{
    /// <summary>
    /// The settings column from top to bottom once it is up, 105 units apart.
    /// </summary>
    private static readonly string[] settingsColumn =
        { "Sound button", "Music button", "Language button", "Reset button", "About button" };

    [Fact]
    public void MenuOpensWithStarsMusicAndTheMainButtonsSlidingInFromTheDefaults()
    {
        Start();
        // 3.1 s is 186 frames: the splash is gone and the menu is built, but the main buttons are
        // still sliding.
        Run("wait 3.1");
        Assert.Equal(50, Engine.Objects.Count(o => o.name == "Back star(Clone)"));
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "Falling star(Clone)"));
        Assert.Contains("audio: play music_1, looping", Printed());
        // Scenes builds every button at scale 9; the Play button is expected at 20.
        Assert.Equal(new Vector3(20, 1, 20), Find("Play button").transform.localScale);
        Assert.Equal(new Vector3(9, 1, 9), Find("Exit button").transform.localScale);

        // A click during the slide is dropped.
        Assert.InRange(Position("Play button").y, -500, -26);
        // The click lands while the main buttons are still moving, so one second later the
        // settings column must still be at rest.
        Run("click " + Settings, "wait 1");
        Assert.Equal(new Vector3(-580, -340, -10), Position("Sound button"));

        // Worked check: Play at (0, -25) is screen point 640 375, and Settings at (-580, -340) is
        // 60 60, as the constants say.
        Assert.Equal(new Vector3(0, 250, -15), Position("Title"));
        Assert.Equal(new Vector3(0, -25, -15), Position("Play button"));
        Assert.Equal(new Vector3(-580, -340, -15), Position("Settings button"));
        Assert.Equal(new Vector3(-475, -340, -15), Position("Plus button"));
        Assert.Equal(new Vector3(580, -340, -15), Position("Exit button"));

        // No settings file: sound on, music style 1, English.
        Assert.Equal(new Vector2(0.5f, 0.375f), FirstUv("Sound button"));
        Assert.Equal(new Vector2(0f, 0.875f), FirstUv("Music button"));
        Assert.Equal(new Vector2(0.875f, 0.375f), FirstUv("Language button"));
        Assert.Equal("text_en", ResetWarningTexture());
    }

    [Theory]
    [InlineData(400, 5.85f, 28.75f)]
    [InlineData(500, 7.3125f, 40.625f)]
    public void SmallScreensGetLargerButtonsAndText(int height, float buttonScale, float titleWidth)
    {
        // The size arguments give a 640-wide screen of the given height.
        Start("640", height.ToString());
        Run("wait 3.1");
        // Compared to three decimal places: at height 400 the Exit button scale is 5.85 and the
        // title width 28.75, while at 500 they are 7.3125 and 40.625.
        Assert.Equal(buttonScale, Find("Exit button").transform.localScale.x, 3);
        Assert.Equal(titleWidth, Find("Title").transform.localScale.x, 3);
    }

    [Fact]
    public void HeldButtonGrowsAndAllReturnOnRelease()
    {
        OpenMenu();
        Run("press " + Play);
        // Holding the pointer on a button scales it by 1.1.
        Assert.Equal(new Vector3(20, 1, 20) * 1.1f, Find("Play button").transform.localScale);
        Run("press " + Exit);
        // Pressing another button grows that one and returns the first to its size.
        Assert.Equal(new Vector3(9, 1, 9) * 1.1f, Find("Exit button").transform.localScale);
        Assert.Equal(new Vector3(20, 1, 20), Find("Play button").transform.localScale);
        // 640 790 is near the top centre, where no button is, so the release there still returns
        // the Exit button to scale 9.
        Run("press 640 790", "release");
        Assert.Equal(new Vector3(9, 1, 9), Find("Exit button").transform.localScale);
    }

    [Fact]
    public void PlaySlidesTheMenuOutAndAsksForTheLevels()
    {
        OpenMenu();
        // The test sets a layer to show that Play sets it back to 0.
        LevelManager.Instance.CurrentLayerNumber = 2;
        Printed();
        Run("click " + Play);
        Assert.Contains("audio: play click", Printed());
        Assert.Equal(0, LevelManager.Instance.CurrentLayerNumber);
        Assert.False(Find("Title").activeSelf);
        // Half a second, or 30 frames, brings the Play button to -500, and the level request
        // follows.
        Run("wait 0.5");
        Assert.Equal(-500, Position("Play button").y);
        Assert.Contains("level asked for: LevelsScreen", Printed());
    }

    [Fact]
    public void AboutSlidesTheMenuOutAndAsksForTheAboutScreen()
    {
        OpenMenu();
        Run("click " + Settings, "wait 1", "click " + About, "wait 0.5");
        // After About, the Exit button ends at -445.
        Assert.Equal(-445, Position("Exit button").y);
        Assert.Contains("level asked for: AboutScreen", Printed());
    }

    [Fact]
    public void SettingsColumnSlidesUpOneAfterAnotherAndBack()
    {
        OpenMenu();
        // After 6 frames, Sound has left its rest point but Music has not, so the buttons start
        // one after another.
        Run("click " + Settings, "wait 0.1");
        Assert.InRange(Position("Sound button").y, -339, 184);
        Assert.Equal(-340, Position("Music button").y);
        Run("wait 1");
        // Once up, the column sits at these heights.
        Assert.Equal(new[] { 185f, 80, -25, -130, -235 }, settingsColumn.Select(b => Position(b).y));

        Run("click " + Settings, "wait 0.5");
        // All five return under the Settings button at z -10, behind its -15, so the raycast keeps
        // hitting the Settings button there.
        Assert.All(settingsColumn, b => Assert.Equal(new Vector3(-580, -340, -10), Position(b)));
    }

    [Fact]
    public void SocialButtonsSlideUpAndBackAndThePlusIconFollows()
    {
        OpenMenu();
        Run("click " + Plus, "wait 1");
        Assert.Equal(new Vector3(-475, -130, -10), Position("Facebook button"));
        Assert.Equal(new Vector3(-475, -235, -10), Position("Twitter button"));
        // The Plus button's first UV moves when the social column is up, and it moves back on
        // closing.
        Assert.Equal(new Vector2(0.375f, 1f), FirstUv("Plus button"));

        Run("click " + Plus, "wait 0.5");
        Assert.Equal(new Vector3(-475, -340, -10), Position("Twitter button"));
        Assert.Equal(new Vector2(0.25f, 0.875f), FirstUv("Plus button"));
    }

    [Fact]
    public void SoundTogglesIsSavedAndSilencesTheClicks()
    {
        OpenMenu();
        Run("click " + Settings, "wait 1");
        Printed();
        // Turning sound off plays no click, and neither does the Language click after it.
        Run("click " + Sound, "click " + Language);
        Assert.DoesNotContain("audio: play click", Printed());
        Assert.False(SettingsManager.Instance.IsSoundsOn);
        // The settings file is written at the click, with sound in its first line.
        Assert.Equal("False", File.ReadLines(SavePath("settings.txt")).First());
        Assert.Equal(new Vector2(0.375f, 0.375f), FirstUv("Sound button"));

        Run("click " + Sound);
        Assert.Contains("audio: play click", Printed());
        Assert.Equal(new Vector2(0.5f, 0.375f), FirstUv("Sound button"));
    }

    [Fact]
    public void MusicCyclesOffStyleOneStyleTwo()
    {
        OpenMenu();
        Run("click " + Settings, "wait 1");
        Printed();
        // From the default of music on in style 1, one click goes to style 2.
        Run("click " + Music);
        Assert.Contains("audio: play music_2, looping", Printed());
        // The line order is sound, music, style, language.
        Assert.Equal(new[] { "True", "True", "2", "En" }, File.ReadAllLines(SavePath("settings.txt")));
        Assert.Equal(new Vector2(0.125f, 0.25f), FirstUv("Music button"));

        Run("click " + Music);
        // The stop line names the clip that was playing.
        Assert.Contains("audio: stop music_2", Printed());
        Assert.Equal("False", File.ReadLines(SavePath("settings.txt")).ElementAt(1));
        Assert.Equal(new Vector2(0.875f, 1f), FirstUv("Music button"));

        Run("click " + Music);
        // From music off, the next click plays style 1.
        Assert.Contains("audio: play music_1, looping", Printed());
        Assert.Equal(new Vector2(0f, 0.875f), FirstUv("Music button"));
    }

    [Theory]
    [InlineData("False", "1", "audio: play music_1, looping")]
    [InlineData("True", "2", "audio: stop music_2")]
    public void MusicCycleGoesOnFromTheStoredState(string isMusicOn, string style, string next)
    {
        // The file exists before Start, so SettingsManager reads it when the menu scene is built.
        // With "False", "1" the next click plays style 1; with "True", "2" it turns music off.
        File.WriteAllLines(SavePath("settings.txt"), new[] { "True", isMusicOn, style, "En" });
        OpenMenu();
        // The menu plays music on opening only when the stored setting has it on.
        Assert.Equal(isMusicOn == "True", Printed().Contains("audio: play music"));
        Run("click " + Settings, "wait 1", "click " + Music);
        Assert.Contains(next, Printed());
    }

    [Fact]
    public void LanguageSwapsIsSavedAndChangesTheResetWarning()
    {
        OpenMenu();
        Run("click " + Settings, "wait 1", "click " + Language);
        // Line index 3 holds the language.
        Assert.Equal("Ru", File.ReadAllLines(SavePath("settings.txt"))[3]);
        Assert.Equal(new Vector2(0f, 0.25f), FirstUv("Language button"));
        Assert.Equal("text_ru", ResetWarningTexture());

        Run("click " + Language);
        Assert.Equal("En", File.ReadAllLines(SavePath("settings.txt"))[3]);
        Assert.Equal("text_en", ResetWarningTexture());
    }

    [Fact]
    public void ResetDialogClearsTheProgressOnYesAndItIsWrittenAtQuit()
    {
        // Two layers of stored progress.
        File.WriteAllLines(SavePath("progress.txt"), new[] { "3", "5" });
        OpenMenu();
        Run("click " + Settings, "wait 1", "click " + Reset);
        Assert.True(Find("Reset warning message").activeSelf);
        // While the dialog is open, the Play button is hidden.
        Assert.False(Find("Play button").activeSelf);
        Run("click " + No);
        Assert.False(Find("Yes button").activeSelf);
        Assert.True(Find("Play button").activeSelf);

        Run("click " + Reset, "click " + Yes);
        Assert.True(Find("Play button").activeSelf);
        // Yes leaves the file untouched; it is rewritten empty only at quit.
        Assert.Equal(new[] { "3", "5" }, File.ReadAllLines(SavePath("progress.txt")));
        Run("quit");
        Assert.Empty(File.ReadAllLines(SavePath("progress.txt")));
    }

    [Fact]
    public void ExitDialogQuitsOnYesAndSavesTheProgress()
    {
        OpenMenu();
        Run("click " + Exit);
        Assert.True(Find("Exit warning message").activeSelf);
        Run("click " + No);
        Assert.False(Find("Exit warning message").activeSelf);
        Assert.True(Engine.IsRunning);

        // Yes quits at the end of the release frame, and "quit" is the last line printed.
        Run("click " + Exit, "click " + Yes);
        Assert.False(Engine.IsRunning);
        Assert.EndsWith("quit\n", Printed().Replace("\r", ""));
        // The progress file is written at quit even when no level was passed.
        Assert.True(File.Exists(SavePath("progress.txt")));
    }

    [Fact]
    public void BackKeyOnAndroidOpensAndClosesTheExitDialog()
    {
        // Only with --android does the back command open and close the exit dialog.
        Start("--android");
        Run("wait 4", "back");
        Assert.True(Find("Exit warning message").activeSelf);
        Run("back");
        Assert.False(Find("Exit warning message").activeSelf);
        Assert.True(Find("Play button").activeSelf);
    }

    [Fact]
    public void TwitterOpensItsPageAndHiddenFacebookOnlyClicks()
    {
        OpenMenu();
        Run("click " + Plus, "wait 1");
        Printed();
        // Twitter prints an open URL line.
        Run("click " + Twitter);
        Assert.Contains("open URL: https://twitter.com/@SampleStudio", Printed());
        // Facebook plays the click but prints no URL.
        Run("click " + Facebook);
        string printed = Printed();
        Assert.Contains("audio: play click", printed);
        Assert.DoesNotContain("open URL", printed);
    }

    [Fact]
    public void SettingsComeBackOnTheNextStart()
    {
        OpenMenu();
        // Quit ends this game, and the second OpenMenu starts a new one on the same save folder.
        Run("click " + Settings, "wait 1", "click " + Sound, "click " + Music, "click " + Language, "quit");
        Printed();
        OpenMenu();
        // Music was at style 2 when the game quit, so it plays again on this start.
        Assert.Contains("audio: play music_2, looping", Printed());
        Assert.Equal(new Vector2(0.375f, 0.375f), FirstUv("Sound button"));
        Assert.Equal(new Vector2(0.125f, 0.25f), FirstUv("Music button"));
        Assert.Equal(new Vector2(0f, 0.25f), FirstUv("Language button"));
        // Ru was saved, so the reset warning shows the Russian texture.
        Assert.Equal("text_ru", ResetWarningTexture());
    }
}
