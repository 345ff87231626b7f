using UnityEngine;
using UnityEngine.UI;

public class TutorialContentHandler : MonoBehaviour {

    /// <summary>
    /// This runs on every enable. Matching is case-sensitive. LEFT and RIGHT become lowercase, so a
    /// later enable leaves them alone.
    /// </summary>
    void OnEnable () {
        Text text = GetComponentInChildren<Text>();
        text.text = text.text.Replace("PERFECT", "<color=#FFF700FF>PERFECT</color>");
        text.text = text.text.Replace("RED", "<color=#FF0000FF>RED</color>");
        text.text = text.text.Replace("BLUE", "<color=#008DFFFF>BLUE</color>");
        text.text = text.text.Replace("LEFT", "<color=#00FFCDFF>left</color>");
        text.text = text.text.Replace("RIGHT", "<color=#FF9500FF>right</color>");
        text.text = text.text.Replace("HOLD", "<color=#00FF26FF>HOLD</color>");
    }

}
