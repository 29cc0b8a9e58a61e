// The host's part, which Unity plays in the game: builds level 1 from the project's own classes on
// the stand-in of stubs/, then plays it frame by frame with input and contacts, printing what the
// scripts show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	/// <summary>
	/// Build fills these and both Main and the tests read them. Each Build replaces them, since the
	/// scene is cleared first.
	/// </summary>
	public static GameObject bus, cam, trafficCar, dropZone, dropMarker, road, finish;
	public static GameObject[] stops, clients;
	/// <summary>
	/// left and right are assigned only where the bus gets its Left and Right components, so they
	/// stay null until Build reaches those lines.
	/// </summary>
	public static GUITexture speed, brake, left, right;
	public static Carjs car2d;
	public static JSSpawner meter;
	public static InititateTarffic traffic;

	// Level 1 (scene 2). Prefabs and effects are inactive; textures are blank with a name.
	public static void Build ()
	{
		// Clearing the scene drops the previous level's objects, so a second Build starts empty.
		// Time, Input, PlayerPrefs and static fields of the scripts are not reset here.
		Engine.scene.Clear ();
		Application.loadedLevel = 2;
		// The MainCamera tag lets Camera.main find this object, because Camera.main searches for
		// an active object with that tag.
		cam = Make ("Main Camera", new Vector3 (0, 5, -10), "MainCamera");
		Camera camera = cam.AddComponent<Camera> ();
		// Button gives each one a 100 by 100 rect at x on the bottom row, so Speed covers x 600 to
		// 699 and Break 700 to 799.
		speed = Button ("Speed", 600);
		speed.gameObject.AddComponent<Speed> ().speed = speed;
		brake = Button ("Break", 700);
		brake.gameObject.AddComponent<Break> ().brake = brake;

		bus = Make ("Bus", new Vector3 (0, 0, 2));
		CarMoving moving = bus.AddComponent<CarMoving> ();
		moving.carLimit = 6;
		moving.bbreak = true;
		// Slider clamps every value to 0..1, so 1 is a full bar.
		moving.uiSlider = Make ("Fuel").AddComponent<Slider> ();
		moving.uiSlider.value = 1;
		bus.AddComponent<Rigidbody> ();
		CollisionDetection1 detection = bus.AddComponent<CollisionDetection1> ();
		detection.score = Make ("Score").AddComponent<GUIText> ();
		detection.totalPessenger = Make ("Passengers").AddComponent<GUIText> ();
		// Engine.Frame skips inactive objects, so these get no Start or Update. Instantiate gives
		// each copy its original's active state.
		detection.hitEffect = Make ("HitEffect", active: false);
		detection.scoreEffect = Make ("ScoreEffect", active: false);
		detection.LevelEffect = Make ("LevelEffect", active: false);
		detection.endLevel = Make ("EndPanel");
		bus.AddComponent<Controller> ().cam = camera;
		// The chained assignment stores the one new button both in the static field and in the
		// component.
		bus.AddComponent<Left> ().left = left = Button ("Left", 0);
		bus.AddComponent<Right> ().right = right = Button ("Right", 100);
		bus.AddComponent<MyMove> ();
		Make ("Banner").AddComponent<LevelEf> ();

		// Because the template is inactive, its own DestroyByTime never runs. Only copies can be
		// removed that way.
		trafficCar = Make ("TrafficCar", tag: "TrafficCar", active: false);
		// Instantiate clones each component with MemberwiseClone, so every copy starts with this
		// velocity of 4 along z.
		trafficCar.AddComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 4);
		trafficCar.AddComponent<DestroyByTime> ().lifetime = 10;
		traffic = Make ("Traffic").AddComponent<InititateTarffic> ();
		traffic.spwnerTrafic = Make ("LeftLane", new Vector3 (-3, 0, 0));
		traffic.middleLane = Make ("MiddleLane");
		traffic.right = Make ("RightLane", new Vector3 (3, 0, 0));
		traffic.position = new Vector3[3];
		traffic.objs = new[] { trafficCar };
		traffic.car = bus;
		traffic.cubePosition = Make ("Cube", new Vector3 (0, 0, 50));
		traffic.cam = camera;

		// Main pairs the two arrays by index: client i is touched while the bus is at stop i.
		stops = Enumerable.Range (0, 3).Select (i => Make ("BusStop" + i, tag: "BusStop")).ToArray ();
		clients = Enumerable.Range (0, 3).Select (i => Make ("Client" + i, tag: "Client1")).ToArray ();
		dropZone = Make ("DropZone", tag: "PDrop");
		GameObject stop = Make ("Stop");
		// Parenting only sets Transform.parent. FindChild looks for a scene object with that
		// parent and name, so it can walk the chain DropZone, Stop, Drop.
		stop.transform.parent = dropZone.transform;
		dropMarker = Make ("Drop", active: false);
		dropMarker.transform.parent = stop.transform;
		road = Make ("Road", tag: "FRoad");
		finish = Make ("Finish", tag: "Finish");

		GameObject car = Make ("Car2D");
		car.AddComponent<Rigidbody2D> ();
		car2d = car.AddComponent<Carjs> ();
		meter = Make ("Speedometer").AddComponent<JSSpawner> ();
		meter.speedOMeterDial = new Texture2D { name = "Dial" };
		meter.speedOMeterPointer = new Texture2D { name = "Pointer" };
		meter.dposX = meter.dposY = 200;
		meter.nposX = meter.nposY = 160;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.scene, so it is live at once. A default
	/// position is the origin.
	/// </summary>
	static GameObject Make (string name, Vector3 at = default, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.position = at;
		g.SetActive (active);
		return g;
	}

	static GUITexture Button (string name, float x)
	{
		GUITexture button = Make (name).AddComponent<GUITexture> ();
		button.pixelInset = new Rect (x, 0, 100, 100);
		return button;
	}

	// Holds the first touch still on the button; null lifts it.
	public static void Press (GUITexture button)
	{
		// Clearing first makes a new press replace the old one rather than add a second touch. The
		// touch lands 50 pixels into the rect: Speed at x 600 gets (650, 50), which HitTest
		// accepts.
		Input.touches.Clear ();
		if (button != null)
			Input.touches.Add (new Touch (TouchPhase.Stationary, new Vector2 (button.pixelInset.x + 50, 50)));
	}

	// A contact sent to the bus as Unity does: a Collider for triggers, a Collision otherwise.
	public static void Contact (string message, GameObject other) =>
		bus.SendMessage (message, message.StartsWith ("OnTrigger") ? new Collider { gameObject = other } : (object) new Collision { gameObject = other });

	// Frames of a tenth of a second.
	public static void Run (float seconds)
	{
		// The count is rounded because seconds * 10 in float may fall just off a whole number. For
		// example, Run (2.2f) runs 22 frames, each advancing Time.time by 0.1 times
		// Time.timeScale.
		for (int i = 0; i < Math.Round (seconds * 10); i++)
			Engine.Frame (0.1f);
	}

	/// <summary>
	/// Names are matched exactly, and Instantiate names copies with "(Clone)" appended.
	/// </summary>
	static bool Has (string name) => Engine.scene.Any (g => g.name == name);

	// Runs frames until the spawner's next traffic car is in the scene.
	static GameObject NextCar ()
	{
		// There is no frame limit: the loop ends only once some clone is in the scene.
		while (!Has ("TrafficCar(Clone)"))
			Engine.Frame (0.1f);
		// The constructor appends to Engine.scene, so Last is the most recently created object.
		return Engine.scene.Last ();
	}

	static void Main ()
	{
		Build ();
		CollisionDetection1 detection = bus.GetComponent<CollisionDetection1> ();
		CarMoving moving = bus.GetComponent<CarMoving> ();
		// Lambdas make each print read the values of that moment. GetInt gives 0 for a key never
		// set.
		Func<string> status = () => $"passengers {detection.totalPessenger.text}, score {detection.score.text}, fuel {moving.uiSlider.value:0.00}, best {PlayerPrefs.GetInt ("highScore")}";
		// Last throws if the latest frame drew no Level text, because GUI.drawn is cleared before
		// each frame's OnGUI pass.
		Func<string> banner = () => GUI.drawn.Where (d => d.what.StartsWith ("Level")).Select (d => $"'{d.what}' at y {d.rect.y}, alpha {d.color.a:0.0}").Last ();

		// One frame first, because Start runs on the first frame a component is active.
		Run (0.1f);
		Console.WriteLine ($"level start: {status ()}, level effect shown {Has ("LevelEffect(Clone)")}, banner {banner ()}");
		Run (2);
		Console.WriteLine ($"banner after 2 s: {banner ()}");

		Press (speed);
		Run (1);
		Console.WriteLine ($"Speed held 1 s: camera z {cam.transform.position.z}");
		Press (brake);
		Run (1);
		Console.WriteLine ($"Break held 1 s: camera z {cam.transform.position.z}");
		Press (left);
		Run (1);
		Console.WriteLine ($"Left held 1 s: bus x {bus.transform.position.x:0.00}, Left.move {Left.move}");
		Press (right);
		Run (2);
		Press (null);
		Console.WriteLine ($"Right held 2 s: bus x {bus.transform.position.x:0.00}, Left.move {Left.move}");

		// GetKeyDown is true only in the first frame a key is held: each frame ends by copying
		// held into Input.before.
		Input.held.Add ("a");
		Run (0.1f);
		Input.held.Clear ();
		Run (0.2f);
		Console.WriteLine ($"lane change to the left, 0.3 s: tilt {bus.transform.localEulerAngles}");
		Run (0.7f);
		Console.WriteLine ($"lane change, 1 s: tilt {bus.transform.localEulerAngles}");

		GameObject car = NextCar ();
		Console.WriteLine ($"traffic at {Time.time:0.0} s: {car.name} active {car.activeSelf} at {car.transform.position}");
		// Destroy removes an object at the end of the first frame at or past its due time, so this
		// runs slightly beyond the lifetime.
		Run (10.1f);
		Console.WriteLine ($"timed removal, 10 s after it started: traffic car still there {Engine.scene.Contains (car)}");
		car = NextCar ();
		Contact ("OnCollisionEnter", car);
		Run (0.1f);
		Console.WriteLine ($"traffic hit: bus velocity {bus.rigidbody.velocity}, {status ()}, hit effects {Engine.scene.Count (g => g.name == "HitEffect(Clone)")}, car still there {Engine.scene.Contains (car)}");

		for (int i = 0; i < 3; i++) {
			Contact ("OnTriggerEnter", stops[i]);
			Contact ("OnTriggerEnter", clients[i]);
			Run (0.1f);
			Contact ("OnTriggerExit", stops[i]);
			Console.WriteLine ($"pickup {i + 1}: {status ()}, client still there {Engine.scene.Contains (clients[i])}, score effects {Engine.scene.Count (g => g.name == "ScoreEffect(Clone)")}");
		}
		Contact ("OnTriggerEnter", dropZone);
		Run (0.1f);
		Console.WriteLine ($"drop zone: {status ()}, drop marker shown {dropMarker.activeSelf}");
		Contact ("OnCollisionEnter", road);
		Run (0.1f);
		Console.WriteLine ($"road piece touched: still there {Engine.scene.Contains (road)}");

		// Held keys stay until cleared, so W is still held when A is added below.
		Input.held.Add ("w");
		Run (1);
		Console.WriteLine ($"2D car, W 1 s: velocity {car2d.rigidbody2D.velocity}");
		Input.held.Add ("a");
		Run (1);
		Input.held.Clear ();
		Run (0.1f);
		Console.WriteLine ($"2D car, W and A 1 s: angle z {car2d.transform.localEulerAngles.z}, velocity {car2d.rigidbody2D.velocity}, curspeed {car2d.curspeed}");
		// Setting currentSpeed directly means the next frame's OnGUI draws with it. GUI.angle is
		// reset to 0 before each OnGUI call.
		meter.currentSpeed = 75;
		Run (0.1f);
		Console.WriteLine ("speedometer at 75 of 150: " + string.Join (", ", GUI.drawn.Where (d => d.what == "Dial" || d.what == "Pointer").Select (d => $"{d.what} {d.rect} turned {d.angle}")));

		// Each frame's deltaTime is the step times Time.timeScale, so if the time scale is zero,
		// later frames leave Time.time unchanged.
		Contact ("OnTriggerEnter", finish);
		Run (0.1f);
		Console.WriteLine ($"finish: end panel shown {detection.endLevel.activeSelf}, bbreak {moving.bbreak}, time scale {Time.timeScale}");
	}
}
