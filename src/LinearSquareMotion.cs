using UnityEngine;

/// <summary>
/// Moves its object along the edges of a square centred on its parent, at speed units a second;
/// a positive speed goes anticlockwise. The square's half side is taken from the starting local
/// position, which must lie on an edge.
/// </summary>
public class LinearSquareMotion : MonoBehaviour {
	public float speed;
	private float halfSide;
	private float pathPos;

	void Start () {
		Vector3 pos = transform.localPosition;
		halfSide = Mathf.Max (Mathf.Abs (pos.x), Mathf.Abs (pos.y));
		// Distance along the edges from the bottom right corner: right, top, left, then bottom edge.
		if (pos.x >= halfSide && pos.y < halfSide) {
			pathPos = pos.y + halfSide;
		} else if (pos.y >= halfSide) {
			pathPos = 3 * halfSide - pos.x;
		} else if (pos.x <= -halfSide) {
			pathPos = 5 * halfSide - pos.y;
		} else {
			pathPos = 7 * halfSide + pos.x;
		}
	}

	void Update () {
		float h = halfSide;
		pathPos = Mathf.Repeat (pathPos + speed * Time.deltaTime, 8 * h);
		if (pathPos < 2 * h) {
			transform.localPosition = new Vector3 (h, pathPos - h, 0);
		} else if (pathPos < 4 * h) {
			transform.localPosition = new Vector3 (3 * h - pathPos, h, 0);
		} else if (pathPos < 6 * h) {
			transform.localPosition = new Vector3 (-h, 5 * h - pathPos, 0);
		} else {
			transform.localPosition = new Vector3 (pathPos - 7 * h, -h, 0);
		}
	}
}
