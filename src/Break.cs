using UnityEngine;

/// <summary>
/// move is true while the first touch stays still on the break button.
/// </summary>
public class Break : MonoBehaviour {

	public GUITexture brake;
	public static bool move;

	// Update is called once per frame
	void Update () {
		move = Speed.Held (brake);
	}
}
