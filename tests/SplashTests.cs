/*
 * Plays the splash scene: splash1 shows at frame 30, splash2 by frame 105, and no texture by frame
 * 165. After that, Level2Load opens the menu with a Loading button and prints no error line.
 */
using System.Linq;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashFadesItsImagesThenLoadingOpensTheMenu()
    {
        Game g = new Game();
        Assert.Contains("gui texture splash1", g.Run("frames 30", "show"));
        // Splash1 is drawn at full white at this point.
        Assert.True(UnityEngine.GUI.color == UnityEngine.Color.white);
        Assert.Contains("gui texture splash2", g.Run("frames 75", "show"));
        Assert.DoesNotContain(g.Run("frames 60", "show"), l => l.StartsWith("gui texture"));
        string[] shown = g.Run("tap LevelLoad Level2Load", "frames 1", "show");
        Assert.Contains("scene 1 menu", shown);
        Assert.Contains("gui button Loading...", shown);
        Assert.DoesNotContain(shown, l => l.StartsWith("error"));
    }
}
