/*
 * Keeps a running stack of active obstacles and refills it from poolers grouped by difficulty.
 * While the stack has fewer than nine entries, each physics step asks LevelManager for a
 * difficulty and takes one obstacle from a random pooler in that group. The obstacle is placed
 * directly above the previous one, with score diamonds at its center points and usually a color
 * switcher at its bottom point. Obstacles leave the list through RemoveByObject, either when they
 * fall away or when ClearObstacle runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour {
    public ObstaclePooler[] veryEasyObstacle;
	public ObstaclePooler[] easyObstacle;
	public ObstaclePooler[] MediumObstacle;
	public ObstaclePooler[] HardObstacle;
    public ObstaclePooler[] veryHardObStacle;
    public ObstaclePooler[] testObscles;
	/// <summary>
	/// Must already hold at least one obstacle, because each new one is placed relative to the
	/// last; with an empty list nothing is ever spawned.
	/// </summary>
	public List<GameObject> Obstacles;
    public ColorBonusManager theColorBonusManager;

	private LevelManager theLevelManager;
	private LevelManager.OBJECTMODES objModes;
	public GameObject[] startingObjects;
	public bool testEnable = false;
	void Start () {
		theLevelManager = FindObjectOfType<LevelManager> ();
	}
	void FixedUpdate () {
		// Adds at most one obstacle per physics step, so refilling from five to nine takes four
		// steps.
		if (Obstacles.Count < 9) {
			CreateObstacle ();
		}
	}
		
	public void CreateObstacle(){
		if (!testEnable) {
			switch (theLevelManager.RandomObjectMode ()) {
			case LevelManager.OBJECTMODES.VERYEASY:
				CreateSelectedObstacle (veryEasyObstacle);
				break;
			case LevelManager.OBJECTMODES.EASY:
				CreateSelectedObstacle (easyObstacle);
				break;
			case LevelManager.OBJECTMODES.MEDIUM:
				CreateSelectedObstacle (MediumObstacle);
				break;
			case LevelManager.OBJECTMODES.HARD:
				CreateSelectedObstacle (HardObstacle);
				break;
            case LevelManager.OBJECTMODES.VERYHARD:
                CreateSelectedObstacle(veryHardObStacle);
                break;
			// For any other mode nothing is spawned, and the next FixedUpdate tries again.
			default:
				break;
			}
		} else {
			CreateSelectedObstacle (testObscles);
		}
	}
	void CreateSelectedObstacle(ObstaclePooler[] selectedPool){
		if (Obstacles.Count > 0) {
			// The integer Range excludes the upper bound, so every pooler can be picked; an empty
			// group array makes the index lookup throw.
			int selector = Random.Range (0, selectedPool.Length);
			GameObject newObj = selectedPool [selector].GetPooledObstacle ();
			newObj.SetActive (true);

			GameObject oldObj = Obstacles [Obstacles.Count - 1];

			// Example: if the previous top marker is at y=10 and the new obstacle's top is 3 above
			// its pivot, the new pivot goes to y=13 and its top marker to y=16.
			newObj.transform.position = new Vector3 (0, oldObj.GetComponent<ObjectProperties> ().GetUpperY () +
			newObj.GetComponent<ObjectProperties> ().GetYPadding (), 0);
			
			Obstacles.Add (newObj);

			Transform[] scoreDiamondPos = newObj.GetComponent<ObjectProperties> ().centerPoints;

			for (int i = 0; i < scoreDiamondPos.Length; i++) {
				theColorBonusManager.createScoreDiamond (scoreDiamondPos [i].position);
			}
			// Range(0, 101) yields 0 to 100, so the switcher is skipped only on 100, about one
			// time in 101.
			if (Random.Range (0, 101) <= 99) {
				Transform theColorChooserpos = newObj.GetComponent<ObjectProperties> ().bottomPoints;
				string ColorExclude = newObj.GetComponent<ObjectProperties> ().ColorExclude;
				theColorBonusManager.createSwitchColor (theColorChooserpos.position, ColorExclude);
			}
		}
	}	

	public void ClearObstacle(){
		// Iterates backwards so that removing entries inside the loop does not skip any; the Clear
		// afterwards empties the list in any case.
		for (int i = Obstacles.Count - 1 ; i >= 0 ; i--) {
			Obstacles [i].SetActive (false);
			RemoveByObject (Obstacles [i]);
		}
		Obstacles.Clear ();
	}

	public void RemoveByObject(GameObject rem){
		Obstacles.Remove (rem);
	}
}
