/*
 * Holds the placement data for one pop-up: a name string, x and z position, a length, a duration
 * and, for long pop-ups, a duration, angle, angular speed and length, all reachable through
 * get/set properties. Each constructor also adds 200 to the static fullScore and 1 to the static
 * fullCombo. fullScore therefore equals the PERFECT award of the pop-up controllers times the
 * number of entries built, and fullCombo equals that number. Nothing in this class resets them.
 */
using UnityEngine;

public class PopUpInstantiate
{

	public static int fullScore = 0;
	private string gameObj;
	private double x;
	private double z;
	private int len;
	private double duration;
	private float _durationForPopUpLong;
	private float _angle;
	private float _angularSpeed;
	private float _lengthForLong;
	public static int fullCombo;

	public PopUpInstantiate (int _len, string _gameObj, double _x, double _z, double dur, float durForLong, float angle, float angularSpeed, float lenForLong)
	{
		gameObj = _gameObj;
		x = _x;
		z = _z;
		len = _len;
		duration = dur;
		_durationForPopUpLong = durForLong;
		_angle = angle;
		_angularSpeed = angularSpeed;
		_lengthForLong = lenForLong;
		fullScore += 200;
		fullCombo++;
	}

	/// <summary>
	/// Constructors without a length argument set len to 1, and those without the long-pop-up
	/// arguments leave those four fields at 0.
	/// </summary>
	public PopUpInstantiate (string _gameObj, double _x, double _z, double dur, float durForLong, float angle, float angularSpeed, float lenForLong)
	{
		gameObj = _gameObj;
		x = _x;
		z = _z;
		len = 1;
		duration = dur;
		_durationForPopUpLong = durForLong;
		_angle = angle;
		_angularSpeed = angularSpeed;
		_lengthForLong = lenForLong;

		fullCombo++;
		fullScore += 200;

	}



	public float lengthForLong {
		set{ _lengthForLong = value; }
		get{ return _lengthForLong; }
	}

	public float angularSpeed {
		get{ return _angularSpeed; }
		set{ _angularSpeed = value; }
	}

	public float angle {
		set{ _angle = value; }
		get{ return _angle; }
	}

	public float durationForPopUpLong {
		get{ return _durationForPopUpLong; }
		set{ _durationForPopUpLong = value; }
	}

	public PopUpInstantiate (int _len, string _gameObj, double _x, double _z, double dur)
	{
		gameObj = _gameObj;
		x = _x;
		z = _z;
		len = _len;
		duration = dur;
		fullScore += 200;
		fullCombo++;
	}

	public PopUpInstantiate (string _gameObj, double _x, double _z, double dur)
	{
		gameObj = _gameObj;
		x = _x;
		z = _z;
		len = 1;
		duration = dur;
		fullScore += 200;
		fullCombo++;
	}

	/// <summary>
	/// With no duration given, duration is 0.
	/// </summary>
	public PopUpInstantiate (string _gameObj, double _x, double _z)
	{
		gameObj = _gameObj;
		x = _x;
		z = _z;
		len = 1;
		duration = 0;
		fullScore += 200;
		fullCombo++;
	}

	public double Duration {
		get { return duration; }
		set { duration = value; }
	}


	public double X {
		get { return x; }
		set { x = value; }
	}


	public double Z {
		get { return z; }
		set { z = value; }
	}


	public string PopUp {
		get { return gameObj; }
		set { gameObj = value; }
	}

	public int Len {
		get { return len; }
		set { len = value; }
	}

}
