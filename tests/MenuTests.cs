/*
 * Drives the menu scene through the harness. Each test seeds prefs as lines of the form name type
 * value, loads scene 1, taps handlers by object and method name, and then checks three things:
 * which screens are active, what labels read, and what the prefs file holds once SavedPrefs
 * flushes the run. The Wait step between screen changes matters, because taps sent too soon after
 * a load or a transition are dropped. The tests read static engine state, so they rely on the
 * harness keeping them serial.
 */
using System.Linq;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Sixty-one frames is the settle time used after each load or screen change. With only five
    /// frames, taps have no effect.
    /// </summary>
    const string Wait = "frames 61";

    /// <summary>
    /// Prefs go into the temp file before the host is built, so a test's seed values must be passed
    /// here rather than written later.
    /// </summary>
    static Game Menu(params string[] prefs)
    {
        Game g = new Game(prefs);
        g.Run("load 1", Wait);
        return g;
    }

    [Fact]
    public void MenuWalksFromHomeToPlayAndSavesTheChoices()
    {
        Game g = Menu();
        Assert.True(g.Active("ui_1"));
        // The home screen is ui_1. StartTap leads to ui_2, ModeTap to ui_3, and OnNextTap to the
        // endless or time choice.
        g.Run("tap UIManager StartTap");
        Assert.True(g.Active("ui_2"));
        g.Run(Wait, "tap UIManager ModeTap");
        Assert.True(g.Active("ui_3"));
        // NextTap on ui_3 steps the route index from 0 to 1, and OnNextTap stores it as way.
        g.Run(Wait, "tap ui_3 NextTap", "tap UIManager OnNextTap");
        Assert.True(g.Active("endlessOrTime"));
        // NextTap on endLessTimeNew switches the mode to time trial. PlayTap needs one more frame
        // before show reports the game scene.
        Assert.Contains("scene 2 game", g.Run(Wait, "tap endLessTimeNew NextTap", "tap UIManager PlayTap", "frames 1", "show"));
        var prefs = g.SavedPrefs();
        // currentCar stays 0 because no car was chosen, and car 0 is owned from the start.
        Assert.Equal(("1", "1", "0"), (prefs["way"], prefs["TimeTrial"], prefs["currentCar"]));
    }

    [Fact]
    public void BackTapsAndEscapeGoBackOneScreen()
    {
        Game g = Menu();
        // Escape on the mode screen acts as one back step, returning to ui_3 like a back tap
        // would.
        g.Run("tap UIManager StartTap", Wait, "tap UIManager ModeTap", Wait, "tap UIManager OnNextTap", Wait, "key Escape 1");
        Assert.True(g.Active("ui_3"));
        g.Run(Wait, "tap UIManager BackTap_2");
        Assert.True(g.Active("ui_2"));
        // The two extra frames give BackTap_1 time to hide ui_2 as well as show ui_1.
        g.Run(Wait, "tap UIManager BackTap_1", "frames 2");
        Assert.True(g.Active("ui_1"));
        Assert.False(g.Active("ui_2"));
    }

    [Fact]
    public void TapsWhileTouchIsOffDoNothing()
    {
        // Menu is not used here, so the taps arrive only five frames after load, while touch is
        // still off.
        Game g = new Game();
        g.Run("load 1", "frames 5", "tap UIManager StartTap", "tap UIManager SettingsTap", "tap UIManager MoreGamesTap");
        Assert.True(g.Active("ui_1"));
        Assert.False(g.Active("settingsContainer"));
        // A further frame prints no url line, so MoreGamesTap was dropped rather than delayed.
        Assert.DoesNotContain(g.Run("frames 1"), l => l.StartsWith("url"));
    }

    [Fact]
    public void SettingsAboutAndHelpToggleOneContainerAtATime()
    {
        Game g = Menu();
        g.Run("tap UIManager SettingsTap");
        Assert.True(g.Active("settingsContainer"));
        // Opening help closes settings: only one container is active at a time.
        g.Run("tap UIManager HelpTap");
        Assert.Equal((false, true), (g.Active("settingsContainer"), g.Active("helpContainer")));
        g.Run("tap UIManager AboutTap");
        Assert.Equal((false, true), (g.Active("helpContainer"), g.Active("aboutContainer")));
        // Tapping the open container's button a second time closes it.
        g.Run("tap UIManager AboutTap");
        Assert.False(g.Active("aboutContainer"));
    }

    [Fact]
    public void ExitEndsTheRunAndTheLinksOpenTheirPages()
    {
        Game g = Menu();
        // Each link tap prints one url line, in tap order.
        Assert.Equal(new[] { "url https://www.google.co.in", "url https://www.facebook.com" },
                     g.Run("tap UIManager MoreGamesTap", "tap UIManager RateItTap"));
        g.Run("tap UIManager ExitTap");
        Assert.True(g.Host.Ended);
    }

    [Fact]
    public void FirstLaunchOwnsCarZeroAndShowsTheSavedCash()
    {
        // With no OneTime pref, this counts as a first launch. It marks car 0 as owned and cars 1
        // and 2 as locked, while leaving the seeded cash alone.
        Game g = Menu("cash float 6000");
        Assert.Equal("6000", g.Label("availableCash"));
        var prefs = g.SavedPrefs();
        Assert.Equal(("1", "0", "0"), (prefs["LockedCar0"], prefs["LockedCar1"], prefs["LockedCar2"]));
    }

    [Fact]
    public void BuyingACarWithEnoughCashTakesItsCostAndUnlocksIt()
    {
        // OneTime and LockedCar0 mark the first launch as done, so the car locks are not reset.
        Game g = Menu("cash float 6000", "OneTime int 1", "LockedCar0 int 1");
        // NextTap on ui_2 selects car 1. OnBuyClick opens the buy dialog because that car is
        // locked.
        g.Run("tap UIManager StartTap", Wait, "tap ui_2 NextTap", "tap UnlockVehicles OnBuyClick");
        Assert.True(g.Active("buyNavigation"));
        g.Run("tap UnlockVehicles OnConfirmClick");
        // The confirmed purchase takes 6000 down to 1000, so car 1 costs 5000.
        Assert.Equal("1000", g.Label("availableCash"));
        Assert.False(Lock(1).activeSelf);
        var prefs = g.SavedPrefs();
        Assert.Equal(("1", "1000"), (prefs["LockedCar1"], prefs["cash"]));
        // ModeTap saves the selected car as currentCar now that it is owned. SavedPrefs can be
        // called again because the run keeps going after a flush.
        g.Run("tap UIManager ModeTap");
        Assert.Equal("1", g.SavedPrefs()["currentCar"]);
    }

    /// <summary>
    /// The car's lock child being active means the car is still locked.
    /// </summary>
    static UnityEngine.GameObject Lock(int car) =>
        UnityEngine.EngineHost.Objects.First(o => o.name == "Car" + car).transform.FindChild("lock").gameObject;

    [Fact]
    public void BuyingWithoutCashShowsTheDialogAndALockedCarIsNotChosen()
    {
        Game g = Menu("cash float 100", "OneTime int 1", "LockedCar0 int 1", "currentCar int 0");
        // Two NextTaps select car 2. With 100 cash, OnBuyClick shows the insufficient-cash dialog
        // instead of the buy dialog.
        g.Run("tap UIManager StartTap", Wait, "tap ui_2 NextTap", "tap ui_2 NextTap", "tap UnlockVehicles OnBuyClick");
        Assert.Equal((true, false), (g.Active("inSufficientCashNavigation"), g.Active("buyNavigation")));
        g.Run("tap UnlockVehicles OnOkClick");
        Assert.False(g.Active("inSufficientCashNavigation"));
        Assert.True(Lock(2).activeSelf);
        // ModeTap on a locked car still moves on to ui_3, but currentCar keeps its seeded 0.
        g.Run("tap UIManager ModeTap");
        var prefs = g.SavedPrefs();
        Assert.Equal(("0", "100"), (prefs["currentCar"], prefs["cash"]));
        Assert.True(g.Active("ui_3"));
    }

    [Fact]
    public void CancellingAPurchaseKeepsTheCashAndTheLock()
    {
        Game g = Menu("cash float 6000", "OneTime int 1", "LockedCar0 int 1");
        // Cancel closes the dialog before any cash is taken or any lock is lifted.
        g.Run("tap UIManager StartTap", Wait, "tap ui_2 NextTap", "tap UnlockVehicles OnBuyClick", "tap UnlockVehicles OnCancelClick");
        Assert.False(g.Active("buyNavigation"));
        Assert.True(Lock(1).activeSelf);
        Assert.Equal("6000", g.Label("availableCash"));
    }

    [Fact]
    public void RouteAndModeChoosersStepAndSaveTheirIndex()
    {
        Game g = Menu();
        // After two NextTaps on ui_3, the saved way is 1. A later PreviousTap brings it back to 0.
        g.Run("tap UIManager StartTap", Wait, "tap UIManager ModeTap", Wait, "tap ui_3 NextTap", "tap ui_3 NextTap", "tap UIManager OnNextTap");
        Assert.Equal("1", g.SavedPrefs()["way"]);
        // OnTimeTravelClick stores TimeTrial 1 straight away, and OnEndLessClick stores 0, with no
        // further tap needed.
        g.Run(Wait, "tap UIManager OnTimeTravelClick");
        Assert.Equal("1", g.SavedPrefs()["TimeTrial"]);
        g.Run("tap UIManager OnEndLessClick");
        Assert.Equal("0", g.SavedPrefs()["TimeTrial"]);
        g.Run("tap UIManager BackTap_3", Wait, "tap ui_3 PreviousTap", "tap UIManager OnNextTap");
        Assert.Equal("0", g.SavedPrefs()["way"]);
    }

    [Fact]
    public void SettingsSwitchesSaveAndMusicPausesAndPlays()
    {
        // Music and sound start switched on, so the kept DontDestroy source plays the menu music.
        Game g = Menu("MusicCount int 1", "SoundCount int 1", "FirstTime int 9");
        Assert.Contains(g.Run("show"), l => l.StartsWith("audio DontDestroy: sounds/mainpagemusic"));
        // Each switch flips its own pref. Music and sound go from 1 to 0, and the accelerometer
        // and driving switches go to 1.
        g.Run("tap settingsContainer ButtonTap_0", "tap settingsContainer ButtonTap_1", "tap settingsContainer ButtonTap_2", "tap settingsContainer ButtonTap_3");
        Assert.DoesNotContain(g.Run("show"), l => l.StartsWith("audio DontDestroy"));
        var prefs = g.SavedPrefs();
        Assert.Equal(("0", "0", "1", "1"), (prefs["MusicCount"], prefs["SoundCount"], prefs["Accelero"], prefs["Driving"]));
        // Switching music back on restarts the same source and saves MusicCount 1.
        g.Run("tap settingsContainer ButtonTap_0");
        Assert.Contains(g.Run("show"), l => l.StartsWith("audio DontDestroy: sounds/mainpagemusic"));
        Assert.Equal("1", g.SavedPrefs()["MusicCount"]);
    }

    [Fact]
    public void MusicFadesInOnceAndIsKeptAcrossScenes()
    {
        // No scene is loaded, so the starting scene plays the music. Its volume is read at frame 3
        // and again at frame 33 to check that it rises.
        Game g = new Game("MusicCount int 1");
        string[] early = g.Run("frames 3", "show"), later = g.Run("frames 30", "show");
        float Volume(string[] shown) => float.Parse(shown.Single(l => l.StartsWith("audio DontDestroy: sounds/mainpagemusic")).Split(' ').Last(), System.Globalization.CultureInfo.InvariantCulture);
        Assert.True(Volume(early) < Volume(later));
        // Returning to the menu leaves a single DontDestroy source, so the kept music is not
        // duplicated.
        g.Run("tap LevelLoad Level2Load", "frames 2", "load 1", "frames 2");
        Assert.Single(g.Run("show"), l => l.StartsWith("audio DontDestroy"));
        // The game scene changes the kept source's clip to the gameplay music.
        Assert.Single(g.Run("load 2", "frames 2", "show"), l => l.StartsWith("audio DontDestroy: sounds/gameplaymusic"));
    }

    [Fact]
    public void ShutterAnimationGivesTouchBackAndShowsAndHidesTheContainer()
    {
        Game g = new Game();
        // DiableContainer runs after the opening wait without printing an error line, and it hides
        // the container.
        string[] opening = g.Run("load 1", "frames 61", "tap RightShuter DiableContainer");
        Assert.DoesNotContain(opening, l => l.StartsWith("error"));
        Assert.False(g.Active("container"));
        g.Run("tap RightShuter EnableContainer", "tap UIManager SettingsTap");
        Assert.True(g.Active("container"));
        Assert.True(g.Active("settingsContainer"));
    }

    [Fact]
    public void DraggingTheHelpTextMovesItWithinItsLimits()
    {
        Game g = Menu();
        // A 300-pixel upward drag in 10 steps, followed by 60 frames of settling, moves helpText's
        // y upward by no more than 300.
        g.Run("tap UIManager HelpTap", "drag 640 100 640 400 10", "frames 60");
        float moved = g.Where("helpText")[1];
        Assert.True(moved > 0f && moved <= 300f);
        // Repeated full-height drags push y only as far as the 300 limit, and drags the other way
        // stop at 0. The final 0 argument compares after rounding to whole numbers.
        g.Run(Enumerable.Repeat("drag 640 0 640 720 10", 5).Append("frames 120").ToArray());
        Assert.Equal(300f, g.Where("helpText")[1], 0);
        g.Run(Enumerable.Repeat("drag 640 720 640 0 10", 6).Append("frames 120").ToArray());
        Assert.Equal(0f, g.Where("helpText")[1], 0);
    }
}
