/*
 * Drives the pause panel of the normal chart through the scene helpers, then checks the time
 * scale, the song position, the note sizes and the panel labels. Message reads the four panel
 * labels into one pipe-joined string and writes "-" for any label whose object is inactive, so a
 * single assert checks the whole panel. Paused loads the chart, runs to 3.2 s and clicks the pause
 * button, then returns the output lines so a test can count scene loads. In the confirm tests the
 * panel relabels its buttons: while a question shows, QuitBtn reads Cancel and ResumeBtn reads OK.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    /// <summary>
    /// The fixed order of names sets the field order; for example, the retry question reads "Are
    /// you sure you want to retry?|OK|Cancel|-" because the retry button is hidden then.
    /// </summary>
    static string Message() => string.Join("|", new[] { "PauseTitle", "ResumeBtnLabel", "QuitBtnLabel", "RetryBtnLabel" }
        .Select(n => Play.Obj(n).activeInHierarchy ? Play.Get<Text>(n).text : "-"));

    /// <summary>The normal chart paused at 3.2 s, once the cover has lifted and the first note grows.</summary>
    static System.Collections.Generic.List<string> Paused()
    {
        var output = Play.Scene(Play.NewData(), "Glourious_morning_normal");
        Play.Until(3.2f);
        Play.Click("PauseBtn", 1f);
        return output;
    }

    [Theory]
    [InlineData("click")]
    [InlineData("key")]
    [InlineData("apppause")]
    public void PausingFreezesTheSongAndTheNotes(string how)
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        Play.Until(2f);
        // An application pause at 2 s, earlier than the pause point the other tests use, leaves
        // the state at resume.
        Engine.ApplicationPause(true);
        Assert.Equal(GameStateHandler.State.resume, GameStateHandler.state);
        Play.Until(3.2f);
        // At 3.2 s each way of pausing is fed in, and every case must reach the same frozen state.
        if (how == "click") Engine.Do(() => Engine.Click("PauseBtn"));
        if (how == "key") Input.FeedKey(KeyCode.Escape);
        if (how == "apppause") Engine.Do(() => Engine.ApplicationPause(true));
        Play.Until(4.2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0.67f, Play.Get<Image>("Cover").color.a);
        Assert.Equal(1f, Play.Obj("PauseMessage").transform.localScale.x, 3);
        Assert.Equal("Paused|Resume|Quit|Retry", Message());
        // The song time and the note's z scale are read after the pause and read again 1.8 s
        // later; equal values show that both are stopped, not just slowed.
        float song = Play.Get<AudioSource>("GameController").time;
        float note = Play.Obj("popUpBlue(Clone)").transform.localScale.z;
        Play.Until(6f);
        Assert.Equal(song, Play.Get<AudioSource>("GameController").time);
        Assert.Equal(note, Play.Obj("popUpBlue(Clone)").transform.localScale.z);
    }

    [Fact]
    public void APausedGameRatesNoTap()
    {
        Paused();
        // The tap at 4.5 s falls well after the 3.2 s pause, so no rating may appear and the score
        // stays 0.
        GameTests.Tap(0f, 0f, 4.5f);
        Play.Until(5f);
        Assert.Null(GameTests.LastRating);
        Assert.Equal(0, GameTests.Score);
    }

    [Fact]
    public void ResumeCountsDownOnRealTimeThenGoesOnWhereItStood()
    {
        Paused();
        // The game stays paused until 8 s, so any clock that ran on during the pause would show up
        // after the resume.
        Play.Until(8f);
        Play.Click("ResumeBtn", 1f);
        Assert.False(Play.Obj("PauseMessage").activeSelf);
        // The countdown shows "Ready" while the time scale is still 0, so it runs on real time;
        // that is why the wait below adds 2.2 s to realtimeSinceStartup.
        Assert.Equal("Ready", Play.Get<GUIText>("ReadyGo(Clone)").text);
        Assert.Equal(0f, Time.timeScale);
        Play.Until(Time.realtimeSinceStartup + 2.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameStateHandler.State.resume, GameStateHandler.state);
        Assert.False(Play.Obj("Cover").activeSelf);
        // The song goes on where it stood and the notes with it: a later note is on its beat.
        AudioSource song = Play.Get<AudioSource>("GameController");
        while (song.time < 3.22f) Engine.Step();
        // A PERFECT on the note tapped at 3.22 s of song time shows that the notes kept their
        // timing across the pause.
        GameTests.Tap(-2.9f, 0.3f, Time.realtimeSinceStartup);
        Assert.Equal("PERFECT!", GameTests.RatingNear(new Vector3(-2.9f, 0f, 0.3f)));
    }

    [Fact]
    public void RetryAsksFirstThenReloadsTheChart()
    {
        var output = Paused();
        Play.Click("RetryBtn", 1f);
        // The first Retry click only asks, and Cancel (which is QuitBtn) returns the panel to its
        // pause labels.
        Assert.Equal("Are you sure you want to retry?|OK|Cancel|-", Message());
        Play.Click("QuitBtn", 1f);
        Assert.Equal("Paused|Resume|Quit|Retry", Message());
        Play.Click("RetryBtn", 1f);
        // OK here is ResumeBtn. Two load lines mean the first load plus the reload.
        Play.Click("ResumeBtn", 2f);
        Assert.Equal(2, output.Count(l => l.EndsWith("load Glourious_morning_normal")));
        Engine.Step();
        // One step after the reload a zeroed six-digit score is drawn and the time scale is back
        // to 1.
        Assert.Contains("000000", Engine.Drawn);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void QuitAsksFirstThenLoadsTheMenu()
    {
        var output = Paused();
        Play.Click("QuitBtn", 1f);
        Assert.Equal("Are you sure you want to quit?|OK|Cancel|-", Message());
        Play.Click("QuitBtn", 1f);
        Assert.Equal("Paused|Resume|Quit|Retry", Message());
        Play.Click("QuitBtn", 1f);
        Play.Click("ResumeBtn", 2f);
        Assert.Equal("MainMenu", Engine.SceneName);
        // Leaving for the menu resets the shared state to resume, so the pause does not carry into
        // the next scene.
        Assert.Equal(GameStateHandler.State.resume, GameStateHandler.state);
    }
}
