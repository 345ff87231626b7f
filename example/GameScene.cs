/*
 * Builds the two chart scenes in code. NotePrefabs first makes the text, explosion and arrow
 * objects, then hands those same three to every note it builds, so all five note prefabs share
 * them. Field lays out the camera, lasers, background and combo display, and hands the controller
 * object it is given to both lasers. Game creates that controller, calls both, adds the chart
 * component for the chosen difficulty, and fills GameController and GameStateHandler with the
 * results. GameStateHandler is added before any button because the buttons take its methods as
 * click handlers, and its references are filled last, once the pause menu exists.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The note prefabs the game and the tutorial share.</summary>
    class Notes
    {
        public GameObject blue, red, blueChange, redChange, hold;
    }

    /// <summary>A flat note: a box collider and a renderer tinted by "_TintColor", growing from scale 1.</summary>
    static GameObject Note(string name, Color tint, GameObject text, GameObject explosion, GameObject arrow)
    {
        GameObject note = Obj(name);
        // Y is the axis the downward camera in Field looks along, so a y scale of 0 leaves the
        // note flat on the x-z plane; the hold note and the arrow are flattened the same way.
        note.transform.localScale = new Vector3(1f, 0f, 1f);
        // The collider is half a unit square in x and z, centred on the note.
        Add<BoxCollider>(note, b => b.size = new Vector3(0.5f, 1f, 0.5f));
        Add<Renderer>(note).material.SetColor("_TintColor", tint);
        // Only these four names get a controller. The plain notes' controllers take no arrow, so
        // the null passed for them goes unused, and any other name gives a note with no
        // controller.
        if (name == "popUpBlue") Add<PopUpBlueController>(note, c => { c.text = text; c.popUpExplosion = explosion; });
        if (name == "popUpRed") Add<PopUpRedController>(note, c => { c.text = text; c.popUpExplosion = explosion; });
        if (name == "popUpBlueChange") Add<PopUpBlueContrllerTwo>(note, c => { c.text = text; c.popUpExplosion = explosion; c.arrow = arrow; });
        if (name == "popUpRedChange") Add<PopUpRedControllerTwo>(note, c => { c.text = text; c.popUpExplosion = explosion; c.arrow = arrow; });
        // The caller keeps the object MakePrefab returns, not the local note.
        return Engine.MakePrefab(note);
    }

    static Notes NotePrefabs()
    {
        // Text, explosion and arrow are built once. The local objects, not what MakePrefab
        // returns, go to every note, so the four flat notes and the hold note share them; the hold
        // note takes no arrow.
        GameObject text = Obj("Text");
        Add<TextMesh>(text);
        Add<TextHandler>(text);
        Engine.MakePrefab(text);
        GameObject explosion = Obj("Explosion");
        Add<ParticleSystem>(explosion);
        Add<DestroyByTime>(explosion, d => d.lifetime = 0.5f);
        Engine.MakePrefab(explosion);
        GameObject arrow = Obj("Arrow");
        arrow.transform.localScale = new Vector3(0.05f, 0f, 0.05f);
        // The sprite sits on a child and starts at alpha 0.2, while the controller on the parent
        // is given 0.8 as its targetedAlpha.
        Add<SpriteRenderer>(Obj("ArrowSprite", arrow), s => s.color = new Color(1f, 1f, 1f, 0.2f));
        Add<ArrowController>(arrow, a => a.targetedAlpha = 0.8f);
        Engine.MakePrefab(arrow);

        // hold stays null here and is set at the end, once its children exist.
        var notes = new Notes
        {
            blue = Note("popUpBlue", new Color(0f, 0.5f, 1f, 0.3f), text, explosion, null),
            red = Note("popUpRed", new Color(1f, 0.2f, 0.2f, 0.3f), text, explosion, null),
            blueChange = Note("popUpBlueChange", new Color(0.514f, 0.514f, 0.514f, 0.1f), text, explosion, arrow),
            redChange = Note("popUpRedChange", new Color(1f, 0f, 0f, 0.1f), text, explosion, arrow),
        };

        // The hold note: outline and stroke first, the marker at GetChild(1).GetChild(0) sliding from
        // local x 0 to -1.6 into touchPointEnd, the pivot it sweeps around, and the wave that follows
        // the holding finger.
        GameObject hold = Obj("popUpLong");
        hold.transform.localScale = new Vector3(1f, 0f, 0.25f);
        // Centre -0.8 and width 2 make the collider run from local x -1.8 to 0.2, which covers the
        // whole stroke down to TouchPointEnd.
        Add<BoxCollider>(hold, b => { b.center = new Vector3(-0.8f, 0f, 0f); b.size = new Vector3(2f, 1f, 1f); });
        // Outline and stroke tints start at alpha 0, so both begin invisible.
        Add<Renderer>(Obj("Outline", hold)).material.SetColor("_TintColor", new Color(0.478f, 0.478f, 0.478f, 0f));
        GameObject track = Obj("Stroke", hold);
        Add<Renderer>(track).material.SetColor("_TintColor", new Color(0.537f, 1f, 0.576f, 0f));
        GameObject touch = Obj("TouchPoint", track);
        Add<BoxCollider>(touch, b => b.size = new Vector3(0.3f, 1f, 1f));
        // Unity reports trigger contacts only when one of the two colliders has a Rigidbody;
        // TouchPoint carries it, and TouchPointEnd is the trigger.
        Add<Rigidbody>(touch);
        // The end trigger is 0.1 wide at -1.7, so it spans -1.75 to -1.65 of the stroke. The
        // 0.3-wide TouchPoint at -1.6 spans -1.75 to -1.45 and so overlaps it, which matches where
        // the slide ends.
        GameObject end = Obj("TouchPointEnd", track, -1.7f);
        Add<BoxCollider>(end, b => { b.size = new Vector3(0.1f, 1f, 1f); b.isTrigger = true; });
        Add<SliderReachTheEndHandler>(end);
        // A pivot at -0.8 is the collider's centre, the middle of the hold note's span.
        GameObject pivot = Obj("Pivot", hold, -0.8f);
        GameObject wave = Obj("Wave", hold);
        Add<SphereCollider>(wave, s => s.radius = 1f);
        // The wave gets the same TouchPoint the controller gets, with speed 3.
        Add<waveController>(wave, w => { w.touch = touch; w.speed = 3f; });
        Add<PopUpLongController>(hold, c =>
        {
            c.touch = touch; c.touchPointEnd = end; c.text = text; c.popUpExplosion = explosion;
            c.wave = wave; c.pivot = pivot.transform; c.expectedTextScale = 3.5f;
        });
        // notes.hold becomes the MakePrefab result, as the flat notes do in Note.
        notes.hold = Engine.MakePrefab(hold);
        return notes;
    }

    /// <summary>
    /// What the game and the tutorial play on: the camera looking down on the x-z plane (the screen's
    /// centre is world (0, 0), 108 pixels a unit), the lasers, the background, the score and the combo.
    /// </summary>
    static void Field(GameObject controller)
    {
        // At y 10 and turned 90 degrees about x, the camera looks down -y, with +z as screen up
        // and +x as right. An orthographicSize of 5 is the half height, so the view is 10 units
        // tall.
        GameObject cam = Obj("Main Camera", y: 10f);
        cam.tag = "MainCamera";
        cam.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
        Add<Camera>(cam, c => { c.orthographic = true; c.orthographicSize = 5f; });

        // The two lasers stand 8.4 units left and right of centre. Each is handed the controller
        // passed in, so that object must already exist when Field is called.
        GameObject blue = Obj("BlueLaser", x: -8.4f);
        blue.tag = "BlueLaser";
        Add<Renderer>(Obj("BlueBeam", blue)).material.SetColor("_TintColor", new Color(0f, 0.302f, 0.329f, 0.501f));
        Add<Rigidbody>(blue);
        Add<BlueLaserController>(blue, l => l.gameController = controller);
        GameObject red = Obj("RedLaser", x: 8.4f);
        red.tag = "RedLaser";
        Add<Renderer>(Obj("RedBeam", red)).material.SetColor("_TintColor", new Color(0.435f, 0f, 0f, 0.501f));
        Add<Rigidbody>(red);
        Add<RedLaserController>(red, l => l.gameController = controller);

        // BG sits below y 0, farther from the camera at y 10 than anything placed at 0.
        GameObject bg = Obj("BG", y: -1f);
        bg.tag = "BG";
        Add<Renderer>(bg).material.color = new Color(0f, 0.753f, 1f, 1f);
        // The tag goes through the returned component's gameObject, which is the Score object.
        Add<ScoreHandler>(Obj("Score")).gameObject.tag = "Score";

        GameObject shockWave = Obj("ShockWave");
        Add<DestroyByTime>(shockWave, d => d.lifetime = 0.5f);
        Engine.MakePrefab(shockWave);
        GameObject bigCombo = Obj("BigCombo");
        Add<GUIText>(bigCombo, g => g.fontSize = 20);
        // BigCombo starts at font size 20, while its handler is given 40 as expectedFontSize, 1 s,
        // a clear end colour and the shock wave prefab built just above.
        Add<BigComboHandler>(bigCombo, b => { b.shockWave = shockWave; b.expectedFontSize = 40; b.duration = 1f; b.colorEnd = Color.clear; });
        Engine.MakePrefab(bigCombo);
        // Placing it at x 6, z 4 puts the combo display right of and above the screen's centre.
        GameObject comboMaster = Obj("ComboMaster", x: 6f, z: 4f);
        comboMaster.tag = "ComboMaster";
        GameObject combo = Obj("Combo", comboMaster);
        combo.tag = "Combo";
        Add<TextMesh>(combo, t => t.characterSize = 0.5f);
        // The label sits 0.5 below the number on screen and starts inactive; ComboHandler holds it
        // as childText.
        GameObject comboLabel = Obj("ComboLabel", combo, z: -0.5f);
        Add<TextMesh>(comboLabel, t => t.text = "combo");
        comboLabel.SetActive(false);
        Add<ComboHandler>(combo, c => { c.enlargedSize = 0.7f; c.disappearingTime = 0.2f; c.childText = comboLabel; c.BigCombo = bigCombo; });
    }

    static GameObject ReadyGoPrefab()
    {
        // This shock wave is separate from Field's, with the same 0.5 s lifetime, and serves the
        // ReadyGo text.
        GameObject shockWave = Obj("ReadyGoShockWave");
        Add<DestroyByTime>(shockWave, d => d.lifetime = 0.5f);
        Engine.MakePrefab(shockWave);
        GameObject readyGo = Obj("ReadyGo");
        Add<GUIText>(readyGo, g => g.fontSize = 20);
        Add<ReadyGoTextHandler>(readyGo, r => { r.delay = 0f; r.duration = 2f; r.shockwave = shockWave; });
        return Engine.MakePrefab(readyGo);
    }

    /// <summary>A chart's scene: 0.8 s for a note to grow, the song 3.5 s after the start, the cover lifting at 3 s.</summary>
    static void Game(bool hard)
    {
        Add<PerformanceRecord>(Obj("PerformanceRecord"));
        GameObject controller = Obj("GameController");
        controller.tag = "GameController";
        // Field runs after the controller exists because both lasers take it.
        Field(controller);
        Notes notes = NotePrefabs();
        GameObject readyGo = ReadyGoPrefab();

        // The song's clip, 105 s long, goes on the controller itself.
        Sound(controller, "Glorious Morning", 105f);
        GameObject canvas = UI("Canvas");
        GameObject cover = UI("Cover", canvas);
        // Cover starts as fully transparent black; GameController gets the object and
        // GameStateHandler gets the Image.
        Image coverImage = Add<Image>(cover, i => i.color = new Color(0f, 0f, 0f, 0f));
        // This must exist before the pause button and the menu buttons, which take its methods as
        // click handlers.
        var state = Add<GameStateHandler>(controller);
        Button pauseBtn = Btn("PauseBtn", canvas, "||", state.OnPause);
        Add<FPSDisplay>(Obj("FPS"));

        // Exactly one chart component is added, chosen by difficulty, and songId follows it: 0 for
        // normal, 1 for hard.
        if (hard) Add<GlorMornHard>(controller); else Add<GlorMornNormal>(controller);
        Add<GameController>(controller, g =>
        {
            g.songId = hard ? 1 : 0; g.isHard = hard;
            g.duration = 0.8; g.delay = 3.5; g.laserFadeoutSpeed = 5f; g.ableToTouchDelay = 3f; g.expectedPopUpScale = 3.5f;
            g.popUpBlue = notes.blue; g.popUpRed = notes.red; g.popUpBlueChange = notes.blueChange;
            g.popUpRedChange = notes.redChange; g.popUpLong = notes.hold; g.ReadyGo = readyGo;
            g.cover = cover; g.pauseBtn = pauseBtn;
        });
        Add<FadeController>(controller);

        // The pause menu, wired as the editor wires it.
        Button resume = Btn("ResumeBtn", null, "Resume", state.OnResume, active: false);
        Button quit = Btn("QuitBtn", null, "Quit", state.OnQuit, active: false);
        Button retry = Btn("RetryBtn", null, "Retry", state.OnRetry, active: false);
        Text title = Label("PauseTitle", null, "", active: false);
        GameObject message = UI("PauseMessage", canvas, active: false);
        // Only x is shrunk, to 0.05, so the message starts as a thin sliver.
        message.transform.localScale = new Vector3(0.05f, 1f, 1f);
        // Reparenting keeps each object's own inactive flag, so the three buttons and the title
        // stay hidden under PauseMessage.
        foreach (Component c in new Component[] { resume, quit, retry, title }) c.transform.parent = message.transform;
        Image messageImage = Add<Image>(message);
        Add<GamePauseMessageController>(message, m =>
        {
            m.resume = resume; m.quit = quit; m.retry = retry; m.label = title;
            m.delay = 0.2f; m.duration = 0.25f; m.title = "Paused"; m.confirm = "Resume"; m.cancel = "Quit";
        });
        // These are filled last because the objects they name exist only from here; the two sounds
        // become children of the controller.
        state.ReadyGo = readyGo; state.cover = coverImage; state.PauseMessage = messageImage;
        state.QuitBtn = quit; state.ResumeBtn = resume; state.RetryBtn = retry; state.title = title;
        state.confirmAudio = Sound(Obj("ConfirmSound", controller), "confirm", 0.5f);
        state.cancelAudio = Sound(Obj("CancelSound", controller), "cancel", 0.5f);
    }
}
