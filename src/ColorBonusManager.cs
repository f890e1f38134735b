/*
 * Places bonus pickups taken from two pools at a given position, and can deactivate every active
 * diamond and color switcher in the scene.
 */
using UnityEngine;

public class ColorBonusManager : MonoBehaviour {

	public ObstaclePooler scoreDiamond;
	public ObstaclePooler switchColor;

	public void hideBonusObject(){
		// This overload finds only active objects, so objects that are already hidden are skipped.
		foreach(ScoreDiamond score in FindObjectsOfType<ScoreDiamond>()){
			score.gameObject.SetActive(false);
		}

		foreach(SwitchColor switcher in FindObjectsOfType<SwitchColor>()){
			switcher.gameObject.SetActive(false);
		}
	}

	public void createScoreDiamond(Vector2 pos){
		GameObject obj = scoreDiamond.GetPooledObstacle ();
		obj.SetActive (true);
		obj.transform.position = new Vector2 (pos.x, pos.y);
	}

	public void createSwitchColor(Vector2 pos, string exludeColor){
		GameObject obj = switchColor.GetPooledObstacle ();
		obj.SetActive (true);
		obj.transform.position = new Vector2 (pos.x, pos.y);
		// The SwitchColor is configured only after it has been activated and moved.
		obj.GetComponent<SwitchColor>().CreateObject (exludeColor);

	}
}
