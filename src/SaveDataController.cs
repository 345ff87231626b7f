/*
 * Keeps one save-data object across scene loads, holding the best results per song and difficulty
 * in a list and a hashtable. Update loads the file once while MainMenu is active and re-arms
 * loading while the rank scene is active, so a return to the menu reads the file again. Save
 * merges a result into the list and rewrites the whole file.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class SaveDataController : MonoBehaviour {

	public static SaveDataController instance;

	/// <summary>
	/// Keyed by song name and difficulty joined with a colon; only Load fills it, while Save
	/// changes only the list and its entries.
	/// </summary>
	public Hashtable saveDataHashList = new Hashtable ();
	public List<SaveDataModel> saveDataList = new List<SaveDataModel>();

	private bool loaded;

	// Only the save data types may be read back from the file
	private class SaveDataBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Any type other than the container, the model, or the model's list or array form
			// makes deserializing throw SerializationException.
			Type type = Type.GetType (typeName + ", " + assemblyName);
			if (type == typeof(SerializeObject) || type == typeof(SaveDataModel)
				|| type == typeof(List<SaveDataModel>) || type == typeof(SaveDataModel[])) {
				return type;
			}
			throw new SerializationException ("Unexpected type in save data: " + typeName);
		}
	}

	void Awake () {
		// The first instance survives scene loads; any later copy destroys itself.
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Update()
	{
		if (!loaded) {
			if (Application.loadedLevelName.Equals ("MainMenu")) {
				Load ();
			}
		} else {
			if (Application.loadedLevelName.Equals ("rank")) {
				loaded = false;
			}//if(loaded.equal("rank")
		}//if(!loaded)	
	}//Update()

	private void Load()
	{
		if (File.Exists (Application.persistentDataPath + "/performance.dat")) {
			BinaryFormatter binaryFormatter = new BinaryFormatter ();
			binaryFormatter.Binder = new SaveDataBinder ();
			FileStream fileStream = File.Open (Application.persistentDataPath + "/performance.dat", FileMode.Open);
			SerializeObject serializeObject;
			// Closed also when a refused or broken file throws, as Update tries again next frame.
			try {
				serializeObject = (SerializeObject)binaryFormatter.Deserialize (fileStream);
			} finally {
				fileStream.Close ();
			}
			saveDataList = serializeObject.saveDataList;

			foreach(SaveDataModel s in saveDataList){

				// When the file repeats a key, the later entry wins.
				if(!saveDataHashList.Contains(s.songName + ":" + s.diff)){
					saveDataHashList.Add(s.songName + ":" + s.diff, s);
				} else {
					saveDataHashList[s.songName + ":" + s.diff] = s;
				}
				Debug.Log(s.songName+s.diff+"score:"+s.score+"rank:"+s.rank+"combo:"+s.maxCombo);
			}
		}
		// loaded is set even when no file exists, so Update stops trying until the rank scene
		// resets it.
		loaded = true;
	}//private void Load()

	public void Save(SaveDataModel model)
	{
		bool added = false;
		foreach (SaveDataModel s in saveDataList) {

			if (s.songName.Equals (model.songName) && s.diff.Equals (model.diff)) {

				// Each field keeps its own maximum, so a stored entry can combine the best rank
				// from one play with the best score from another.
				if (model.rank > s.rank) {
					saveDataList [saveDataList.IndexOf (s)].rank = model.rank;
				}//if(model.rank>s.rank)

				if(model.score > s.score){
					saveDataList [saveDataList.IndexOf (s)].score = model.score;
				}//if(model.score > s.score)

				if(model.maxCombo > s.maxCombo){
					saveDataList [saveDataList.IndexOf (s)].maxCombo = model.maxCombo;
				}//if(model.maxCombo > s.maxCombo)

				added = true;
				break;

			}//if(s.songName==model.songName&&s.diff==model.diff)

		}//foreach

		if(!added) {
			
			saveDataList.Add(model);
		}
		BinaryFormatter binaryFormatter = new BinaryFormatter ();
		FileStream fileStream;
		if (!File.Exists (Application.persistentDataPath + "/performance.dat")) {
			fileStream = File.Create (Application.persistentDataPath + "/performance.dat");
		} else {
			File.Delete (Application.persistentDataPath + "/performance.dat");
			fileStream = File.Create (Application.persistentDataPath + "/performance.dat");
		}

		SerializeObject serializeObject = new SerializeObject ();
		serializeObject.saveDataList = saveDataList;
		binaryFormatter.Serialize (fileStream, serializeObject);
		fileStream.Close ();
	}
}
