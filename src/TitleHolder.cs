/*
 * Component with empty Start and Update methods, so it adds no behavior.
 */
using UnityEngine;

public class TitleHolder : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
