using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes set up in code as their scene files would: objects, names, tags, components, the values
/// of public fields and the prefabs they name. One set-up per scene name the scripts load.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Title", Title);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("tutorial", Tutorial);
        Engine.RegisterScene("Glourious_morning_normal", () => Game(false));
        Engine.RegisterScene("Glourious_morning_hard", () => Game(true));
        Engine.RegisterScene("rank", Rank);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>The camera of a flat scene, tagged MainCamera, at y = 0 facing the scene.</summary>
    static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera", z: -10f);
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        return cam;
    }

    /// <summary>A UI object: its transform is a RectTransform.</summary>
    static GameObject UI(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text, int fontSize = 30, bool active = true)
    {
        return Add<Text>(UI(name, parent, active), t => { t.text = text; t.fontSize = fontSize; });
    }

    /// <summary>A button whose label is a Text in its child, wired as the editor would wire onClick.</summary>
    static Button Btn(string name, GameObject parent, string label, Action onClick = null, bool active = true)
    {
        GameObject go = UI(name, parent, active);
        Add<Image>(go);
        Button b = Add<Button>(go);
        Label(name + "Label", go, label);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A source with a silent clip of that length; missing sound is a blank placeholder.</summary>
    static AudioSource Sound(GameObject go, string clip, float seconds, bool play = false)
    {
        AudioSource a = Add<AudioSource>(go, s => s.clip = AudioClip.Create(clip, (int)(seconds * 44100), 2, 44100, false));
        if (play) a.Play();
        return a;
    }

    static void Splash()
    {
        Add<TransitionToTitle>(Obj("SplashController"));
        MainCamera();
    }

    static void Title()
    {
        GameObject cam = MainCamera();
        GameObject particles = Obj("Particle System", cam);
        Add<ParticleSystem>(particles);
        Add<LoadLevel>(cam, l => l.particleSystem = particles);
        // The camera's CameraFade clip ends with an animation event calling LoadLevel.GoToMainMenu.
        Add<Animator>(cam).AddClip("CameraFade", 1.5f, "GoToMainMenu");

        GameObject panel = UI("TitlePanel");
        Add<TiltWindow>(panel);

        GameObject startText = Obj("StartText", panel, 0f, -2f);
        Add<TextMesh>(startText, t => t.text = "Touch to start");
        GameObject touchArea = UI("TouchArea", panel, active: false);
        Add<StartColorLerp>(startText, s => { s.flickeringPeriod = 1.6f; s.disappearDuration = 0.5f; s.touchArea = touchArea; });
        startText.SetActive(false);

        GameObject burst = Obj("StartBurst");
        Add<TextMesh>(burst, t => { t.text = "Touch to start"; t.characterSize = 1f; });
        Add<StartPrefabController>(burst, s => { s.duration = 0.5f; s.expectedCharSize = 2f; });
        Engine.MakePrefab(burst);

        GameObject title = Obj("TitleText", panel, 0f, 1f);
        Add<TextMesh>(title, t => t.text = "Glorious Morning");
        Add<Animator>(title, a => a.enabled = false).AddClip("TitleText", 1f);
        Add<TextScaleChange>(title, t => t.start = startText);

        AudioSource bgm = Sound(Obj("BGM"), "title", 60f, play: true);
        bgm.loop = true;
        AudioSource se = Sound(Obj("SE"), "start", 1f);
        Add<OnTouchHandler>(touchArea, o => { o.start = startText; o.startPrefab = burst; o.songFadeDuration = 1f; o.bgm = bgm; o.se = se; });
    }
}
