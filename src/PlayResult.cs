/*
 * An immutable summary of a finished run. It holds the score, earned points, high score flag, ad
 * flag, distance travelled and whether the run ended by goal or timeout. Points are fixed in the
 * constructor.
 */
using UnityEngine;
using System;

public class PlayResult {
	[Serializable]
	public enum ResultType {
		Goal,
		TimeOut,
	}

	/// <summary>
	/// Points are score divided by PointMag in integer division, never below MinEarnPoint: 2500
	/// gives 2, and 999 gives 0 and so 1.
	/// </summary>
	private const int PointMag = 1000;
	private const int MinEarnPoint = 1;
	
	private int m_Score;
	private int m_Point;
	private bool m_hiscoreflag;
	private bool m_watchedAdMovied;
	private float m_MoveDistance;
	private ResultType m_ResultType;
	
	public PlayResult(int _score, bool _watched, bool hiscoreflag, float _moveDistance, ResultType _type) {
		// Assigned first, because the point formula reads it back through the score property.
		m_Score = _score;

		// 1000で割る　0だったら1　1から100だったら1

		m_Point = score/PointMag <= 0 ? MinEarnPoint : _score/PointMag;

		m_watchedAdMovied = _watched;
		m_hiscoreflag = hiscoreflag;
		m_MoveDistance = _moveDistance;
		m_ResultType = _type;
	}
	
	public int score {
		get {
			return m_Score;
		}
	}
	public int point {
		get {
			return m_Point;
		}
	}
	public bool watchedAdMovie {
		get {
			return m_watchedAdMovied;
		}
	}
	public float moveDistance {
		get {
			return m_MoveDistance;
		}
	}
	public ResultType resultType {
		get {
			return m_ResultType;
		}
	}
	public bool HiScoreFlag {
		get {
			return m_hiscoreflag;
		}
	}
}
