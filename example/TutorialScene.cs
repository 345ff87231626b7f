/*
 * Builds the tutorial scene on the same field and note prefabs as the game, with a
 * TutorialController in place of GameController, plus a finger prefab. Board makes a panel, moves
 * the given texts under it and adds a Next button. The TutorialController is added before any
 * board because both boards' Next buttons take its onNext, and the pause dialog takes its OnQuit
 * and OnCancel. The texts are made at the root and reparented by Board.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A message board: its text, and a next button wired to onNext.</summary>
    static GameObject Board(string name, GameObject canvas, System.Action onNext, params Text[] texts)
    {
        GameObject board = UI(name, canvas);
        Add<Image>(board);
        foreach (Text t in texts) t.transform.parent = board.transform;
        Btn(name + "Next", board, "Next", onNext);
        return board;
    }

    static void Tutorial()
    {
        GameObject controller = Obj("TutorialController");
        // It is tagged GameController like the game's controller and passed to Field, so the
        // lasers reference it.
        controller.tag = "GameController";
        Field(controller);
        Notes notes = NotePrefabs();
        Sound(controller, "Glorious Morning", 105f);
        Add<FadeController>(controller);

        GameObject finger = Obj("Finger");
        Add<SpriteRenderer>(Obj("FingerSprite", finger));
        // The finger prefab is a sprite child with displacement 1, given to the controller below.
        Add<FingerHandler>(finger, f => f.displacement = 1f);
        Engine.MakePrefab(finger);

        var tutorial = Add<TutorialController>(controller, t =>
        {
            t.popUpBlue = notes.blue; t.popUpRed = notes.red; t.popUpBlueChange = notes.blueChange;
            t.popUpRedChange = notes.redChange; t.popUpLong = notes.hold; t.finger = finger;
            t.duration = 0.8; t.expectedPopUpScale = 3.5f; t.laserFadeoutSpeed = 5f;
            t.confirmAudio = Sound(Obj("ConfirmSound", controller), "confirm", 0.5f);
            t.cancelAudio = Sound(Obj("CancelSound", controller), "cancel", 0.5f);
        });

        GameObject canvas = UI("Canvas");
        GameObject cover = UI("Cover", canvas);
        Add<Image>(cover, i => i.color = new Color(0f, 0f, 0f, 0.5f));
        tutorial.cover = cover;
        // The pause button is made with no click handler here.
        tutorial.pauseBtn = Btn("PauseBtn", canvas, "||");

        // The large board's second Text is the step's text, coloured by TutorialContentHandler.
        Text content = Label("LargeBoardText", null, "Welcome! Notes grow on the beat:\ntap each one as it reaches its full size.");
        Add<TutorialContentHandler>(content.gameObject);
        tutorial.largeMessageBoard = Board("LargeMessageBoard", canvas, tutorial.onNext, Label("LargeBoardTitle", null, "Tutorial"), content);
        tutorial.lmbText = content;
        tutorial.smbText = Label("SmallBoardText", null, "Hit the BLUE note just as it reaches its full size.\nGet a PERFECT to proceed.");
        // Both boards advance through the same onNext; the small one starts hidden and the large
        // one shown.
        tutorial.smallMessageBoard = Board("SmallMessageBoard", canvas, tutorial.onNext, tutorial.smbText);
        tutorial.smallMessageBoard.SetActive(false);

        GameObject quitCover = UI("OnQuitCover", canvas, active: false);
        Add<Image>(quitCover, i => i.color = new Color(0f, 0f, 0f, 0.67f));
        tutorial.OnQuitCover = quitCover;
        // Unlike the quit cover, the load cover has no Image.
        tutorial.OnLoadCover = UI("OnLoadCover", canvas, active: false);
        tutorial.PauseMessage = Message("PauseMessage", canvas, "Do you want to leaveNL+the tutorial?", "OK", "Cancel", tutorial.OnQuit, tutorial.OnCancel).gameObject;
    }
}
