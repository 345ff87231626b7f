using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    // Play.Scene loads the chart at the end of the first frame; GameController starts in the second.
    const float Started = 2f / 60f;

    /// <summary>When a note of the chart reaches full size: the song starts 3.5 s in, a note grows for 0.8 s.</summary>
    public static float Beat(double chartTime) => Started + 3.5f + (float)chartTime + 0.02f;

    /// <summary>
    /// World units map to 108 px around the point (960, 540). For example, (0, 3) gives (960, 864)
    /// and (-2.5, 0) gives (690, 540).
    /// </summary>
    public static Vector2 Screen(float x, float z) => new Vector2(960f + x * 108f, 540f + z * 108f);

    /// <summary>
    /// Stepping stops once one more frame would reach the time, so Began is read in the frame
    /// nearest to it. The 1e-4 s slack absorbs float error. Began and Ended each get a frame of
    /// their own.
    /// </summary>
    internal static void Tap(float x, float z, float at)
    {
        while (Time.realtimeSinceStartup + Engine.FrameTime < at - 1e-4f) Engine.Step();
        Input.FeedTouch(0, TouchPhase.Began, Screen(x, z));
        Engine.Step();
        Input.FeedTouch(0, TouchPhase.Ended, Screen(x, z));
        Engine.Step();
    }

    /// <summary>Finger 1 moves across the screen's lower edge, one frame a step, then lifts.</summary>
    internal static void Swipe(float at, params float[] steps)
    {
        // All the touch events are queued before any frame runs. The steps.Length + 2 frames then
        // give one frame to Began, one to each move and one to Ended.
        Play.Until(at);
        var p = new Vector2(600f, 30f);
        Input.FeedTouch(1, TouchPhase.Began, p);
        foreach (float dx in steps) Input.FeedTouch(1, TouchPhase.Moved, p = p + new Vector2(dx, 0f));
        Input.FeedTouch(1, TouchPhase.Ended, p);
        for (int i = 0; i < steps.Length + 2; i++) Engine.Step();
    }

    /// <summary>
    /// LastRating takes the last rating text in Engine.Objects. RatingNear is for tests that need
    /// the rating at a given place.
    /// </summary>
    public static int Score => Play.Get<ScoreHandler>("Score").score;
    public static string LastRating => Engine.Objects.Where(g => g.name == "Text(Clone)").Select(g => g.GetComponent<TextMesh>().text).LastOrDefault();
    static Color Tint(string name) => Play.Get<Renderer>(name).material.GetColor("_TintColor");

    [Fact]
    public void TheNormalChartRatesTapsOnTheBeatAndCountsTheScore()
    {
        var output = Play.Run(Play.Saved(), "0.8 press TouchArea", "2.5 press SongBtn", "3.5 click StartBtn", "6 show");
        Assert.Contains(output, l => l.EndsWith("load Glourious_morning_normal"));
        Assert.Equal("Ready", Play.Get<GUIText>("ReadyGo(Clone)").text);
        // This shifts Beat's times, which assume a load at the end of the first frame, onto this
        // run's real load. For example, a load printed at 3.55 gives start = 3.55 + 0.0167 -
        // 0.0333 ≈ 3.533.
        float start = Play.At(output, "load Glourious_morning_normal") + 1f / 60f - Started;
        Play.Until(start + 3f);
        Assert.Equal("GO", Play.Get<GUIText>("ReadyGo(Clone)").text);
        Play.Until(start + 3.45f);
        Assert.Equal(0.96f, Tint("BlueBeam").g, 2);
        Play.Until(start + 3.6f);
        Assert.Null(Play.Obj("ReadyGo(Clone)"));

        // Each PERFECT adds 200: two taps give 400 and a combo text of "2\n".
        Tap(0f, 0f, start + Beat(0));
        Assert.Equal("PERFECT!", LastRating);
        Assert.Contains("000200", Engine.Drawn);
        Tap(0f, 3f, start + Beat(0.468));
        Assert.Equal(400, Score);
        Assert.Contains("000400", Engine.Drawn);
        Assert.Equal("2\n", Play.Get<TextMesh>("Combo").text);
        Assert.True(Play.Obj("ComboLabel").activeSelf);

        Tap(0f, -3f, start + Beat(0.748));
        Assert.Equal("3\n", Play.Get<TextMesh>("Combo").text);
        // A tap far from any note leaves the score at 600, the total of the three PERFECT taps
        // before it.
        Tap(8f, -4.5f, start + Beat(1.625) - 0.5f);
        Assert.Equal(600, Score);
        // Tapping 0.3 s early rates BAD and blanks the combo text. maxCombo below still keeps 3.
        Tap(-2.5f, 0f, start + Beat(1.625) - 0.3f);
        Assert.Equal("BAD", LastRating);
        Assert.Equal("", Play.Get<TextMesh>("Combo").text);
        Play.Until(start + Beat(2.027) + 0.45f);
        Assert.Equal("MISS", RatingNear(Vector3.zero));
        Assert.Equal(3, Play.Get<ComboHandler>("Combo").maxCombo);
        // A change note missed takes its arrow with it.
        Play.Until(start + Beat(2.307) + 0.45f);
        Assert.Equal("MISS", RatingNear(new Vector3(0f, 0f, -3f)));
        Assert.Null(Play.Obj("Arrow(Clone)"));
    }

    [Fact]
    public void SwipesSwitchTheSpaceBetweenBlueAndRed()
    {
        // Started in the scene directly, so Beat times need no offset.
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        Tap(0f, -3f, Beat(0.748));
        // Two moves of 100 px to the right switch the space to red. The taps below then read the
        // red colours.
        Swipe(Beat(0.748) + 0.1f, 100f, 100f);
        Assert.False(Play.Get<GameController>("GameController").isBlue);
        Play.Until(Beat(1.625) - 0.3f);
        Assert.Equal(new Color(1f, 0f, 0f), Play.Get<Renderer>("BG").material.color);
        Assert.Equal(0.419f, Tint("RedBeam").g, 2);
        Assert.Equal(0.302f, Tint("BlueBeam").g, 2);

        // The note at 1.625 rated BAD in blue in the rule tests, but it rates PERFECT here in red.
        // The 600 is three PERFECT taps at 200 each; BAD adds nothing.
        Tap(-2.5f, 0f, Beat(1.625));
        Assert.Equal("PERFECT!", LastRating);
        Tap(1.9f, 2.8f, Beat(2.822));
        Assert.Equal("BAD", LastRating);
        Swipe(Beat(2.822) + 0.1f, -100f, -100f);
        Tap(-2.9f, 0.3f, Beat(3.220));
        Assert.Equal("PERFECT!", LastRating);
        Assert.Equal(600, Score);
    }

    /// <summary>The rating shown nearest to the place: BAD and MISS show below a note, the others on it.</summary>
    public static string RatingNear(Vector3 place) => Engine.Objects.Where(g => g.name == "Text(Clone)")
        .OrderBy(g => (g.transform.position - place).magnitude).Select(g => g.GetComponent<TextMesh>().text).FirstOrDefault();

    /// <summary>Keeps finger 2 on the newest hold note's marker, frame by frame, for that share of its sweep; returns its rating.</summary>
    static string Hold(float share)
    {
        // The newest hold note is taken with Last. Its marker is child 0 of its second child.
        var note = Engine.Objects.Last(g => g.name == "popUpLong(Clone)").GetComponent<PopUpLongController>();
        Transform marker = note.transform.GetChild(1).GetChild(0);
        Func<Vector2> at = () => Screen(marker.position.x, marker.position.z);
        Vector3 last = marker.position;
        // last holds the marker's place from the frame before each step. This gives RatingNear a
        // place even after the note is gone.
        Action step = () => { last = marker.position; Engine.Step(); };
        while (note.transform.localScale.z < 1f) step();
        Input.FeedTouch(2, TouchPhase.Began, at());
        step();
        // At 60 frames a second, the loop holds for share × duration × 60 frames; with share 0.5
        // and a 2 s note that is 60 frames. The note != null check uses the stub's equality, so
        // the loop ends once the note is destroyed.
        for (int frame = 0; frame < share * note.duration * 60f && note != null; frame++)
        {
            Input.FeedTouch(2, TouchPhase.Moved, at());
            step();
        }
        Input.FeedTouch(2, TouchPhase.Ended, at());
        while (note.wave != null) step();
        return RatingNear(last);
    }

    [Fact]
    public void HoldingTheMarkerThroughItsSweepIsPerfectAndLettingGoAMiss()
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        Play.Until(Beat(26.083) - 0.5f);
        var end = Engine.Objects.Last(g => g.name == "TouchPointEnd").GetComponent<SliderReachTheEndHandler>();
        // A share of 1.1 keeps the finger down past the end of the sweep. This is why the end
        // marker's entered flag is set.
        Assert.Equal("PERFECT!", Hold(1.1f));
        Assert.True(end.entered);
        Assert.Equal(200, Score);
        Play.Until(Beat(27.656) - 0.5f);
        // Hold(0) releases in the frame after touching, so the note is a MISS and the score stays
        // 200.
        Assert.Equal("MISS", Hold(0f));
        Assert.Equal(200, Score);
    }

    [Theory]
    [InlineData(0.4f, "BAD", 0)]
    [InlineData(0.7f, "GREAT", 100)]
    public void AHoldIsRatedByTheShareOfTheSweepHeld(float share, string rating, int score)
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        Play.Until(Beat(26.083) - 0.5f);
        Assert.Equal(rating, Hold(share));
        Assert.Equal(score, Score);
    }

    [Fact]
    public void TheEndOfTheSongHandsTheRecordToTheResults()
    {
        var output = Play.Scene(Play.NewData(), "Glourious_morning_normal");
        Tap(0f, 0f, Beat(0));
        Tap(0f, 3f, Beat(0.468));
        Play.Until(Beat(105) + 0.2f);
        Assert.Equal(-5f, Play.Get<Rigidbody>("BlueLaser").velocity.x);
        Assert.Equal(5f, Play.Get<Rigidbody>("RedLaser").velocity.x);
        Assert.Null(Play.Obj("Score"));
        Play.Until(Beat(105) + 1.8f);
        Assert.Equal("rank", Engine.SceneName);
        PerformanceRecord record = PerformanceRecord.pr;
        // fullScore 58200 is fullCombo 291 × 200, so each note is worth 200 at best. The hard
        // chart below gives 426 × 200 = 85200.
        Assert.Equal(new[] { 400, 2, 58200, 291 }, new[] { record.score, record.combo, record.fullScore, record.fullCombo });
        Assert.Equal("Glourious_morning_normal", record.sceneName);
    }

    [Fact]
    public void TheHardChartsChangeNotesSwitchTheLasersByThemselves()
    {
        Play.Scene(Play.NewData(), "Glourious_morning_hard");
        Assert.Equal(85200, PopUpInstantiate.fullScore);
        Assert.Equal(426, PopUpInstantiate.fullCombo);
        Tap(3f, 0f, Beat(0));
        Assert.Equal("PERFECT!", LastRating);
        Play.Until(Beat(0.748) + 0.2f);
        Assert.Equal(0.419f, Tint("RedBeam").g, 2);
        Assert.Equal(0.302f, Tint("BlueBeam").g, 2);
    }
}

/// <summary>
/// The offsets count from the moment the note is full size: -0.4 is BAD, -0.2 and +0.3 are GREAT,
/// and -0.05 is PERFECT. The last case taps on time but rates BAD, because that note does not match
/// the blue space.
/// </summary>
public class GameRuleTests
{
    [Theory]
    [InlineData(0f, 0f, 0.0, -0.4f, "BAD")]
    [InlineData(0f, 0f, 0.0, -0.2f, "GREAT")]
    [InlineData(0f, 0f, 0.0, -0.05f, "PERFECT!")]
    [InlineData(0f, 0f, 0.0, 0.3f, "GREAT")]
    [InlineData(-2.5f, 0f, 1.625, 0f, "BAD")]
    public void ATapIsRatedByHowFarTheNoteHasGrownAndItsColour(float x, float z, double chartTime, float offset, string rating)
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        GameTests.Tap(x, z, GameTests.Beat(chartTime) + offset);
        Assert.Equal(rating, GameTests.LastRating);
    }

    /// <summary>
    /// Steps are pixel moves. 150 px in total stays blue and 200 switches. After moving back 10 px,
    /// only the 100 px after the turn counts, so it stays blue.
    /// </summary>
    [Theory]
    [InlineData(true, 80f, 70f)]
    [InlineData(false, 100f, 100f)]
    [InlineData(true, 100f, -10f, 100f)]
    public void ASwipeSwitchesPastATwelfthOfTheWidthAndAMoveBackStartsItAgain(bool staysBlue, params float[] steps)
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        GameTests.Swipe(1f, steps);
        Assert.Equal(staysBlue, Play.Get<GameController>("GameController").isBlue);
    }

    [Fact]
    public void ABannerMarksEachComboMilestoneOnce()
    {
        Play.Scene(Play.NewData(), "Glourious_morning_normal");
        var combo = Play.Get<ComboHandler>("Combo");
        // Takes only the first line of each banner's text, which is the combo number.
        string Banners() => string.Join(",", Engine.Objects.Where(g => g.name == "BigCombo(Clone)").Select(g => g.GetComponent<GUIText>().text.Split('\n')[0]));
        foreach (int c in new[] { 49, 50, 99 })
        {
            // Setting tempCombo directly and running two frames lets the handler react. 49 and 99
            // add no banner. Jumping to 250 adds only the 100 banner.
            combo.tempCombo = c;
            Engine.Step();
            Engine.Step();
        }
        Assert.Equal("50", Banners());
        combo.tempCombo = 250;
        Engine.Step();
        Engine.Step();
        Assert.Equal("50,100", Banners());
        Assert.Equal(250, combo.maxCombo);
    }
}
