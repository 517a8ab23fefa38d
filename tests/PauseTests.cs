/*
 * Exercises the game scene's pause menu and game-over panel through the harness. Paused seeds
 * music and sound as on, loads scene 2, runs 100 frames and presses Escape. Crashed lets the run
 * go for 350 frames, places a Truck from Lane3's own prefabs at x 0, z 30, and then runs 200 more
 * frames, so the run ends on the game-over panel. The tests read GameController and ScoreAndDist
 * statics directly, so they need the harness to run them one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PauseTests
{
    const string Music = "audio DontDestroy: sounds/gameplaymusic";

    static Game Paused(params string[] prefs)
    {
        Game g = new Game(prefs.Concat(new[] { "MusicCount int 1", "SoundCount int 1", "FirstTime int 9" }).ToArray());
        g.Run("load 2", "frames 100", "key Escape 1");
        return g;
    }

    [Fact]
    public void EscapePausesEverythingAndContinueResumesWhereItWas()
    {
        Game g = Paused();
        Assert.True(GameController.isPaused);
        // Pausing hides the player car and the pause button, and shows the dialog and AlertPlane.
        Assert.Equal((false, false, true, true), (g.Active("PlayerCar"), g.Active("PauseUIManager"), g.Active("pauseDialogue"), g.Active("AlertPlane")));
        string[] shown = g.Run("show");
        Assert.DoesNotContain(shown, l => l.StartsWith(Music) || l.StartsWith("audio PlayerCar"));
        // Where returns x, y, z, so index 2 is the road's z position.
        float road = g.Where("RoadSetUp1")[2], score = float.Parse(g.Label("totalScoreObj"));
        // Thirty-five paused frames leave both the road and the score unchanged.
        g.Run("frames 35");
        Assert.Equal(road, g.Where("RoadSetUp1")[2]);
        Assert.Equal(score, float.Parse(g.Label("totalScoreObj")));

        // Continue takes between 10 and 20 frames to clear isPaused, which leaves time for the
        // dialog's animation.
        g.Run("tap PauseUIManager OnContinuePressed", "frames 10");
        Assert.True(GameController.isPaused);
        g.Run("frames 10");
        Assert.False(GameController.isPaused);
        Assert.Equal((true, true, false, false), (g.Active("PlayerCar"), g.Active("PauseUIManager"), g.Active("pauseDialogue"), g.Active("AlertPlane")));
        shown = g.Run("show");
        Assert.Contains(shown, l => l.StartsWith(Music));
        Assert.Contains(shown, l => l.StartsWith("audio PlayerCar0(Clone): sounds/engine"));
        g.Run("frames 5");
        // Once play resumes, the road's z goes down again.
        Assert.True(g.Where("RoadSetUp1")[2] < road);
    }

    [Fact]
    public void PauseButtonsWaitForTheirAnimationAndForTouch()
    {
        Game g = new Game("FirstTime int 9");
        // The Continue tap right after Pause is ignored because the pause animation has not
        // finished, so the game is still paused 40 frames later.
        g.Run("load 2", "frames 40", "tap PauseUIManager OnPausePressed", "tap PauseUIManager OnContinuePressed", "frames 40");
        Assert.True(GameController.isPaused);
        // Settings also opens only after its animation, which takes between 10 and 20 frames.
        g.Run("tap PauseUIManager OnSettingPressed", "frames 10");
        Assert.False(g.Active("settingContainer"));
        g.Run("frames 10");
        Assert.Equal((true, false), (g.Active("settingContainer"), g.Active("pauseDialogue")));
        // Continue from the settings panel resumes play at once and closes the panel.
        g.Run("tap PauseUIManager OnContinuePressed");
        Assert.False(GameController.isPaused);
        Assert.False(g.Active("settingContainer"));
    }

    [Fact]
    public void RestartReloadsTheGameAndMainMenuOpensTheMenuWithItsMusic()
    {
        Game g = Paused();
        // The 20 frames let the pause dialog settle before Restart. After 18 more frames, scene 2
        // has reloaded and is unpaused.
        g.Run("frames 20", "tap PauseUIManager OnRestartPressed", "frames 18");
        Assert.Contains("scene 2 game", g.Run("show"));
        Assert.False(GameController.isPaused);
        Assert.True(g.Active("PlayerCar"));

        g.Run("frames 40", "key Escape 1", "frames 20", "tap PauseUIManager OnMainMenuPressed", "frames 18");
        string[] shown = g.Run("show");
        Assert.Contains("scene 1 menu", shown);
        Assert.Contains(shown, l => l.StartsWith("audio DontDestroy: sounds/mainpagemusic"));
    }

    [Fact]
    public void PauseSettingsShowOnAndOffAndGoBackToTheMenu()
    {
        Game g = Paused();
        g.Run("frames 20", "tap PauseUIManager OnSettingPressed", "frames 20");
        Assert.Equal("On", g.Label("Label"));
        g.Run("tap settingContainer ButtonTap_0", "tap settingContainer ButtonTap_2");
        // Show prints one Label line per switch. Music reads Off after its tap, and driving shows
        // On after its own.
        string[] labels = g.Run("show").Where(l => l.StartsWith("label Label: ")).ToArray();
        Assert.Equal(new[] { "label Label: Off", "label Label: On", "label Label: On", "label Label: Off" }, labels);
        var prefs = g.SavedPrefs();
        Assert.Equal(("0", "1"), (prefs["MusicCount"], prefs["Driving"]));
        // ButtonTap_4 leaves the game for the menu scene after one frame.
        g.Run("tap settingContainer ButtonTap_4", "frames 1");
        Assert.Contains("scene 1 menu", g.Run("show"));
    }

    static Game Crashed(params string[] prefs)
    {
        Game g = new Game(prefs);
        g.Run("load 2", "frames 350");
        Traffic("Truck", "Lane3", 0f, 30f);
        g.Run("frames 200");
        return g;
    }

    [Fact]
    public void TheGameOverPanelShowsTheRunAndTheSavedTotals()
    {
        Game g = Crashed("score float 5000", "cash float 100");
        // The labels mirror ScoreAndDist. Distance is the travelled distance times 3, with two
        // decimals and a KM suffix.
        Assert.Equal(ScoreAndDist.totalScore.ToString("F0"), g.Label("score"));
        Assert.Equal((ScoreAndDist.total_travelled_dist * 3f).ToString("F2") + "  KM", g.Label("distance"));
        Assert.Equal(ScoreAndDist.totalCash.ToString("F0"), g.Label("cash"));
        // The seeded 5000 remains the high score, and totalCash shows the cash as saved.
        Assert.Equal("5000", g.Label("highScore"));
        var prefs = g.SavedPrefs();
        Assert.Equal(float.Parse(prefs["cash"]).ToString("F0"), g.Label("totalCash"));
        // The running score label is gone once the run has failed.
        Assert.Null(g.Label("totalScoreObj"));
        Assert.False(g.Active("PauseUIManager"));
        // Escape opens no pause dialog after game over.
        g.Run("key Escape 1");
        Assert.False(g.Active("pauseDialogue"));
    }

    [Fact]
    public void HomeAndReplayWaitForThePanelToMoveUp()
    {
        Game g = Crashed("MusicCount int 1", "FirstTime int 9");
        // Ten frames after Replay, the panel is still moving. After ten more, the reload has
        // cleared isLevelFailed and the score starts over.
        g.Run("tap LevelFailed OnRepalyTap", "frames 10");
        Assert.Contains("scene 2 game", g.Run("show"));
        g.Run("frames 10");
        Assert.False(GameController.isLevelFailed);
        Assert.Equal("0", g.Label("totalScoreObj") ?? "0");
        Assert.True(g.Active("PlayerCar"));

        g = Crashed("MusicCount int 1", "FirstTime int 9");
        // Home waits the same way: the game scene is still shown after 10 frames, and the menu
        // with its music appears after 20.
        g.Run("tap LevelFailed OnHomeTap", "frames 10");
        Assert.Contains("scene 2 game", g.Run("show"));
        g.Run("frames 10");
        string[] shown = g.Run("show");
        Assert.Contains("scene 1 menu", shown);
        Assert.Contains(shown, l => l.StartsWith("audio DontDestroy: sounds/mainpagemusic"));
    }
}
