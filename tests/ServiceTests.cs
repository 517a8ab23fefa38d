/*
 * Checks the service-facing components: sign-in, leaderboard, achievements, social buttons, store
 * links, the web view countdown and a fire effect. Results are read from the lines the harness
 * prints, and from GoogleService's static status strings. Sign-in happens on the first frame, and
 * the calls these tests make before that frame fail.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class ServiceTests
{
    [Fact]
    public void SignInShowsOnTheOverlayAndTheBestScoreReachesTheLeaderboard()
    {
        Game g = new Game("score float 10");
        // The first frame has not run yet, so sign-in has not happened.
        Assert.False(GoogleService.isConnected());
        string[] overlay = g.Run("frames 2", "show");
        // The success label carries extra text after its prefix, which makes the line longer than
        // 30 characters. Four other labels read Not Used.
        Assert.Contains(overlay, l => l.StartsWith("gui label LogIn Successful : ") && l.Length > 30);
        Assert.Equal(4, overlay.Count(l => l == "gui label Not Used"));
        Assert.True(GoogleService.isConnected());

        g.Run("load 2", "frames 350");
        Traffic("Truck", "Lane3", 0f, 30f);
        g.Run("frames 60");
        // The score is submitted as a whole number, so the expected text casts totalScore to long.
        long best = (long)ScoreAndDist.totalScore;
        Assert.Contains($"gui label Score Submit Successful {best}", g.Run("show"));
        // Opening the leaderboard in the menu prints the submitted best score, followed by one log
        // line.
        Assert.Equal(new[] { $"leaderboard YOUR_LEADERBOARD_ID: {best}", "log 111" }, g.Run("load 1", "tap gotolb OnLeaderBoardClick"));
    }

    [Fact]
    public void AchievementsReportToTheServiceOnlyOnceSignedIn()
    {
        Game g = new Game();
        GoogleService.UnlockAchievement("first_drive");
        GoogleService.IncrementalAchievement(2, "long_drive");
        // Before the first frame, both calls fail and record failure status strings.
        Assert.Equal(("Achievement UnLock UnSuccessful", "Incremental Achievement UnSuccessful :ERROR:"), (GoogleService._unlockAch, GoogleService._incAch));

        g.Run("frames 1");
        GoogleService.UnlockAchievement("first_drive");
        GoogleService.ShowLockedAchievement("speed_king");
        GoogleService.IncrementalAchievement(2, "long_drive");
        // Incremental steps are added up on the service, so 2 and then 3 show as 5, while the
        // status string reports only the last call's 3.
        GoogleService.IncrementalAchievement(3, "long_drive");
        Assert.Equal(("Achievement UnLock Successful", "Show Locked Achievement Successful", "Incremental Achievement Successful. Steps: 3"),
                     (GoogleService._unlockAch, GoogleService._showlockedAch, GoogleService._incAch));
        Assert.Equal(new[] { "achievement first_drive: 100", "achievement speed_king: 0", "achievement long_drive: 5" }, g.Run("load 1", "tap gotoab Achievements"));

        // DebugRefresh puts the four Not Used labels back after one frame.
        GoogleService.DebugRefresh();
        Assert.Equal(4, g.Run("frames 1", "show").Count(l => l == "gui label Not Used"));
    }

    [Fact]
    public void FacebookButtonsReachTheServiceOnce()
    {
        Game g = new Game();
        g.Run("load 1", "frames 2");
        // Logging in prints one line and hides the login button.
        Assert.Equal(new[] { "facebook login" }, g.Run("tap FaceBook LogInPressed", "frames 2"));
        Assert.False(g.Active("FaceBook"));
        // Invite and share print right away, but the like button's url appears only after the
        // following frames.
        Assert.Equal(new[] { "facebook invite", "facebook share https://play.google.com/store", "url https://www.facebook.com" },
                     g.Run("tap FaceBook2 OnInviteClick", "tap FaceBook2 OnShareClick", "tap FaceBook2 OnLikeClick", "frames 3"));
    }

    [Fact]
    public void StoreLinksFollowThePlatformAndTheStore()
    {
        Game g = new Game();
        g.Run("load 1", "frames 2");
        // Each call taps rate first and then more games, so the links come back in that order.
        string[] Links() => g.Run("tap RateAndMoreGamesScript onRateItClick", "tap RateAndMoreGamesScript onMoreGamesClick");
        string[] google = { "url https://play.google.com/store/apps/details?id=com.example.trafficdriving", "url https://play.google.com/store/apps/developer?id=Example" };
        Assert.Equal(google, Links());
        g.Run("device phone");
        Assert.Equal(google, Links());

        // Setting a different platform changes which links are printed. The unknown platform value
        // prints none.
        EngineHost.SetDevice(RuntimePlatform.WSAPlayerX64, false, 1280, 720);
        Assert.Equal(new[] { "url https://www.microsoft.com/library/errorpages/smarterror.aspx?correlationId=o8ubPlKh%2bUOxrPvZ.0.0", "url https://www.microsoft.com/store/search?q=example" }, Links());
        EngineHost.SetDevice(RuntimePlatform.IPhonePlayer, false, 1280, 720);
        Assert.Equal(new[] { "url ", "url https://apps.apple.com/developer/example" }, Links());
        EngineHost.SetDevice((RuntimePlatform)99, false, 1280, 720);
        Assert.Empty(Links());

        GameObject store = Obj("RateAndMoreGamesScript");
        RateAndMoreGamesScript script = store.GetComponent<RateAndMoreGamesScript>();
        g.Run("device phone");
        // Store flags are read in Start, so each flag setting is followed by a fresh Start call.
        // Amazon gets Cid 10004 and the other store gets 10005, and only the rate link adds Appid.
        foreach ((bool amazon, int cid) in new[] { (true, 10004), (false, 10005) })
        {
            (script.isGoogle, script.isAmazon, script.isSamsung) = (false, amazon, !amazon);
            EngineHost.Call(store, "Start");
            Assert.Equal(new[] { $"url http://www.moregames.example/wap/index.aspx?Cid={cid}&Appid=2001", $"url http://www.moregames.example/wap/index.aspx?Cid={cid}" }, Links());
        }
    }

    [Fact]
    public void TheWebViewCountsDownAndShowsPagesFromAFileAndFromText()
    {
        Game g = new Game();
        g.Run("load webview", "frames 61");
        // After the 61-frame wait, the countdown reads 9 seconds. Another 540 frames bring it to 0
        // and reveal the web view.
        Assert.Equal("Show web view in 9s", g.Label("countDownText"));
        Assert.False(g.Active("webview"));
        g.Run("frames 540");
        Assert.Equal("Show web view in 0s", g.Label("countDownText"));
        Assert.True(g.Active("webview"));
        // Loading from file prints a file URL into StreamingAssets, together with the page text.
        string file = g.Run("tap LocalHTMLSceneManager LoadFromFile").Single();
        Assert.StartsWith("webview file:///", file);
        Assert.EndsWith("/StreamingAssets/index.html: Local page", file);
        Assert.Equal(new[] { "webview html: Page from text" }, g.Run("tap LocalHTMLSceneManager LoadFromText"));
    }

    [Fact]
    public void TheFireBurnsWithARisingSoundStopsWithAFadeAndHandsOnWhatHitsIt()
    {
        Game g = new Game();
        g.Run("load fire");
        float Volume() => float.Parse(g.Run("show").Single(l => l.StartsWith("audio Fire: sounds/fire")).Split(' ').Last(), System.Globalization.CultureInfo.InvariantCulture);
        g.Run("frames 15");
        float early = Volume();
        ParticleSystem flames = Obj("Flames").GetComponent<ParticleSystem>();
        Assert.True(flames.isPlaying);
        string[] hit = g.Run("frames 60");
        // The fire sound rises from partway at frame 15 to full volume by frame 75, and a Ball
        // hitting the flames is logged.
        Assert.True(early > 0f && early < 1f && Volume() == 1f);
        Assert.Contains("log fire Flames hit by Ball", hit);
        // Stop halts the particles at once but fades the sound. After 80 more frames the audio
        // line is gone.
        g.Run("tap Fire Stop", "frames 60");
        float fading = Volume();
        Assert.True(fading > 0f && fading < 1f);
        Assert.False(flames.isPlaying);
        g.Run("frames 80");
        Assert.DoesNotContain(g.Run("show"), l => l.StartsWith("audio Fire"));
    }
}
