/*
 * Runs the main menu and checks that it loads the best records, plays the chosen song's preview,
 * switches the record shown by difficulty, starts the chart, and handles the tutorial button, the
 * pause message, the warning and the rank letters. Records saves a normal and a hard record
 * through the game's own saver. Shown joins the rank, combo and score texts. Press and Click queue
 * a UI event for the next frame through Engine.Do, then run to an absolute time on the unscaled
 * clock.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// The arguments are ratio, score and best combo, in that order; the hash keys look like
    /// "GlorMorn:Normal".
    /// </summary>
    static string Records() => Play.Saved(new SaveDataModel("GlorMorn", "Normal", 0.9f, 52000, 130), new SaveDataModel("GlorMorn", "Hard", 1f, 85200, 426));

    /// <summary>
    /// The score is padded to six digits, so the normal record reads "A 130 052000".
    /// </summary>
    static string Shown() => Play.Get<Text>("Rank").text + " " + Play.Get<Text>("Combo").text + " " + Play.Get<Text>("Score").text;

    static void Press(string name, float until)
    {
        Engine.Do(() => Engine.Press(name));
        Play.Until(until);
    }

    static void Click(string name, float until)
    {
        Engine.Do(() => Engine.Click(name));
        Play.Until(until);
    }

    [Fact]
    public void LoadsTheBestRecordsOnReachingTheMenu()
    {
        Play.Run(Records(), "0.8 press TouchArea", "2.5 end");
        Assert.Equal("MainMenu", Engine.SceneName);
        var records = SaveDataController.instance.saveDataHashList;
        Assert.Equal(52000, ((SaveDataModel)records["GlorMorn:Normal"]).score);
        Assert.Equal(426, ((SaveDataModel)records["GlorMorn:Hard"]).maxCombo);
    }

    [Fact]
    public void ChoosingTheSongShowsItsNormalRecordAndLoopsItsPreview()
    {
        var output = Play.Scene(Records(), "MainMenu");
        // The preview times and volumes checked below assume this 2 s fade.
        Play.Get<MainMenuGlobalEventHandler>("GameController").songFadeDuration = 2f;
        Press("SongBtn", 0.3f);
        Assert.True(Play.Get<AudioSource>("ChoseSongSound").isPlaying);
        Assert.False(Play.Get<AudioSource>("GameController").isPlaying);
        Play.Until(0.6f);
        Assert.Equal(40, Play.Get<Text>("SongText").fontSize);
        Assert.Equal("A 130 052000", Shown());
        Assert.Equal(new Color(1f, 0f, 0f), Play.Get<Text>("Rank").color);

        AudioSource preview = Play.Get<AudioSource>("GlorMornInfo");
        Assert.False(preview.isPlaying);
        Play.Until(2f);
        Assert.True(preview.isPlaying);
        // The preview plays from about 30 s into the song and is back near 30 s by 19 s on the
        // clock.
        Assert.InRange(preview.time, 30f, 30.6f);
        Assert.InRange(preview.volume, 0.15f, 0.35f);
        Play.Until(17f);
        Assert.InRange(preview.volume, 0f, 0.05f);
        Play.Until(19f);
        Assert.InRange(preview.time, 30f, 31.5f);

        // Pressing the chosen song again only prints a message and plays no choice sound.
        Press("SongBtn", 20.2f);
        Assert.Contains(output, l => l.EndsWith("This song has already been chosen!"));
        Assert.False(Play.Get<AudioSource>("ChoseSongSound").isPlaying);
    }

    [Fact]
    public void TheDifficultyButtonsSwitchTheRecordShown()
    {
        Play.Scene(Records(), "MainMenu");
        Press("SongBtn", 1f);
        Press("HardBtn", 1.1f);
        // BtnCover blocks the buttons while the record switches and is gone by 1.7 s.
        Assert.True(Play.Obj("BtnCover").activeSelf);
        Play.Until(1.7f);
        Assert.Equal("SS 426 085200", Shown());
        Assert.Equal(new Color(1f, 0.3f, 0.3f), Play.Get<Image>("Hard").color);
        Assert.False(Play.Obj("BtnCover").activeSelf);

        // Pressing the difficulty already chosen plays no change sound and leaves the record as it
        // is.
        Press("HardBtn", 1.8f);
        Assert.False(Play.Get<AudioSource>("ChangeDiffSound").isPlaying);
        Assert.Equal("SS 426 085200", Shown());
        Press("NormalBtn", 2.5f);
        Assert.Equal("A 130 052000", Shown());
    }

    [Fact]
    public void StartLoadsTheChosenChartOnceTheScreenIsDark()
    {
        var output = Play.Scene(Play.NewData(), "MainMenu");
        Press("SongBtn", 1f);
        Press("HardBtn", 2f);
        Click("StartBtn", 2.1f);
        Assert.False(Play.Get<AudioSource>("GlorMornInfo").isPlaying);
        Assert.Contains(Engine.Drawn, d => d.StartsWith("texture black"));
        Play.Until(3.5f);
        // Start is clicked at about 2 s, so the load comes roughly 1.25 to 1.3 s later, after the
        // screen has gone black.
        Assert.InRange(Play.At(output, "load Glourious_morning_hard"), 3.25f, 3.3f);
    }

    [Fact]
    public void TheTutorialButtonWorksBeforeASongIsChosen()
    {
        var output = Play.Scene(Play.NewData(), "MainMenu");
        Click("TutorialBtn", 0.5f);
        Assert.False(Play.Get<AudioSource>("GameController").isPlaying);
        Play.Until(2f);
        Assert.Equal("tutorial", Engine.SceneName);
    }

    [Fact]
    public void EscapeOpensThePauseMessageWhoseButtonsCancelOrQuit()
    {
        var output = Play.Scene(Play.NewData(), "MainMenu");
        Input.FeedKey(KeyCode.Escape);
        Play.Until(1f);
        Assert.True(Play.Obj("Cover").activeSelf);
        Assert.Equal("Are you sure you want to\nquit the game?", Play.Get<Text>("PauseMessageTitle").text);
        Assert.Equal(1f, Play.Obj("PauseMessage").transform.localScale.x);
        Input.FeedKey(KeyCode.Escape);
        Play.Until(1.1f);
        // A second Escape while the message is open loads nothing: the menu shows up only once in
        // the output.
        Assert.Single(output, l => l.EndsWith("scene MainMenu") || l.EndsWith("load MainMenu"));

        Click("PauseMessageCancel", 2f);
        Assert.False(Play.Obj("PauseMessage").activeSelf);
        Assert.False(Play.Obj("Cover").activeSelf);

        Input.FeedKey(KeyCode.Escape);
        Play.Until(3f);
        Click("PauseMessageConfirm", 4f);
        Assert.False(Play.Obj("PauseMessage").activeSelf);
        Assert.True(Engine.QuitRequested);
        Assert.Contains(output, l => l.EndsWith(" quit"));
    }

    [Fact]
    public void TheWarningOpensWithTheCoverAndItsButtonClosesBoth()
    {
        Play.Scene(Play.NewData(), "MainMenu");
        // The names are spelled as they are in the scene.
        Click("LockedSong", 1f);
        Assert.True(Play.Obj("Cover").activeSelf);
        Assert.True(Play.Obj("WariningMessageConfirm").activeSelf);
        Click("WariningMessageConfirm", 2f);
        Assert.False(Play.Obj("WariningMessage").activeSelf);
        Assert.False(Play.Obj("Cover").activeSelf);
    }

    /// <summary>
    /// A ratio of exactly 0.95 gives A, so S needs more than 0.95, and only a ratio of 1 gives SS.
    /// </summary>
    [Theory]
    [InlineData(1f, "SS")]
    [InlineData(0.951f, "S")]
    [InlineData(0.95f, "A")]
    [InlineData(0.85f, "B")]
    [InlineData(0.70f, "C")]
    [InlineData(0.55f, "No Rank")]
    public void TheRankLetterHasExclusiveLowerBounds(float ratio, string letter)
    {
        // With a score and combo of 1, only the ratio decides the letter.
        Play.Scene(Play.Saved(new SaveDataModel("GlorMorn", "Normal", ratio, 1, 1)), "MainMenu");
        Press("SongBtn", 1f);
        Assert.Equal(letter, Play.Get<Text>("Rank").text);
    }
}
