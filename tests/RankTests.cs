/*
 * Checks the rank scene shown after a chart: the timing of its reveal, its letter thresholds, its
 * saving, and its Retry and Quit buttons. Results loads the chart, writes the given totals into
 * PerformanceRecord.pr, loads "rank" and steps once, the way a finished play hands over. RankTests
 * follows the reveal over time: the score counts up, then the combo, then the letter with sound
 * and particles, then the buttons. RankRuleTests sets the full score to 1000 and the full combo to
 * 10, so that each case reads as plain fractions. It also covers the zero-score case and a rank
 * scene opened with no play before it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankTests
{
    /// <summary>The results of a play of the normal chart, handed over as GameController hands them.</summary>
    static System.Collections.Generic.List<string> Results(int score, int combo, int fullScore = 58200, int fullCombo = 291)
    {
        // The chart scene is loaded before the record is filled, so the rank scene is reached from
        // a chart, as after a real play.
        var output = Play.Scene(Play.NewData(), "Glourious_morning_normal");
        PerformanceRecord pr = PerformanceRecord.pr;
        pr.score = score; pr.combo = combo; pr.fullScore = fullScore; pr.fullCombo = fullCombo;
        pr.sceneName = "Glourious_morning_normal";
        Application.LoadLevel("rank");
        Engine.Step();
        return output;
    }

    static string Text(string name) => Play.Get<Text>(name).text;

    [Fact]
    public void ThePlayIsRankedScoreFirstThenComboThenTheLetter()
    {
        Results(52000, 200);
        Play.Until(1.6f);
        // At 1.6 s the score is still counting up; by 3 s it shows the full value padded to six
        // digits.
        Assert.InRange(int.Parse(Text("Score")), 10000, 40000);
        Play.Until(3f);
        Assert.Equal("052000", Text("Score"));
        Assert.Equal("200", Text("Combo"));
        // The letter stays hidden until the score and combo are done.
        Assert.False(Play.Obj("Rank").activeSelf);
        Play.Until(4.5f);
        // A score ratio of 52000/58200 ≈ 0.89 with a combo ratio of 200/291 ≈ 0.69 gives an A
        // here, drawn at size 120 in red.
        Assert.Equal("A", Text("Rank"));
        Assert.Equal(120, Play.Get<Text>("Rank").fontSize);
        Assert.Equal(new Color(1f, 0f, 0f), Play.Get<Text>("Rank").color);
        Assert.True(Play.Obj("Particle System").activeSelf);
        Assert.True(Play.Get<AudioSource>("RankSound").isPlaying);
        // The cover is still up while the letter shows; it is gone by 5.5 s, when Retry and Quit
        // appear.
        Assert.True(Play.Obj("Cover").activeSelf);
        Play.Until(5.5f);
        Assert.True(Play.Obj("Retry").activeSelf && Play.Obj("Quit").activeSelf);
        Assert.False(Play.Obj("Cover").activeSelf);
    }

    [Fact]
    public void ThePlayIsSavedKeepingTheBestOfEachAndTheMenuShowsIt()
    {
        // The stored record holds rank 0.9, score 100 and combo 1; the play below taps two notes.
        string data = Play.Saved(new SaveDataModel("GlorMorn", "Normal", 0.9f, 100, 1));
        var output = Play.Scene(data, "MainMenu");
        Engine.Do(() => Engine.Press("SongBtn"));
        Play.Until(1f);
        Play.Click("StartBtn", 2f);
        // The chart start is set one 60 Hz frame before the logged load (1/60 − 2/60 = −1/60 s),
        // and each tap lands on its beat from there.
        float start = Play.At(output, "load Glourious_morning_normal") + 1f / 60f - 2f / 60f;
        GameTests.Tap(0f, 0f, start + GameTests.Beat(0));
        GameTests.Tap(0f, 3f, start + GameTests.Beat(0.468));
        // The test runs 1.8 s past Beat(105) so that the chart has handed over to the rank scene.
        Play.Until(start + GameTests.Beat(105) + 1.8f);
        Assert.Equal("rank", Engine.SceneName);
        Engine.Step();

        SaveDataModel saved = SaveDataController.instance.saveDataList.Single();
        // The best of each value is kept: rank 0.9 from the old record, and score 400 and combo 2
        // from this play, in one merged entry.
        Assert.Equal((0.9f, 400, 2), (saved.rank, saved.score, saved.maxCombo));
        Assert.True(File.Exists(Path.Combine(data, "performance.dat")));

        Play.Until(Time.realtimeSinceStartup + 6f);
        Play.Click("Quit", 2f);
        Assert.Equal("MainMenu", Engine.SceneName);
        Engine.Do(() => Engine.Press("SongBtn"));
        Play.Until(Time.realtimeSinceStartup + 1f);
        // The menu draws the stored rank 0.9 as the letter A, next to the combo and the six-digit
        // score.
        Assert.Equal("A 2 000400", Text("Rank") + " " + Text("Combo") + " " + Text("Score"));
    }

    [Fact]
    public void RetryStopsTheMusicAndReloadsTheChart()
    {
        var output = Results(52000, 200);
        Play.Until(6f);
        Play.Click("Retry", 0.5f);
        // Retry stops the chart's audio at once, colours its label and disables the button, and
        // the chart loads a second time by 7.5 s.
        Assert.False(Play.Get<AudioSource>("GameController").isPlaying);
        Assert.Equal(new Color(0f, 1f, 0.215f, 1f), Play.Get<Text>("RetryLabel").color);
        Assert.False(Play.Get<Button>("Retry").interactable);
        Play.Until(7.5f);
        Assert.Equal(2, output.Count(l => l.EndsWith("load Glourious_morning_normal")));
    }

    [Fact]
    public void QuitFadesToTheMenu()
    {
        var output = Results(52000, 200);
        Play.Until(6f);
        Play.Click("Quit", 0.5f);
        // Quit draws a black texture as a fade, and the menu is loaded by 7.5 s.
        Assert.Contains(Engine.Drawn, d => d.StartsWith("texture black"));
        Play.Until(7.5f);
        Assert.Equal("MainMenu", Engine.SceneName);
    }
}

public class RankRuleTests
{
    /// <summary>
    /// With full values of 1000 and 10 the cases show the limits: combo 6/10 with a full score is S
    /// but 5/10 is A, 900 with 4 is B, 700 with 7 is C, and 500 gets No Rank even with a full
    /// combo.
    /// </summary>
    [Theory]
    [InlineData(1000, 10, "SS")]
    [InlineData(1000, 6, "S")]
    [InlineData(1000, 5, "A")]
    [InlineData(900, 4, "B")]
    [InlineData(700, 7, "C")]
    [InlineData(500, 10, "No Rank")]
    public void TheRankLettersHaveExclusiveLowerBounds(int score, int combo, string letter)
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        PerformanceRecord.pr.score = score;
        PerformanceRecord.pr.combo = combo;
        PerformanceRecord.pr.fullScore = 1000;
        PerformanceRecord.pr.fullCombo = 10;
        PerformanceRecord.pr.sceneName = "Glourious_morning_normal";
        Application.LoadLevel("rank");
        Play.Until(5f);
        Assert.Equal(letter, Play.Get<Text>("Rank").text);
    }

    [Fact]
    public void AZeroScoreFadesInAndGetsNoRankAtAThirdOfTheSize()
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        PerformanceRecord.pr.fullScore = 58200;
        PerformanceRecord.pr.fullCombo = 291;
        PerformanceRecord.pr.sceneName = "Glourious_morning_normal";
        Application.LoadLevel("rank");
        Engine.Step();
        // A label larger than that third: the size shrinks to it as the letters fade in.
        Play.Get<Text>("Rank").fontSize = 100;
        Play.Until(0.8f);
        Assert.Equal("000000", Play.Get<Text>("Score").text);
        Assert.InRange(Play.Get<Text>("Score").color.a, 0.1f, 0.9f);
        Play.Until(4f);
        Assert.Equal("No Rank", Play.Get<Text>("Rank").text);
        // 40 is a third of the 120 used for a ranked letter, and the fade ends fully opaque with
        // no sound and no particles.
        Assert.Equal(40, Play.Get<Text>("Rank").fontSize);
        Assert.Equal(1f, Play.Get<Text>("Rank").color.a, 2);
        Assert.False(Play.Get<AudioSource>("RankSound").isPlaying);
        Assert.False(Play.Obj("Particle System").activeSelf);
    }

    [Fact]
    public void WithoutARecordTheSampleIsRankedAndNothingIsSaved()
    {
        string data = Play.NewData();
        // Opened directly, the scene ranks its sample (score 50000, rank A) and writes no
        // performance.dat.
        var output = Play.Scene(data, "rank");
        Play.Until(6f);
        Assert.Equal("050000", Play.Get<Text>("Score").text);
        Assert.Equal("A", Play.Get<Text>("Rank").text);
        Assert.False(File.Exists(Path.Combine(data, "performance.dat")));
        Engine.Do(() => Engine.Click("Retry"));
        Play.Until(9f);
        Assert.Equal("rank", Engine.SceneName);
        // Retry with no chart behind it loads nothing: the scene stays rank and the output holds
        // only the first load line.
        Assert.Single(output, l => l.Contains(" load "));
    }
}
