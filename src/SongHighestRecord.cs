/*
 * Shows a song's best rank, max combo and score from the shared SaveDataController table, keyed by
 * song name plus a difficulty suffix. Enabling the object shows the Normal record, and each
 * AttemptChangeRecord call switches between Hard and Normal. When no entry exists for a key, empty
 * values are shown instead. The rank label comes from fixed thresholds on the stored rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongHighestRecord : MonoBehaviour {

	/// <summary>
	/// True while the Normal record is shown; OnEnable resets it, so the next toggle goes to Hard.
	/// </summary>
	private bool isNormal;
	public Text Rank, Combo, Score;

	public string songName;
	private SaveDataController sdc;

	void OnEnable () 
	{
		sdc = SaveDataController.instance;
		isNormal = true;
		if (sdc.saveDataHashList.Contains(songName + ":Normal"))
		{
			SaveDataModel sr = (SaveDataModel)sdc.saveDataHashList[songName + ":Normal"];
			Combo.text = sr.maxCombo.ToString();
			// Pads the score to six digits, so 4321 shows as 004321.
			Score.text = string.Format("{0:D6}", sr.score);
			// A rank of 1 gives SS, above 0.95 gives S, above 0.85 A, above 0.7 B, above 0.55 C,
			// and anything else No Rank; for example, 0.9 gives A.
			if (Mathf.Approximately(sr.rank, 1))
			{
				Rank.color = new Color(1 - 0.04f, 1 - 0.06f, 0, 1);
				Rank.text = "SS";
			}else if(sr.rank > 0.95f)
			{
				Rank.color = new Color(1, 1 - 0.24f, 0, 1);
				Rank.text = "S";
			}else if(sr.rank > 0.85f)
			{
				Rank.color = new Color(1, 0, 0, 1);
				Rank.text = "A";
			}else if(sr.rank > 0.7f)
			{
				Rank.color = new Color(0.2f, 0, 1,1);
				Rank.text = "B";
			}else if(sr.rank > 0.55f)
			{
				Rank.color = new Color(0.46f, 0.2f, 0.2f, 1);
				Rank.text = "C";
			}else {
				Rank.text = "No Rank";
				Rank.color = new Color(0.35f, 0.35f, 0.35f, 1);
			}
		}else{
			ClearContent();
		}
	}

	/// <summary>
	/// Flips isNormal and loads the record for the other difficulty, so it matches the menu only if
	/// it is called exactly once per difficulty switch.
	/// </summary>
	public void AttemptChangeRecord()
	{
		if (isNormal)
		{
			isNormal = false;
			if (sdc.saveDataHashList.Contains(songName + ":Hard"))
			{
				SaveDataModel sr = (SaveDataModel)sdc.saveDataHashList[songName + ":Hard"];
				Combo.text = sr.maxCombo.ToString();
				Score.text = string.Format("{0:D6}", sr.score);
				if (Mathf.Approximately(sr.rank, 1))
				{
					Rank.color = new Color(1 - 0.04f, 1 - 0.06f, 0, 1);
					Rank.text = "SS";
				}else if(sr.rank > 0.95f)
				{
					Rank.color = new Color(1, 1 - 0.24f, 0, 1);
					Rank.text = "S";
				}else if(sr.rank > 0.85f)
				{
					Rank.color = new Color(1, 0, 0, 1);
					Rank.text = "A";
				}else if(sr.rank > 0.7f)
				{
					Rank.color = new Color(0.2f, 0, 1,1);
					Rank.text = "B";
				}else if(sr.rank > 0.55f)
				{
					Rank.color = new Color(0.46f, 0.2f, 0.2f, 1);
					Rank.text = "C";
				}else {
					Rank.text = "No Rank";
					Rank.color = new Color(0.35f, 0.35f, 0.35f, 1);
				}
			}else{
				ClearContent();
			}
		}else{
			isNormal = true;
			if (sdc.saveDataHashList.Contains(songName + ":Normal"))
			{
				SaveDataModel sr = (SaveDataModel)sdc.saveDataHashList[songName + ":Normal"];
				Combo.text = sr.maxCombo.ToString();
				Score.text = string.Format("{0:D6}", sr.score);
				if (Mathf.Approximately(sr.rank, 1))
				{
					Rank.color = new Color(1 - 0.04f, 1 - 0.06f, 0, 1);
					Rank.text = "SS";
				}else if(sr.rank > 0.95f)
				{
					Rank.color = new Color(1, 1 - 0.24f, 0, 1);
					Rank.text = "S";
				}else if(sr.rank > 0.85f)
				{
					Rank.color = new Color(1, 0, 0, 1);
					Rank.text = "A";
				}else if(sr.rank > 0.7f)
				{
					Rank.color = new Color(0.2f, 0, 1,1);
					Rank.text = "B";
				}else if(sr.rank > 0.55f)
				{
					Rank.color = new Color(0.46f, 0.2f, 0.2f, 1);
					Rank.text = "C";
				}else {
					Rank.text = "No Rank";
					Rank.color = new Color(0.35f, 0.35f, 0.35f, 1);
				}
			}else{
				ClearContent();
			}
		}
	}

	/// <summary>
	/// Shown when no save entry matches: a grey No Rank, a combo of 0 and a six-digit zero score.
	/// </summary>
	void ClearContent()
	{
		
		Rank.text = "No Rank";
		Rank.color = new Color(0.35f, 0.35f, 0.35f, 1);
		Combo.text = "0";
		Score.text = "000000";
	}
}
