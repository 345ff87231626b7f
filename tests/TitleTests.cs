/*
 * Runs the splash and title scenes through Play.Run with scripted "time command" lines and checks
 * the output lines, which begin with a three-decimal time. The tests cover the splash timing, the
 * flickering start text, the touch that leads on to the tutorial or the menu, Escape, and the
 * mouse tilt of the title panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void SplashLoadsTheTitleAfterHalfASecond()
    {
        var output = Play.Run(Play.NewData(), "0 show", "1 show");
        Assert.Contains("0.000 scene Splash", output);
        // Title is requested between 0.5 and 0.55 s and is the active scene by 1 s.
        Assert.InRange(Play.At(output, "load Title"), 0.5f, 0.55f);
        Assert.Contains("1.000 scene Title", output);
        Assert.NotNull(Play.Obj("TitleText"));
    }

    [Fact]
    public void StartTextFlickersThenATouchFadesTheTitleIntoTheTutorial()
    {
        var output = Play.Run(Play.NewData(), "0.6 show");
        // At 0.6 s the start text is not active yet; the next 120 frames sample its alpha, which
        // swings between about 0.4 and 1.
        Assert.False(Play.Obj("StartText").activeSelf);
        var alphas = Enumerable.Range(0, 120).Select(_ => { Engine.Step(); return Play.Get<TextMesh>("StartText").color.a; }).ToList();
        Assert.InRange(alphas.Min(), 0.4f, 0.45f);
        Assert.Equal(1f, alphas.Max(), 2);

        AudioSource bgm = Play.Get<AudioSource>("BGM");
        // A second press at 3 s is ignored, since the output holds just one "start is pressed"
        // line.
        Engine.Do(() => Engine.Press("TouchArea"));
        Play.Until(3f);
        Engine.Do(() => Engine.Press("TouchArea"));
        Play.Until(3.2f);
        Assert.Null(Play.Obj("StartText"));
        Assert.Null(Play.Obj("StartBurst(Clone)"));
        Assert.Single(output, l => l.EndsWith("start is pressed"));
        // The music stops by 4 s while Title is still loaded, and the tutorial follows by 5 s.
        Play.Until(4f);
        Assert.False(bgm.isPlaying);
        Assert.Equal("Title", Engine.SceneName);
        Play.Until(5f);
        Assert.Equal("tutorial", Engine.SceneName);
    }

    [Fact]
    public void APassedTutorialSendsTheTitleToTheMenu()
    {
        // With the tutorial marked as passed, the same touch leads to MainMenu instead.
        Play.Run(Play.NewData(tutorialPassed: true), "2 press TouchArea", "4 end");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void EscapeQuitsAndTheMouseTiltsThePanel()
    {
        // The mouse at 1920×1080 tilts the panel 5° about y and −3° about x, which eulerAngles
        // reports as 357 because it returns angles in 0–360.
        Play.Run(Play.NewData(), "1 mouse 1920 1080", "3 show");
        Vector3 tilt = Play.Obj("TitlePanel").transform.localRotation.eulerAngles;
        Assert.Equal(5f, tilt.y, 1);
        Assert.Equal(360f - 3f, tilt.x, 1);
        // Escape at 1.5 s logs a quit, and no Title scene line is logged at 3 s.
        var output = Play.Run(Play.NewData(), "1.5 key Escape", "3 show");
        Assert.Contains(output, l => l.EndsWith(" quit"));
        Assert.DoesNotContain(output, l => l.EndsWith("scene Title") && l.StartsWith("3"));
    }
}
