using UnityEngine;

/// <summary>
/// move is true while the first touch stays still on the speed button.
/// </summary>
public class Speed : MonoBehaviour {

	public GUITexture speed;
	public static bool move;

	// Update is called once per frame
	void Update () {
		move = Held (speed);
	}

	/// <summary>
	/// Whether the first touch stays still on the button.
	/// </summary>
	public static bool Held (GUITexture button) {
		return Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Stationary &&
			button.HitTest (Input.GetTouch (0).position);
	}
}
