using UnityEngine;

/// <summary>
/// Moves this object left while the first touch stays still on the left button.
/// </summary>
public class Left : MonoBehaviour {

	public static string str = string.Empty;
	public GUITexture left;
	public static bool move;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.touchCount >0){

				if (Input.GetTouch (0).phase == TouchPhase.Stationary) {
						if (left.HitTest (Input.GetTouch (0).position)) {
				str = "LEft";
								transform.position += Vector3.left * gameObject.GetComponent<Controller>().speed * Time.deltaTime;
								move = true;
						}
				}
				// Cleared once the first touch moves or lies off the left button.
				if (Input.GetTouch (0).phase != TouchPhase.Stationary ||
				    !left.HitTest (Input.GetTouch (0).position)) {
				str = string.Empty;
								move = false;
				}
				}
	}
}
