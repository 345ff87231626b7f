using UnityEngine;

public class ScoreHandler : MonoBehaviour {
	public int score;
	public Font font;
	// Use this for initialization
	void Start () {
		score = 0;
	}

	void OnGUI()
	{
		int scrW = Screen.width;
		int scrH = Screen.height;
		GUIStyle guiStyle = new GUIStyle();
		// Offset by 1/30 of the screen from the top-left corner. The font is 6% of screen height.
		Rect rect = new Rect(scrW/30, scrH/30, scrW, scrH*2/100);

		//기준점 정하기 TopLeft
		guiStyle.alignment = TextAnchor.UpperLeft;
		//폰트 크기
		guiStyle.fontSize = scrH * 6 / 100;
		//폰트의 색상
		guiStyle.normal.textColor = new Color (1.0f, 0.9f, 0.75f, 1.0f);
		//폰트 설정
		guiStyle.font = font;
		// D6 pads to six digits, so 1234 shows as "001234". Longer numbers are not cut.
		string score_str = string.Format ("{0:D6}", score);
		GUI.Label(rect,score_str, guiStyle);
	}//void OnGUI
}
