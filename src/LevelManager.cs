using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Difficulty modes for ObstacleManager. modeStartScores holds, for each mode in OBJECTMODES order,
/// the score from which that mode can be drawn.
/// </summary>
public class LevelManager : MonoBehaviour {
	public enum OBJECTMODES {
		VERYEASY,
		EASY,
		MEDIUM,
		HARD,
		VERYHARD
	}

	public ScoreManager theScoreManager;
	public int[] modeStartScores = { 0, 5, 10, 20, 30 };

	/// <summary>
	/// Draws one of the modes that the current score has reached, each as likely as the others.
	/// </summary>
	public OBJECTMODES RandomObjectMode(){
		List<OBJECTMODES> reached = new List<OBJECTMODES> ();
		for (int i = 0; i < modeStartScores.Length; i++) {
			if (theScoreManager.Score >= modeStartScores [i]) {
				reached.Add ((OBJECTMODES)i);
			}
		}
		return reached [Random.Range (0, reached.Count)];
	}
}
