using UnityEngine;

/// <summary>
/// Tracks the bus's passenger load, pickups, drop-offs, traffic hits and score, and moves the fuel
/// slider on CarMoving.
/// </summary>
public class CollisionDetection1 : MonoBehaviour {

	public GameObject hitEffect;
	public GameObject scoreEffect;
	public GameObject LevelEffect;
	public GameObject endLevel;
	public float decreacseFuel = 5f;
	public static float SCORE;
	private GameObject destroyObject;
	GameObject destroyObject1;
	bool check;
	bool temp;
	public GUIText score;
	public GUIText totalPessenger;	
	public static int ptPessenger;

	//	PointEffect
	public float Point;
	private float GetHitEffect;
	private float targY;
	private Vector3 PointPosition;
	public GUISkin PointSkin;
	public GUISkin PointSkinShadow;	
	public static int level;
	Transform dropPessenger;

	int check11;
	int PESSENGER;
	bool carl;
	
	/// <summary>
	/// PlayerPrefs key under which the best SCORE is stored as an int.
	/// </summary>
	private static string highScoreKey = "highScore";

	// Use this for initialization
	void Start () {

		if (Application.loadedLevel == 2) {
			level = 1;
				}
		
		endLevel.SetActive (false);

		// Capacity comes from CarMoving.carLimit, so the pickup and drop checks below compare
		// against that value.
		ptPessenger = gameObject.GetComponent<CarMoving> ().carLimit;
		score.text = string.Empty + SCORE;
		totalPessenger.text = PESSENGER + "/" + ptPessenger;

		GameObject ParticleEffect = Instantiate (LevelEffect, gameObject.transform.position, 
		                                         Quaternion.identity) as GameObject;
		Destroy (ParticleEffect, 2);

		
		// Set to 1 so the first pickup that passes the checks skips the score particle and only
		// clears this flag.
		check11 = 1;

		// Zeroed after Start has built its text, so the static value no longer holds a level
		// number.
		level = 0;

	}
	
	// Update is called once per frame

	void Update () {
	
		targY -= Time.deltaTime * 200;


		totalPessenger.text = PESSENGER + "/" + ptPessenger;
		
		// A drop only completes once the bus is inside a drop zone, carl is set, and divePos is
		// exactly zero.
		if (drop && carl) {
			Debug.Log ("Check 1");
			
			if (drop && gameObject.GetComponent<CarMoving> ().divePos == 0f) {
				Debug.Log ("Check 2 " + ptPessenger);
				if (ptPessenger == PESSENGER) {
					if (PESSENGER <= ptPessenger) {
						PESSENGER = 0;
						totalPessenger.text = PESSENGER + "/" + ptPessenger;
						dropPessenger.gameObject.SetActive (true);
						carl = false;
						drop = false;
					}
				}
		}
		}

		// A pickup needs a bus stop, a client trigger (check), bbreak set, divePos at zero, and
		// spare seats.
		if (pessenger &&
		    gameObject.GetComponent<CarMoving> ().bbreak && check && pessenger &&
		    gameObject.GetComponent<CarMoving> ().divePos == 0f && PESSENGER < ptPessenger) {
			if(check11 == 0){
				GameObject ParticleEffect = Instantiate (scoreEffect, gameObject.transform.position, 
				                                         Quaternion.identity) as GameObject;
				Destroy (ParticleEffect, 2);
			}
			else
			{
				check11 = 0;
			}


			if (PESSENGER < ptPessenger && !carl) {
				
				PointPosition = transform.position + new Vector3 (Random.Range (-1, 1), 0, Random.Range (-1, 1));
				targY = Screen.height / 2;
				pessenger = false;
				// Each pickup adds two passengers, so a capacity of 6 fills after three pickups
				// (0, 2, 4, 6).
				PESSENGER = PESSENGER + 2;
				SCORE = SCORE + 100;
				score.text = string.Empty + SCORE;
				Destroy (destroyObject);
				Destroy (destroyObject1);

			}

			//score
			if (SCORE > PlayerPrefs.GetInt (highScoreKey)) {
				PlayerPrefs.SetInt (highScoreKey, (int)SCORE);
				PlayerPrefs.Save ();
			}
			
			
			
			// temp is cleared by each Client1 trigger, so the slider gains 0.05 at most once per
			// client.
			if (!temp) {
				gameObject.GetComponent<CarMoving> ().uiSlider.value =
					gameObject.GetComponent<CarMoving> ().uiSlider.value + .05f;
				temp = true;
			}
			
			
			// Clearing check stops the same client scoring again on later frames.
			check = false;
		} 
		
	}

	void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "TrafficCar") {
				// The bus takes on the traffic car's velocity before that car is destroyed.
				rigidbody.velocity = col.gameObject.rigidbody.velocity;

			// Each traffic hit takes 0.25 off the fuel slider.
			gameObject.GetComponent<CarMoving> ().uiSlider.value =
				gameObject.GetComponent<CarMoving> ().uiSlider.value - .25f;

			Instantiate (hitEffect, col.gameObject.transform.position, 
			             Quaternion.identity);
			
			Destroy (col.gameObject);

			
		}

		if (col.gameObject.tag == "Wall") {
			
		}

		if (col.gameObject.tag == "BusStop" ||
		    col.gameObject.tag == "Pessenger1") {
						

			Destroy (col.gameObject);
		}
		
		if (col.gameObject.tag == "FRoad") {
			Destroy (col.gameObject);
				}

	}
	
	void OnCollisionExit(Collision col){
		
		if (col.gameObject.tag == "FRoad") {
			Destroy (col.gameObject);
		}
		
		if (col.gameObject.tag == "TrafficCar") {
			hitEffect.SetActive (false);
				}
		
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Finish"){

			if(Application.loadedLevel == 5){
				Application.LoadLevel(0);

			}
			
			endLevel.SetActive(true);

			gameObject.GetComponent<CarMoving> ().bbreak =false;

			// Freezes physics and Time.deltaTime-driven movement while the end-of-level panel
			// shows.
			Time.timeScale = 0;



		}
		if (col.gameObject.tag == "BusStop") {
			pessenger = true;

			if (PESSENGER == ptPessenger && PESSENGER < ptPessenger) {
				pessenger = false;
			}
			Debug.Log ("Bus Stop Pick Pessenger: " + pessenger);
		}

		if (col.gameObject.tag == "PDrop") {
						drop = true;
			// Expects each PDrop object to have a child "Stop" with a child "Drop"; that object is
			// shown when the drop completes.
			dropPessenger = col.gameObject.transform.FindChild ("Stop").FindChild ("Drop");

			Debug.Log ("Drop Pessenger: " + dropPessenger.gameObject.name);
			// carl is only set when the bus is full, so a partial load can never be dropped.
			if (ptPessenger == PESSENGER) {
				if (PESSENGER <= ptPessenger) {
					carl = true;
					pessenger = false;
				}
			}
					}

		if (col.gameObject.tag == "Client") {
			destroyObject1 = col.gameObject;
		}

		if (col.gameObject.tag == "Client1") {

			Debug.Log ("Bus Stop Pick Client: " + ptPessenger);
			destroyObject = col.gameObject;
			check = true;
			temp = false;
		}
	}

	bool drop;

	/// <summary>
	/// Leaving a drop zone or a stop cancels any pending drop.
	/// </summary>
	void OnTriggerExit(Collider col) {

		if (col.gameObject.tag == "PDrop") {
			drop = false;
			carl = false;
			totalPessenger.text = PESSENGER + "/" + ptPessenger;
		}

		if (col.gameObject.tag == "BusStop") {
			drop = false;
			carl = false;
			totalPessenger.text = PESSENGER + "/" + ptPessenger;
				}	
	}

	private bool pessenger;
}
