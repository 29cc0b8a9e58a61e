using UnityEngine;

/// <summary>
/// Moves this object right while the first touch stays still on the right button.
/// </summary>
public class Right : MonoBehaviour {

	public GUITexture right;
	public static bool move;

	// Update is called once per frame
	void Update () {
		move = Speed.Held (right);
		if (move) {
			transform.position += Vector3.right * gameObject.GetComponent<Controller>().speed * Time.deltaTime;
		}
	}
}
