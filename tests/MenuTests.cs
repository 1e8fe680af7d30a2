using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuPlaysRatesAndShowsAbout()
    {
        Load(0);
        Tap("rate");
        Tap("more");
        Assert.Equal(1, Count("open market://details?id=com.example.androidgames.commando.spy.missions"));
        Assert.Equal(1, Count("open market://search?q=ExampleStudio"));
        Tap("about");
        // The about page replaces the menu, so its pass draws nothing but the about texture.
        Assert.Equal(new[] { "about-us" }, StandIn.drawn);
        Tap("back");
        Assert.Contains("logo", StandIn.drawn);
        // Play does not load at once: the scene is still 0 right after the tap and becomes
        // HomePage within half a second.
        Tap("play");
        Assert.Equal(0, Application.loadedLevel);
        Wait(0.5f);
        Assert.Equal("HomePage", Application.loadedLevelName);
    }

    [Fact]
    public void QuitDialogOpensClosesRatesAndQuits()
    {
        MainMenuNew menu = null;
        // Keeps the menu script that the scene builder makes, so its ad object can be checked
        // later.
        StandIn.build = index => menu = Program.MainMenu();
        Load(0);
        Tap("exit");
        Assert.Contains("quit-frame", StandIn.drawn);
        Tap("no");
        Assert.Contains("logo", StandIn.drawn);
        Key(KeyCode.Escape);
        Assert.Contains("quit-frame", StandIn.drawn);
        Assert.True(menu.UnityAdGameObj.activeSelf);
        // By now two video-ad lines have been logged, after two openings of the dialog, and the
        // static show flag is false again.
        Assert.Equal(2, Count("ad: Unity Ads video"));
        Assert.False(CallUnityAd.isShowunityAd);
        // The button recorded as none opens the store page exactly once.
        Tap("none");
        Assert.Equal(1, Count("open https://play.google.com/store/apps/details?id=com.example.commando.shooting.spy.missions"));
        Tap("yes");
        Assert.True(StandIn.quit);
    }

    [Fact]
    public void LevelSelectLoadsUnlockedLevelsAndGoesBack()
    {
        Load(1);
        Assert.Equal(1, PlayerPrefs.GetInt("LockedLevel1"));
        Assert.Equal(2, PlayerPrefs.GetInt("LockedLevel2"));
        Assert.Equal(new[] { "bg", "bg-frame" }, StandIn.drawn.GetRange(0, 2));
        Tap("level3");
        // Level 3 is still locked: its tap loads nothing, and a locked button stays at x 290.
        Assert.Contains(StandIn.buttons, b => b.background == "locked" && b.rect.x == 290);
        Assert.DoesNotContain("loading", StandIn.drawn);
        Tap("level2");
        Assert.Contains("loading", StandIn.drawn);
        Wait(0.8f);
        Assert.Equal(2, Application.loadedLevel);
        Load(1);
        Tap("back");
        Wait(0.8f);
        Assert.Equal("main manu", Application.loadedLevelName);
        Load(1);
        Key(KeyCode.Escape);
        Assert.Equal("main manu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0, 1, 0)]
    [InlineData(9, 1, 0)]
    [InlineData(10, 1, 1)]
    [InlineData(29, 1, 1)]
    [InlineData(30, 1, 2)]
    [InlineData(49, 1, 2)]
    [InlineData(50, 1, 3)]
    [InlineData(50, 0, 0)]
    public void StarsFollowTheSavedScoreOfUnlockedLevels(int score, int unlocked, int stars)
    {
        StandIn.build = index => Program.HomePage().Page = 2;
        PlayerPrefs.SetInt("level5", score);
        PlayerPrefs.SetInt("LockedLevel5", 5 * unlocked);
        Load(1);
        Assert.Equal(stars, StandIn.drawn.FindAll(t => t == "on-stars").Count);
        // The rows put the score thresholds at 10, 30 and 50. Each unlocked level shows three star
        // slots, so a score of 30 gives 2 on and 1 off. A locked level draws no stars.
        Assert.Equal(3 * unlocked - stars, StandIn.drawn.FindAll(t => t == "off-stars").Count);
        // One level unlocked leaves 3 locked buttons; none unlocked leaves 4.
        Assert.Equal(4 - unlocked, StandIn.buttons.FindAll(b => b.background == "locked").Count);
    }

    [Fact]
    public void StartLevelShowsProgressThenLoads()
    {
        LevelsMenuScript menu = null;
        StandIn.build = index => menu = Program.HomePage();
        Load(1);
        Material bar = GameObject.Find("ProgressBar").GetComponent<Renderer>().material;
        menu.StartCoroutine(menu.startLevel(3));
        Frames(1);
        // One frame in, the bar's _Progress is 0.9 and scene 1 is still loaded; scene 3 loads on
        // the frame after.
        Assert.Equal(0.9f, bar.GetFloat("_Progress"));
        Assert.Equal(1, Application.loadedLevel);
        Frames(1);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void LayoutScalesTheDesignToTheScreen()
    {
        StandIn.SetScreen(1280, 720);
        MainMenuNew main = Program.MainMenu();
        LevelsMenuScript levels = Program.HomePage();
        // At 1280×720 the main menu scales widths by 1.6 (600 to 960) and heights by 1.5 (240 to
        // 360). The levels menu gives the same factors, and its font size 15 grows to 48, a factor
        // of 3.2.
        Assert.Equal(960, main.GetWidth(600));
        Assert.Equal(360, main.GetHeight(240));
        Assert.Equal(368, levels.GetWidth(230));
        Assert.Equal(195, levels.GetHeight(130));
        Assert.Equal(48, levels.GetFontSize(15));
    }

    [Fact]
    public void AdsShowPerSceneAndOncePerRequest()
    {
        Load(0);
        Assert.Equal(1, Count("ad: AdMob banner"));
        Assert.Equal(1, Count("ad: AdMob interstitial"));
        Load(2);
        Assert.Equal(1, Count("ad: Heyzap interstitial"));
        // ShowAdNumber picks the kind of ad and isAdShow requests one: 3 logs one video ad, and 2
        // logs a second interstitial, once per request over three frames.
        ShowAdmob.ShowAdNumber = 3;
        ShowAdmob.isAdShow = true;
        Frames(3);
        Assert.Equal(1, Count("ad: Unity Ads video"));
        ShowAdmob.ShowAdNumber = 2;
        ShowAdmob.isAdShow = true;
        Frames(3);
        Assert.Equal(2, Count("ad: Heyzap interstitial"));
    }
}
