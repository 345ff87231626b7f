using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class TutorialContentHandler : MonoBehaviour {

    /// <summary>
    /// This runs on every enable. Matching is case-sensitive. LEFT and RIGHT become lowercase, and
    /// a word already wrapped (just after a tag's '>') is skipped, so a later enable leaves them alone.
    /// </summary>
    void OnEnable () {
        Text text = GetComponentInChildren<Text>();
        text.text = Regex.Replace(text.text, "(?<!>)PERFECT", "<color=#FFF700FF>PERFECT</color>");
        text.text = Regex.Replace(text.text, "(?<!>)RED", "<color=#FF0000FF>RED</color>");
        text.text = Regex.Replace(text.text, "(?<!>)BLUE", "<color=#008DFFFF>BLUE</color>");
        text.text = text.text.Replace("LEFT", "<color=#00FFCDFF>left</color>");
        text.text = text.text.Replace("RIGHT", "<color=#FF9500FF>right</color>");
        text.text = Regex.Replace(text.text, "(?<!>)HOLD", "<color=#00FF26FF>HOLD</color>");
    }

}
