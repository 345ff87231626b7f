/*
 * Builds the results scene: score, combo and hidden rank texts and buttons on a canvas, a clear
 * cover and a hidden particle object, all handed to MainController. BtnManager sits on its own
 * object and takes the same buttons and cover. The buttons are made without handlers and are wired
 * to BtnManager only once it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Rank()
    {
        MainCamera();
        Add<SaveDataController>(Obj("SaveData"));

        GameObject canvas = UI("Canvas");
        Text score = Label("Score", canvas, "000000", 60);
        Text combo = Label("Combo", canvas, "", 40);
        Text rank = Label("Rank", canvas, "", 20, active: false);
        Button retry = Btn("Retry", canvas, "Retry", active: false);
        Button quit = Btn("Quit", canvas, "Quit", active: false);
        GameObject cover = UI("Cover", canvas);
        Add<Image>(cover, i => i.color = Color.clear);
        GameObject particles = Obj("Particle System");
        Add<ParticleSystem>(particles);
        Add<ParticaleAnimator>(particles);
        particles.SetActive(false);

        GameObject controller = Obj("GameController");
        controller.tag = "GameController";
        Add<MainController>(controller, m =>
        {
            m.cover = cover; m.particleSystem = particles;
            m.Score = score; m.Combo = combo; m.Rank = rank;
            // Btn adds one child, its label, so GetChild(0) is that label's Text.
            m.RetryText = retry.transform.GetChild(0).GetComponent<Text>(); m.QuitText = quit.transform.GetChild(0).GetComponent<Text>();
            m.Retry = retry; m.Quit = quit;
            m.delay = 0.5f; m.fadeDuration = 0.5f; m.rollDuration = 2f; m.rankDuration = 0.5f; m.expectedFontSize = 120;
            m.bgm = Sound(controller, "results", 30f);
            m.rankAudio = Sound(Obj("RankSound", controller), "rank", 1f);
        });

        GameObject buttons = Obj("BtnManager");
        Add<FadeController>(buttons);
        BtnManager manager = Add<BtnManager>(buttons, b =>
        {
            b.RetryText = retry.transform.GetChild(0).GetComponent<Text>(); b.cover = cover; b.Retry = retry; b.Quit = quit;
            b.audio = Sound(buttons, "confirm", 0.5f);
        });
        retry.onClick.AddListener(manager.OnRetry);
        quit.onClick.AddListener(manager.OnQuit);
    }
}
