/*
 * Holds the last song's score, combo, totals and scene name in one object that is kept across
 * scene loads. Awake keeps the first instance in pr and destroys any later copy.
 */
using UnityEngine;

public class PerformanceRecord : MonoBehaviour {
	
	private int _score;
	private int _combo;
	private int _fullScore;
	private int _fullCombo;
	private string _sceneName;
	
	public static PerformanceRecord pr;
	
	public PerformanceRecord () {
	}
	
	void Awake() {
		if (pr == null) {
			DontDestroyOnLoad(gameObject);
			pr = this;
		} else if (pr != this) {
			Destroy(gameObject);
		}
	}
	
	
	public int score {
		get {return _score;}
		set {_score = value; }
	}
	
	public int combo {
		get {return _combo;}
		set {_combo = value;}
	}
	
	public string sceneName {
		get {return _sceneName;}
		set {_sceneName = value;}
	}
	
	public int fullScore {
		get {return _fullScore;}
		set {_fullScore = value;}
	}
	
	public int fullCombo {
		get {return _fullCombo;}
		set {_fullCombo = value;}
	}
}
