/*
 * Moves the camera along z in Update while Speed.move or Break.move is set, adding or subtracting
 * this object's z each frame. FixedUpdate checks the four direction flags but takes no action.
 */
using UnityEngine;

public class Controller : MonoBehaviour {

	public float speed = 5.0f;
	public GUIText text;
	public Camera cam;
	Vector3 vcam;
	// Use this for initialization
	void Start () {
		vcam = cam.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (Speed.move) {

			vcam.z = vcam.z + transform.position.z;
			
			cam.transform.position = vcam;

		}
		if (Break.move) {
			
			vcam.z = vcam.z - transform.position.z;
			
			cam.transform.position = vcam;
			
		}

	}

	void FixedUpdate(){
				if (Speed.move) {

				}
				
				if (Break.move) {

				}
				if (Left.move) {


				}
				if (Right.move) {

				}
		}
}
