/*
 * Tracks a bus's passenger pickups and drops, its score, its fuel slider and the end of the level.
 * The trigger and collision callbacks only set flags (canPickUp, clientReady, drop, dropReady) and
 * store the touched client and drop objects. Update reads those flags together with CarMoving's
 * bbreak and divePos to complete a pickup or a drop. Each pickup adds two passengers and 100
 * points and may raise the stored high score, while each traffic hit costs 0.25 of the slider.
 * SCORE, ptPessenger and level are static, so they outlive a single instance.
 */
using UnityEngine;

public class CollisionDetection1 : MonoBehaviour {

	public GameObject hitEffect;
	public GameObject scoreEffect;
	public GameObject LevelEffect;
	public GameObject endLevel;
	public float decreacseFuel = 5f;
	/// <summary>
	/// Nothing in this class resets SCORE; it only grows by 100 per pickup, so the total carries
	/// over to later scenes in the same run.
	/// </summary>
	public static float SCORE;
	private GameObject client1;
	GameObject client;
	bool clientReady;
	bool fuelGiven;
	public GUIText score;
	public GUIText totalPessenger;	
	public static int ptPessenger;

	//	PointEffect
	public float Point;
	private float fade;
	private float targY;
	private Vector3 PointPosition;
	public GUISkin PointSkin;
	public GUISkin PointSkinShadow;	
	public static int level;
	Transform dropPessenger;

	/// <summary>
	/// Start sets this to 1, so the first pickup clears it without spawning the score particle;
	/// later pickups spawn the particle.
	/// </summary>
	int firstPickup;
	/// <summary>
	/// The current passenger count: it rises by 2 per pickup and drops to 0 when a drop completes.
	/// </summary>
	int PESSENGER;
	bool dropReady;
	
	private static string highScoreKey = "highScore";

	// Use this for initialization
	void Start () {

		if (Application.loadedLevel == 2) {
			level = 1;
				}
		
		endLevel.SetActive (false);

		// Requires a CarMoving on the same object; its carLimit becomes the seat limit that every
		// pickup and drop check compares against.
		ptPessenger = gameObject.GetComponent<CarMoving> ().carLimit;
		score.text = string.Empty + SCORE;
		totalPessenger.text = PESSENGER + "/" + ptPessenger;

		GameObject ParticleEffect = Instantiate (LevelEffect, gameObject.transform.position, 
		                                         Quaternion.identity) as GameObject;
		Destroy (ParticleEffect, 2);

		
		firstPickup = 1;

		level = 0;

	}
	
	// Update is called once per frame

	void Update () {
	
		targY -= Time.deltaTime * 200;


		totalPessenger.text = PESSENGER + "/" + ptPessenger;
		
		// A drop only completes once the bus is inside a drop zone, dropReady is set, and divePos
		// is exactly zero.
		if (drop && dropReady) {
			Debug.Log ("Check 1");
			
			if (drop && gameObject.GetComponent<CarMoving> ().divePos == 0f) {
				Debug.Log ("Check 2 " + ptPessenger);
				// A drop only empties a bus holding exactly ptPessenger passengers, and it
				// activates the "Drop" object found in OnTriggerEnter.
				if (ptPessenger == PESSENGER) {
					if (PESSENGER <= ptPessenger) {
						PESSENGER = 0;
						totalPessenger.text = PESSENGER + "/" + ptPessenger;
						dropPessenger.gameObject.SetActive (true);
						dropReady = false;
						drop = false;
					}
				}
		}
		}

		// A pickup needs a bus stop, a client trigger (clientReady), bbreak set, divePos at zero,
		// and spare seats.
		if (canPickUp &&
		    gameObject.GetComponent<CarMoving> ().bbreak && clientReady && canPickUp &&
		    gameObject.GetComponent<CarMoving> ().divePos == 0f && PESSENGER < ptPessenger) {
			if(firstPickup == 0){
				GameObject ParticleEffect = Instantiate (scoreEffect, gameObject.transform.position, 
				                                         Quaternion.identity) as GameObject;
				Destroy (ParticleEffect, 2);
			}
			else
			{
				firstPickup = 0;
			}


			// With dropReady set, a full bus standing in a drop zone cannot pick up.
			if (PESSENGER < ptPessenger && !dropReady) {
				
				// Random.Range with the int arguments -1 and 1 returns -1 or 0, because the upper
				// bound is exclusive.
				PointPosition = transform.position + new Vector3 (Random.Range (-1, 1), 0, Random.Range (-1, 1));
				targY = Screen.height / 2;
				canPickUp = false;
				// Example: with carLimit 4, pickups at 0 and at 2 pass the seat check; after the
				// second the count is 4, which blocks further pickups and allows a drop.
				PESSENGER = PESSENGER + 2;
				SCORE = SCORE + 100;
				score.text = string.Empty + SCORE;
				Destroy (client1);
				Destroy (client);

			}

			//score
			if (SCORE > PlayerPrefs.GetInt (highScoreKey)) {
				PlayerPrefs.SetInt (highScoreKey, (int)SCORE);
				PlayerPrefs.Save ();
			}
			
			
			
			// fuelGiven is cleared by each Client1 trigger, so the slider gains 0.05 at most once
			// per client.
			if (!fuelGiven) {
				gameObject.GetComponent<CarMoving> ().uiSlider.value =
					gameObject.GetComponent<CarMoving> ().uiSlider.value + .05f;
				fuelGiven = true;
			}
			
			
			// Clearing clientReady stops the same client scoring again on later frames.
			clientReady = false;
		} 
		
	}

	void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "TrafficCar") {
				// The bus takes on the traffic car's velocity before the car is destroyed.
				rigidbody.velocity = col.gameObject.rigidbody.velocity;

			gameObject.GetComponent<CarMoving> ().uiSlider.value =
				gameObject.GetComponent<CarMoving> ().uiSlider.value - .25f;

			Instantiate (hitEffect, col.gameObject.transform.position, 
			             Quaternion.identity);
			
			Destroy (col.gameObject);

			
		}

		if (col.gameObject.tag == "Wall") {
			
		}

		// Physical contact destroys bus stops and Pessenger1 objects; pickups themselves rely on
		// the trigger callbacks below.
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

			// Reaching Finish in scene 5 loads scene 0; the end panel is shown and timeScale 0
			// stops time-scaled movement.
			if(Application.loadedLevel == 5){
				Application.LoadLevel(0);

			}
			
			endLevel.SetActive(true);

			gameObject.GetComponent<CarMoving> ().bbreak =false;

			Time.timeScale = 0;



		}
		if (col.gameObject.tag == "BusStop") {
			canPickUp = true;

			if (PESSENGER == ptPessenger && PESSENGER < ptPessenger) {
				canPickUp = false;
			}
			Debug.Log ("Bus Stop Pick Pessenger: " + canPickUp);
		}

		if (col.gameObject.tag == "PDrop") {
						drop = true;
			// The drop target is the grandchild Stop/Drop of the zone, and it is enabled when the
			// drop completes in Update.
			dropPessenger = col.gameObject.transform.FindChild ("Stop").FindChild ("Drop");

			Debug.Log ("Drop Pessenger: " + dropPessenger.gameObject.name);
			// dropReady is only set when the bus is full, so a partial load can never be dropped.
			if (ptPessenger == PESSENGER) {
				if (PESSENGER <= ptPessenger) {
					dropReady = true;
					canPickUp = false;
				}
			}
					}

		// Both client kinds are stored so that a pickup can destroy them, but only Client1 arms
		// clientReady and re-enables the fuel bonus.
		if (col.gameObject.tag == "Client") {
			client = col.gameObject;
		}

		if (col.gameObject.tag == "Client1") {

			Debug.Log ("Bus Stop Pick Client: " + ptPessenger);
			client1 = col.gameObject;
			clientReady = true;
			fuelGiven = false;
		}
	}

	bool drop;

	void OnTriggerExit(Collider col) {

		// Leaving a drop zone or a bus stop disarms any pending drop.
		if (col.gameObject.tag == "PDrop") {
			drop = false;
			dropReady = false;
			totalPessenger.text = PESSENGER + "/" + ptPessenger;
		}

		if (col.gameObject.tag == "BusStop") {
			drop = false;
			dropReady = false;
			totalPessenger.text = PESSENGER + "/" + ptPessenger;
				}	
	}

	/// <summary>
	/// Set on entering a BusStop, and cleared after a pickup or when a full bus enters a drop zone.
	/// </summary>
	private bool canPickUp;
}
