/*
 * Component whose only content is a diamond's score value, one by default.
 */
using UnityEngine;

public class ScoreDiamond : MonoBehaviour {
	public int ScoreToGive = 1;
}
