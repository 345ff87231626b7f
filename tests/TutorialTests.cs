/*
 * Plays the tutorial scene in real time through small helpers. WaitFor steps until an object with
 * that name exists, so it never returns if the object never appears. TapWhenGrown waits until a
 * note's z scale reaches a threshold, then taps at its x and z. Next clicks a board button and
 * runs 0.2 s, and PassEnds waits out a pass of notes. The tests walk every step, skip to the end,
 * pause, and check that a step only passes on a full score.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static GameObject WaitFor(string name)
    {
        GameObject found;
        while ((found = Engine.Objects.FirstOrDefault(g => g.name == name)) == null) Engine.Step();
        return found;
    }

    /// <summary>Taps the next note of that kind once it has grown past 94% of its growth, or just before.</summary>
    static void TapWhenGrown(string name, float scale = 3.35f)
    {
        GameObject note = WaitFor(name + "(Clone)");
        while (note.transform.localScale.z < scale) Engine.Step();
        GameTests.Tap(note.transform.position.x, note.transform.position.z, Time.realtimeSinceStartup);
    }

    static void Next(string board = "LargeMessageBoardNext")
    {
        Engine.Do(() => Engine.Click(board));
        Play.Until(Time.realtimeSinceStartup + 0.2f);
    }

    static string Large => Play.Get<Text>("LargeBoardText").text;
    static bool Shows(string board) => Play.Obj(board).activeInHierarchy;

    /// <summary>Waits out the pass of the step's notes: the next board shows, or the step plays again.</summary>
    static void PassEnds(string board)
    {
        // The fixed 3 s comes first, so the step's notes have appeared before the loop checks that
        // no popUp object is left.
        Play.Until(Time.realtimeSinceStartup + 3f);
        while (!Shows(board) && Engine.Objects.All(g => !g.name.StartsWith("popUp"))) Engine.Step();
    }

    static void Swipe(float dx) => GameTests.Swipe(Time.realtimeSinceStartup, dx, dx);

    [Fact]
    public void WalksTheStepsWithTheirNotesAndHints()
    {
        var output = Play.Run(Play.NewData(), "0.8 press TouchArea", "2.5 end");
        Assert.Equal("tutorial", Engine.SceneName);
        Next();
        Assert.True(Shows("SmallMessageBoard"));
        WaitFor("popUpBlue(Clone)");
        WaitFor("Finger(Clone)");
        // With no tap the large board stays hidden and the small one shows again: the step is
        // replayed.
        PassEnds("LargeMessageBoard");
        Assert.False(Shows("LargeMessageBoard"));
        Assert.True(Shows("SmallMessageBoard"));
        // A tap on the fully grown note is PERFECT, and the step then passes to the next large
        // board.
        TapWhenGrown("popUpBlue");
        Assert.Equal("PERFECT!", GameTests.LastRating);
        PassEnds("LargeMessageBoard");
        Assert.StartsWith("Good! Now lets increase", Large);

        Next();
        Assert.Contains("<color=#FF0000FF>RED</color>", Large);
        Assert.Contains("<color=#008DFFFF>BLUE</color>", Large);
        Next();
        Assert.Contains("<color=#00FFCDFF>left</color>", Large);
        Assert.Contains("<color=#FF9500FF>right</color>", Large);
        Next();
        // A 40-unit swipe leaves the colour on blue; the 100-unit swipe after it switches to red.
        Swipe(40f);
        Assert.True(Play.Get<TutorialController>("TutorialController").isBlue);
        Swipe(100f);
        TapWhenGrown("popUpRed");
        Play.Until(Time.realtimeSinceStartup + 2.5f);
        Assert.StartsWith("Good! Now slide your finger back", Play.Get<Text>("SmallBoardText").text);
        Swipe(-100f);
        TapWhenGrown("popUpBlue");
        PassEnds("LargeMessageBoard");
        Assert.StartsWith("When you see a note flickering", Large);

        Next();
        // Each flickering note is tapped and then followed by a swipe to the other colour.
        TapWhenGrown("popUpBlueChange");
        Swipe(100f);
        TapWhenGrown("popUpRed");
        Play.Until(Time.realtimeSinceStartup + 2.5f);
        TapWhenGrown("popUpRedChange");
        Swipe(-100f);
        TapWhenGrown("popUpBlue");
        PassEnds("LargeMessageBoard");
        Assert.Contains("<color=#00FF26FF>HOLD</color> note", Large);

        Next();
        Next();
        var hold = WaitFor("popUpLong(Clone)").GetComponent<PopUpLongController>();
        // The hold marker is the first child of the note's second child, and the touch follows its
        // position.
        Transform marker = hold.transform.GetChild(1).GetChild(0);
        while (hold.transform.localScale.z < 1f) Engine.Step();
        Assert.NotNull(Play.Obj("Finger(Clone)"));
        // Touch 2 begins on the marker and moves with it every frame until the hold note is
        // destroyed; it ends only after that.
        Input.FeedTouch(2, TouchPhase.Began, GameTests.Screen(marker.position.x, marker.position.z));
        while (hold != null)
        {
            Engine.Step();
            if (hold != null) Input.FeedTouch(2, TouchPhase.Moved, GameTests.Screen(marker.position.x, marker.position.z));
        }
        Input.FeedTouch(2, TouchPhase.Ended, Vector2.zero);
        PassEnds("LargeMessageBoard");
        Assert.StartsWith("Congrats!", Large);
    }

    [Fact]
    public void TheLastNextWritesTheMarkerAndLoadsTheMenu()
    {
        string data = Play.NewData();
        Play.Scene(data, "tutorial");
        Next();
        // Thirteen boards are clicked in all: the first plus twelve, where steps 2, 3, 4, 7, 10
        // and 11 use the large board and the rest use the small one.
        for (int step = 1; step < 13; step++) Next(step == 2 || step == 3 || step == 4 || step == 7 || step == 10 || step == 11 ? "LargeMessageBoardNext" : "SmallMessageBoardNext");
        Assert.StartsWith("Congrats!", Large);
        Next();
        Assert.Contains(Engine.Drawn, d => d.StartsWith("texture black"));
        Play.Until(Time.realtimeSinceStartup + 1.5f);
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.True(File.Exists(Path.Combine(data, "tutorialpassed.dat")));
        // On a fresh run of the title with the same data, the marker file sends the touch to
        // MainMenu.
        Play.Run(data, "0.8 press TouchArea", "2.5 end");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void EscapePausesAndItsQuitLeavesForTheMenu()
    {
        string data = Play.NewData();
        Play.Scene(data, "tutorial");
        // Escape sets the time scale to 0 and shows the confirm panel, and Cancel restores the
        // time scale to 1.
        Input.FeedKey(KeyCode.Escape);
        Play.Until(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Obj("PauseMessageConfirm").activeSelf);
        Next("PauseMessageCancel");
        Play.Until(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Obj("PauseMessage").activeSelf);

        Input.FeedKey(KeyCode.Escape);
        Play.Until(3f);
        // Confirming the pause quit loads the menu and still writes the marker file.
        Next("PauseMessageConfirm");
        Play.Until(5f);
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.True(File.Exists(Path.Combine(data, "tutorialpassed.dat")));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ANoteStepPassesOnlyOnAFullScore(bool twoNotes)
    {
        Play.Scene(Play.NewData(), "tutorial");
        Next();
        if (twoNotes)
        {
            // These seven boards skip ahead to the step with the flickering note.
            foreach (string board in new[] { "SmallMessageBoardNext", "LargeMessageBoardNext", "LargeMessageBoardNext", "LargeMessageBoardNext", "SmallMessageBoardNext", "SmallMessageBoardNext", "LargeMessageBoardNext" })
                Next(board);
            // Tapping at a scale of 2.8, below the default 3.35, scores 300 across two notes (100
            // for the single note below). PassEnds then shows the step failing: the large board
            // stays hidden and the score is reset to 0.
            TapWhenGrown("popUpBlueChange", 2.8f);
            Swipe(100f);
            TapWhenGrown("popUpRed");
            Assert.Equal(300, GameTests.Score);
        }
        else
        {
            TapWhenGrown("popUpBlue", 2.8f);
            Assert.Equal(100, GameTests.Score);
        }
        PassEnds("LargeMessageBoard");
        Assert.False(Shows("LargeMessageBoard"));
        Assert.Equal(0, GameTests.Score);
    }
}
