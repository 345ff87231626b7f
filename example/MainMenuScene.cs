/*
 * Builds the main menu scene, and through Message the hidden dialogs it shares with the tutorial.
 * Message makes an inactive panel shrunk to 0.05 in x, puts confirm and cancel buttons and a title
 * label under it, and passes them with the texts and timings to a GamePauseMessageController,
 * which it returns. MainMenu adds its MainMenuGlobalEventHandler before the canvas, since the
 * start, tutorial, warning and dialog buttons take its methods. It sets defaultSongInfo, cover and
 * both dialogs on that handler as they are made.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A message that scales open when shown: its two buttons, label and texts.</summary>
    static GamePauseMessageController Message(string name, GameObject canvas, string title, string confirm, string cancel,
        System.Action onConfirm, System.Action onCancel, Button retry = null)
    {
        GameObject go = UI(name, canvas, active: false);
        go.transform.localScale = new Vector3(0.05f, 1f, 1f);
        Add<Image>(go);
        // The children are named after the dialog, e.g. PauseMessageConfirm, PauseMessageCancel
        // and PauseMessageTitle, and start inactive like the panel.
        Button resume = Btn(name + "Confirm", go, confirm, onConfirm, active: false);
        Button quit = Btn(name + "Cancel", go, cancel, onCancel, active: false);
        Text label = Label(name + "Title", go, "", active: false);
        // retry is only passed through. Message makes no retry button, so the menu and tutorial
        // dialogs have none unless one is given.
        return Add<GamePauseMessageController>(go, m =>
        {
            m.resume = resume; m.quit = quit; m.retry = retry; m.label = label;
            m.delay = 0.2f; m.duration = 0.25f;
            m.title = title; m.confirm = confirm; m.cancel = cancel;
        });
    }

    static void MainMenu()
    {
        MainCamera();
        Add<SaveDataController>(Obj("SaveData"));

        GameObject controller = Obj("GameController");
        controller.tag = "GameController";
        // The menu music starts at once and loops, unlike the game's song.
        AudioSource bgm = Sound(controller, "menu", 60f, play: true);
        bgm.loop = true;
        Add<FadeController>(controller);
        var menu = Add<MainMenuGlobalEventHandler>(controller, m =>
        {
            m.targetFontSize = 40; m.oriFontSize = 30;
            m.targetSongTextColor = new Color(1f, 0.8f, 0.2f); m.oriSongTextColor = Color.white;
            m.defaultBtnColor = new Color(0.5f, 0.5f, 0.5f); m.normalBtnColor = new Color(0.2f, 0.8f, 1f); m.hardBtnColor = new Color(1f, 0.3f, 0.3f);
            m.fadeDuration = 0.5f; m.songPreviewDelay = 1f; m.songFadeDuration = 1f;
            m.choseSong = Sound(Obj("ChoseSongSound", controller), "choseSong", 0.5f);
            m.changeDiff = Sound(Obj("ChangeDiffSound", controller), "changeDiff", 0.5f);
            m.startGame = Sound(Obj("StartGameSound", controller), "startGame", 1f);
            m.confirm = Sound(Obj("ConfirmSound", controller), "confirm", 0.5f);
        });

        GameObject canvas = UI("Canvas");
        menu.defaultSongInfo = Label("DefaultSongInfo", canvas, "Choose a song").gameObject;
        Text songText = Label("SongText", canvas, "Glorious Morning");
        GameObject songInfo = UI("GlorMornInfo", canvas);
        // The song panel has its own 105 s clip, and SongBtn, a child of the song title, previews
        // it from 30 to 45 s.
        Sound(songInfo, "Glorious Morning", 105f);
        Add<SongBtnEventHandler>(UI("SongBtn", songText.gameObject), s => { s.songInfo = songInfo; s.previewStartTime = 30f; s.previewEndTime = 45f; });
        Text rank = Label("Rank", songInfo, "No Rank", 60);
        Text combo = Label("Combo", songInfo, "0");
        Text score = Label("Score", songInfo, "000000");
        Add<SongHighestRecord>(songInfo, r => { r.songName = "GlorMorn"; r.Rank = rank; r.Combo = combo; r.Score = score; });
        // One inactive, clear cover is shared by both difficulty buttons.
        GameObject btnCover = UI("BtnCover", songInfo, active: false);
        Add<Image>(btnCover, i => i.color = Color.clear);
        // Each pass makes an image, a button labelled with the difficulty and, under the button, a
        // DiffBtnEventHandler; the buttons get no onClick here.
        foreach (string diff in new[] { "Normal", "Hard" })
        {
            GameObject image = UI(diff, songInfo);
            Add<Image>(image);
            Button button = Btn(diff + "Button", image, diff);
            Add<DiffBtnEventHandler>(UI(diff + "Btn", button.gameObject), d => d.btnCover = btnCover);
        }
        Btn("StartBtn", songInfo, "Start", () => menu.StartGame("GlouriousMorning"));
        // The panel is hidden only after its children are built, and they go with it, inactive in
        // the hierarchy.
        songInfo.SetActive(false);

        Btn("TutorialBtn", canvas, "Tutorial", menu.StartTutorial);
        Btn("LockedSong", canvas, "Coming soon", menu.OnWarning);

        GameObject cover = UI("Cover", canvas, active: false);
        Add<Image>(cover, i => i.color = new Color(0f, 0f, 0f, 0.67f));
        menu.cover = cover;
        menu.PauseMessage = Message("PauseMessage", canvas, "Are you sure you want toNL+quit the game?", "OK", "Cancel", menu.OnQuit, menu.OnCancel).gameObject;
        // Both buttons of the warning close it through the same handler.
        menu.WariningMessage = Message("WariningMessage", canvas, "This song isNL+coming soon.", "OK", "Close", menu.OnCancelWarning, menu.OnCancelWarning).gameObject;
    }
}
