/*
 * Drives the engine from a script of timed commands. Run starts the game, then for each line steps
 * frames until the line's time is due. It then either stops, on end or a quit request, or hands
 * the words to Apply, which feeds input, runs a press, click or pause through Engine.Do, or prints
 * the scene with Show. Lines are taken in file order, and one whose time has already passed
 * applies at once, without stepping.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replays input lines, "&lt;seconds&gt; &lt;command&gt; [args]" on the unscaled clock; each applies in the first
/// frame at or after its time. '#' starts a comment.
/// </summary>
public static class Runner
{
    public static void Run(IEnumerable<string> lines)
    {
        Engine.StartGame();
        foreach (string raw in lines)
        {
            // Everything from the first '#' on is dropped, so a line that is all comment or blank
            // is skipped.
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            // A null separator splits on any whitespace; e.g. "1.5 touch 0 began 540 960" gives
            // time 1.5, finger 0, phase Began and position (540, 960).
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float at = float.Parse(w[0], CultureInfo.InvariantCulture);
            bool show = w[1] == "show" || w[1] == "end";
            // Input goes in before the frame it applies in; show and end read the frame itself.
            while (!Engine.QuitRequested && Time.realtimeSinceStartup + (show ? 0f : Engine.FrameTime) < at - 1e-4f) Engine.Step();
            // end stops without calling Apply, and after a quit request the rest of the file is
            // skipped.
            if (Engine.QuitRequested || w[1] == "end") return;
            Apply(w);
        }
    }

    static void Apply(string[] w)
    {
        switch (w[1])
        {
            case "touch":
                // Phase names ignore case, while key names below must match KeyCode's case
                // exactly.
                var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true);
                Input.FeedTouch(int.Parse(w[2]), phase, new Vector2(Number(w[4]), Number(w[5])));
                break;
            case "key":
                Input.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), w[2]));
                break;
            case "mouse":
                Input.FeedMouse(new Vector3(Number(w[2]), Number(w[3]), 0f));
                break;
            case "press":
                Engine.Do(() => Engine.Press(w[2]));
                break;
            case "click":
                Engine.Do(() => Engine.Click(w[2]));
                break;
            case "apppause":
                Engine.Do(() => Engine.ApplicationPause(bool.Parse(w[2])));
                break;
            case "show":
                Show();
                break;
            default:
                // A line with too few words for its command fails earlier, on the missing index.
                throw new ArgumentException("unknown command: " + string.Join(" ", w));
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The scene's name, each active object with what it shows, and the GUI drawn in the last frame.</summary>
    public static void Show()
    {
        Engine.Print("scene " + Engine.SceneName);
        // Objects inside an inactive parent are left out too.
        foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            Transform t = go.transform;
            string line = string.Format("  {0} at {1} rot {2} scale {3}", go.name, t.position, t.rotation.eulerAngles, t.lossyScale);
            if (go.GetComponent<TextMesh>() is TextMesh tm) line += Shows(tm.text, tm.color);
            if (go.GetComponent<GUIText>() is GUIText gt) line += Shows(gt.text, gt.color) + " size " + gt.fontSize;
            if (go.GetComponent<Text>() is Text ut) line += Shows(ut.text, ut.color) + " size " + ut.fontSize;
            if (go.GetComponent<Image>() is Image im) line += " image " + im.color;
            // SpriteRenderer derives from Renderer, so it is tested first, and the else keeps a
            // sprite from also printing material colours.
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sr) line += " sprite " + sr.color;
            else if (go.GetComponent<Renderer>() is Renderer r)
            {
                if (r.material.HasProperty("_TintColor")) line += " tint " + r.material.GetColor("_TintColor");
                if (r.material.HasProperty("_Color")) line += " colour " + r.material.color;
            }
            // The children's sources are narrowed to this object's own, so a child's sound prints
            // only on the child's line.
            foreach (AudioSource a in go.GetComponentsInChildren<AudioSource>().Where(a => a.gameObject == go && a.isPlaying))
                line += string.Format(" playing {0} at {1:F2} volume {2:F2}", a.clip.name, a.time, a.volume);
            Engine.Print(line);
        }
        // Newlines are escaped so each entry stays on one output line.
        foreach (string drawn in Engine.Drawn) Engine.Print("  gui " + drawn.Replace("\n", "\\n"));
    }

    static string Shows(string text, Color color) => string.Format(" \"{0}\" {1}", text.Replace("\n", "\\n"), color);
}
