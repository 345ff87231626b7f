/*
 * Holds one song-and-difficulty result, serializable so BinaryFormatter can write it to the save
 * file inside SerializeObject's list.
 */
using UnityEngine;
using System;

[SerializableAttribute]
public class SaveDataModel {
	public string songName;
	public string diff;
	public float rank;
	public int score;
	public int maxCombo;

	public SaveDataModel(string _songName, string _diff, float _rank, int _score, int _maxCombo)
	{
		this.songName = _songName;
		this.diff = _diff;
		this.rank = _rank;
		this.score = _score;
		this.maxCombo = _maxCombo;
	}
}
