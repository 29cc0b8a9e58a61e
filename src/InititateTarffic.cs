/*
 * Spawns a random prefab from objs every time_Delay seconds at one of the lane points captured in
 * Start, then moves it to cubePosition's z. While the car's CarMoving.bbreak is set, the clone is
 * placed on the middle lane's x instead of its spawn x.
 */
using UnityEngine;

public class InititateTarffic : MonoBehaviour {

	public GameObject spwnerTrafic;
	public GameObject middleLane;
	public GameObject right;
	public static bool startSpawning= true;
	public GameObject car;
	public GameObject cubePosition;
	public Camera cam;
	
	public GameObject[] objs;
	public Vector3[] position;
	
	public float time_Delay = 15.0f;
	private float cTime;

	// Use this for initialization
	void Start () {

		// position must hold at least three elements from the inspector, or these assignments
		// throw.
		position[0] = spwnerTrafic.transform.position;
		position[1] = middleLane.transform.position;
		position[2] = right.transform.position;

	
	}
	
	// Update is called once per frame
	void Update () {
	
		cTime +=Time.deltaTime;
		if(cTime >= time_Delay){

			// Subtracting the delay instead of zeroing keeps the leftover time: with a delay of 15
			// and cTime at 15.2, the next spawn comes after 14.8 seconds.
			cTime= cTime - time_Delay;
			GameObject clone =  (GameObject) Instantiate(objs[Random.Range(0,objs.Length)],
			                                             position[Random.Range(0,position.Length)], 
			                                             new Quaternion (90, 0, 0, 90));

			if(car.GetComponent<CarMoving>().bbreak)
			{
				Vector3 respwn = new Vector3(position[1].x, clone.transform.position.y, 
			                             cubePosition.transform.position.z);
				clone.transform.position = respwn;
			}
			else{
				Vector3 respwn = new Vector3(clone.transform.position.x, clone.transform.position.y, 
				                             cubePosition.transform.position.z);
				clone.transform.position = respwn;
			}
			clone.SetActive(true);
			

		}
	}

}
