/*
 * Object pool that grows on demand. Start prebuilds pooledAmmount inactive copies of poolObject,
 * and GetPooledObstacle returns the first inactive one or instantiates and keeps a new one when
 * all are in use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObstaclePooler : MonoBehaviour {

	public GameObject poolObject;
	public int pooledAmmount = 1;

	private List<GameObject> _objectList;
	void Start () {
		_objectList = new List<GameObject> ();
			for (int i = 0; i < pooledAmmount; i++) {
				GameObject obj = Instantiate (poolObject);
				obj.SetActive (false);
				_objectList.Add (obj);
			}
	}
	public GameObject GetPooledObstacle(){
		for (int i = 0; i < _objectList.Count; i++) {
			// An object counts as free as soon as anything deactivates it; the pool has no
			// separate return call.
			if (!_objectList[i].activeInHierarchy) {
				return _objectList [i];
			}
		}
		GameObject obj = Instantiate (poolObject);
		obj.SetActive (false);
		_objectList.Add (obj);
		return obj;
	}
	public List<GameObject> getObjectList{
		get { return _objectList;}
	}
}
