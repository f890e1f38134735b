/*
 * Per-obstacle component that randomizes the speed of its child Rotators and, optionally, mirrors
 * the obstacle horizontally every time it is enabled. It exposes its top marker so ObstacleManager
 * can stack the next obstacle on it. Once it falls to the scene's DestroyPoint it removes itself
 * from the manager's list and deactivates, which frees it for its pooler to reuse.
 */
using UnityEngine;

public class ObjectProperties : MonoBehaviour {

	public Transform destroyPoint;
	public Transform[] centerPoints;
	public Transform upperPoints;
	public Transform bottomPoints;
	public float maxSpeed = 100.00f;
	public float minSpeed = 75.00f;
    
	public bool canFlip;
    public string ColorExclude = "none";
	public bool staticSpeed = false;

	private ObstacleManager theObstacleManager;
	void Start () {
		theObstacleManager = FindObjectOfType<ObstacleManager> ();
		// Requires a scene object named DestroyPoint; the lookup happens once, at Start.
		destroyPoint = GameObject.Find ("DestroyPoint").transform;
		ObjectsProperties ();
	}
	void FixedUpdate(){
		if (transform.position.y <= destroyPoint.position.y) {
			ClearMe ();
		}
	}
	void OnEnable(){
		ObjectsProperties ();
	}
		
	void ObjectsProperties(){
		if (!staticSpeed) {
			float speed = Random.Range (minSpeed, maxSpeed);
			foreach (Rotator rotator in this.transform.GetComponentsInChildren<Rotator>()) {
				// Only the magnitude is randomized and each rotator keeps its sign: with a speed
				// of 80, a rotator that started negative gets -80.
				if (rotator.speed < 0) {
					rotator.speed = speed * -1f;
				} else {
					rotator.speed = speed;
				}
			}
		}
		if (canFlip) {
			// The integer Range excludes 2, so mode is 0 or 1 and mirroring happens about half the
			// time.
			int mode = Random.Range (0, 2);
			if (mode == 1 ) {
				this.transform.localScale = new Vector2 (-1, 1);
			} else {
				this.transform.localScale = new Vector2 (1, 1);
			}
		}
	}
	public float GetYPadding(){
		return upperPoints.position.y - transform.position.y;
	}
	public float GetUpperY(){
		return upperPoints.position.y;
	}

	public void ClearMe(){
		theObstacleManager.RemoveByObject (this.gameObject);
		gameObject.SetActive (false);
	}
}
