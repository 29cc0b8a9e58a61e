/*
 * Each test here resets what outlives a rebuild: the time scale, held keys, touches, saved ints
 * and the script's static score. It then runs one frame so every Start has run. Tests drive the
 * level only from outside: they hold keys with Input.held, hold a button with Level.Press, send
 * contacts with Level.Contact and advance time with Level.Run. They then assert on texts,
 * positions, velocities, the scene and what OnGUI drew. Pickup pairs stop i with client i, and
 * Spawned and Count look objects up by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds level 1 afresh with the example's Level.Build, runs its first frame, and drives it
// as Unity would. The scripts keep static state, so the tests of this one class run one at a time.
public class LevelTests
{
	CollisionDetection1 detection;
	CarMoving moving;

	public LevelTests ()
	{
		// FinishShowsEndPanelAndStopsTime leaves the time scale at 0, which would freeze Time.time
		// in every later test.
		Time.timeScale = 1;
		Input.held.Clear ();
		Input.touches.Clear ();
		// This drops any saved highScore, so BestScoreIsKept starts from a known best.
		PlayerPrefs.DeleteAll ();
		// SCORE is static on the script and survives Build, so it is zeroed here.
		CollisionDetection1.SCORE = 0;
		Level.Build ();
		Level.Run (0.1f);
		detection = Level.bus.GetComponent<CollisionDetection1> ();
		moving = Level.bus.GetComponent<CarMoving> ();
	}

	void Pickup (int i)
	{
		// No OnTriggerExit follows, unlike the loop in Level's Main, and both contacts come before
		// a single frame.
		Level.Contact ("OnTriggerEnter", Level.stops[i]);
		Level.Contact ("OnTriggerEnter", Level.clients[i]);
		Level.Run (0.1f);
	}

	static int Count (string name) => Engine.scene.Count (g => g.name == name);

	static GameObject[] Spawned () => Engine.scene.Where (g => g.name == "TrafficCar(Clone)").ToArray ();

	[Fact]
	public void Drive2DCar ()
	{
		Input.held.Add ("a");
		// 4.5 s is 45 frames of 0.1 s, after which the angle is expected to be 90.
		Level.Run (4.5f);
		Assert.Equal (90, Level.car2d.transform.localEulerAngles.z, 2);
		Input.held.Clear ();
		Input.held.Add ("w");
		Level.Run (1);
		Assert.Equal (-3, Level.car2d.rigidbody2D.velocity.x, 3);
		Assert.Equal (0, Level.car2d.rigidbody2D.velocity.y, 3);
		Input.held.Add ("s");
		Level.Run (1);
		Assert.Equal (-3, Level.car2d.rigidbody2D.velocity.x, 3);
		Assert.Equal (0, Level.car2d.rigidbody2D.velocity.y, 3);
		Input.held.Clear ();
		Input.held.Add ("d");
		Level.Run (1);
		Assert.Equal (70, Level.car2d.transform.localEulerAngles.z, 2);
		// Velocity is set directly to check one frame's effect on a speed of 10; both curspeed and
		// velocity are expected at (0, 5).
		Level.car2d.rigidbody2D.velocity = new Vector2 (0, 10);
		Level.Run (0.1f);
		Assert.Equal (new Vector2 (0, 5), Level.car2d.curspeed);
		Assert.Equal (new Vector2 (0, 5), Level.car2d.rigidbody2D.velocity);
	}

	/// <summary>
	/// The data expects 75 to give 45 degrees, 300 to stop at 180, and -75 to give the same as 75.
	/// </summary>
	[Theory]
	[InlineData (75, 45)]
	[InlineData (300, 180)]
	[InlineData (-75, 45)]
	public void SpeedometerTurnsThePointer (float speed, float angle)
	{
		Level.meter.currentSpeed = speed;
		Level.Run (0.1f);
		GUI.Drawn dial = GUI.drawn.Single (d => d.what == "Dial"), pointer = GUI.drawn.Single (d => d.what == "Pointer");
		// These match Screen's 800 by 480 and Build's sizes: 800 - 200 = 600 and 480 - 200 = 280,
		// while the pivot (720, 400) lies 80, half of 160, in from the right and bottom.
		Assert.Equal (new Rect (600, 280, 200, 200), dial.rect);
		Assert.Equal (0, dial.angle);
		Assert.Equal (angle, pointer.angle, 3);
		Assert.Equal (new Vector2 (720, 400), pointer.pivot);
	}

	[Fact]
	public void LaneChangeTiltsAndReturns ()
	{
		Input.held.Add ("a");
		Level.Run (0.1f);
		Input.held.Clear ();
		Level.Run (0.4f);
		// Comparing strings uses ToString's two decimals, so float drift from many small per-frame
		// steps does not fail an exact record comparison.
		Assert.Equal (new Vector3 (5, 0, 2.5f).ToString (), Level.bus.transform.localEulerAngles.ToString ());
		Level.Run (0.5f);
		Assert.Equal (new Vector3 (0, 0, 0).ToString (), Level.bus.transform.localEulerAngles.ToString ());
		Level.Run (0.1f);
		Input.held.Add ("d");
		Level.Run (0.5f);
		Assert.Equal (new Vector3 (-5, 0, -2.5f).ToString (), Level.bus.transform.localEulerAngles.ToString ());
	}

	[Fact]
	public void PressDuringALaneChangeIsIgnored ()
	{
		Input.held.Add ("a");
		Level.Run (0.1f);
		Input.held.Clear ();
		// D is held through the whole lane change, yet the tilt is expected to follow A alone.
		Input.held.Add ("d");
		Level.Run (0.4f);
		Assert.Equal (5, Level.bus.transform.localEulerAngles.x, 2);
		Level.Run (1);
		Assert.Equal (0, Level.bus.transform.localEulerAngles.x, 2);
	}

	[Fact]
	public void LevelStartShowsTextsEffectAndRisingBanner ()
	{
		Assert.Equal ("0/6", detection.totalPessenger.text);
		Assert.Equal ("0", detection.score.text);
		Assert.Equal (1, Count ("LevelEffect(Clone)"));
		GUI.Drawn first = GUI.drawn.Last (d => d.what == "Level1");
		Level.Run (2.2f);
		GUI.Drawn last = GUI.drawn.Last (d => d.what == "Level1");
		Assert.True (first.color.a >= 1 && last.color.a < 0 && last.rect.y < first.rect.y);
		// The index must be set before the new LevelEf's first frame: index 2 shows Level1 and 5
		// shows Level4.
		Application.loadedLevel = 5;
		new GameObject ("Banner").AddComponent<LevelEf> ();
		Level.Run (0.1f);
		Assert.Contains (GUI.drawn, d => d.what == "Level4");
	}

	[Fact]
	public void PickupTakesTwoPassengersOnce ()
	{
		// Starting at half fuel leaves room to see the pickup raise it, here to 0.55.
		moving.uiSlider.value = 0.5f;
		Pickup (0);
		Level.Run (1);
		Assert.Equal ("2/6", detection.totalPessenger.text);
		Assert.Equal ("100", detection.score.text);
		Assert.DoesNotContain (Level.clients[0], Engine.scene);
		Assert.Equal (0.55f, moving.uiSlider.value, 3);
		Assert.Equal (0, Count ("ScoreEffect(Clone)"));
		Pickup (1);
		Assert.Equal (1, Count ("ScoreEffect(Clone)"));
	}

	[Fact]
	public void BestScoreIsKept ()
	{
		PlayerPrefs.SetInt ("highScore", 250);
		Pickup (0);
		Pickup (1);
		Assert.Equal (250, PlayerPrefs.GetInt ("highScore"));
		Pickup (2);
		Assert.Equal (300, PlayerPrefs.GetInt ("highScore"));
	}

	[Fact]
	public void FullBusDropsEveryone ()
	{
		Pickup (0);
		Pickup (1);
		Pickup (2);
		Level.Contact ("OnTriggerEnter", Level.dropZone);
		Level.Run (0.1f);
		Assert.Equal ("0/6", detection.totalPessenger.text);
		Assert.True (Level.dropMarker.activeSelf);
	}

	[Fact]
	public void SeatsAndDropZoneRules ()
	{
		Pickup (0);
		Level.Contact ("OnTriggerEnter", Level.dropZone);
		Level.Run (0.1f);
		Assert.Equal ("2/6", detection.totalPessenger.text);
		Level.Contact ("OnTriggerExit", Level.dropZone);
		Pickup (1);
		Pickup (2);
		Pickup (0);
		Assert.Equal ("6/6", detection.totalPessenger.text);
		Assert.Equal ("300", detection.score.text);
		Level.Contact ("OnTriggerEnter", Level.dropZone);
		// Enter and exit both arrive before the frame runs.
		Level.Contact ("OnTriggerExit", Level.dropZone);
		Level.Run (0.1f);
		Assert.Equal ("6/6", detection.totalPessenger.text);
		Assert.False (Level.dropMarker.activeSelf);
	}

	[Fact]
	public void TrafficHitTakesVelocityAndFuel ()
	{
		// Within 15.1 s exactly one copy is expected to have spawned, as Single checks.
		Level.Run (15.1f);
		GameObject car = Spawned ().Single ();
		Level.Contact ("OnCollisionEnter", car);
		Level.Run (0.1f);
		Assert.Equal (new Vector3 (0, 0, 4), Level.bus.rigidbody.velocity);
		Assert.Equal (0.75f, moving.uiSlider.value, 3);
		Assert.Equal (1, Count ("HitEffect(Clone)"));
		Assert.DoesNotContain (car, Engine.scene);
	}

	[Fact]
	public void RoadPieceTouchedOrLeftIsGone ()
	{
		GameObject other = new GameObject ("Road2") { tag = "FRoad" };
		Level.Contact ("OnCollisionEnter", Level.road);
		// This object never had a collision enter; only its exit is sent.
		Level.Contact ("OnCollisionExit", other);
		Level.Run (0.1f);
		Assert.DoesNotContain (Level.road, Engine.scene);
		Assert.DoesNotContain (other, Engine.scene);
	}

	[Fact]
	public void FinishShowsEndPanelAndStopsTime ()
	{
		Assert.False (detection.endLevel.activeSelf);
		// SendMessage calls the handlers at once, so the assertions need no frame.
		Level.Contact ("OnTriggerEnter", Level.finish);
		Assert.True (detection.endLevel.activeSelf);
		Assert.False (moving.bbreak);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, Application.loadedLevel);
		Application.loadedLevel = 5;
		Level.Contact ("OnTriggerEnter", Level.finish);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void CameraFollowsWhileSpeedOrBreakIsHeld ()
	{
		Level.Press (Level.speed);
		Level.Run (1);
		// Ten frames of 0.1 s move the camera 10 along z.
		Assert.Equal (10, Level.cam.transform.position.z, 3);
		Level.Press (Level.brake);
		Level.Run (0.5f);
		Assert.Equal (0, Level.cam.transform.position.z, 3);
		Level.Press (null);
		Level.Run (1);
		Assert.Equal (0, Level.cam.transform.position.z, 3);
	}

	[Fact]
	public void SteerWithTheButtons ()
	{
		Level.Press (Level.left);
		Level.Run (1);
		Assert.Equal (-5, Level.bus.transform.position.x, 3);
		Assert.True (Left.move);
		Level.Press (Level.right);
		Level.Run (2);
		Assert.False (Left.move);
		Assert.Equal (5, Level.bus.transform.position.x, 3);
		// Touch is a record struct, so with yields a changed copy that must be stored back into
		// the list.
		Input.touches[0] = Input.touches[0] with { phase = TouchPhase.Moved };
		Level.Run (1);
		Assert.Equal (5, Level.bus.transform.position.x, 3);
	}

	[Fact]
	public void TrafficAppearsAtTheCubeInTheMiddleLaneWhileBraking ()
	{
		Level.Run (15.1f);
		GameObject car = Spawned ().Single ();
		Assert.True (car.activeSelf);
		Assert.Equal (new Vector3 (0, 0, 50), car.transform.position);
		moving.bbreak = false;
		// A shorter delay gives several spawns in 2 s, and the assertion expects one in each of
		// the three lanes.
		Level.traffic.time_Delay = 0.1f;
		Level.Run (2);
		Assert.Equal (3, Spawned ().Select (g => g.transform.position.x).Distinct ().Count ());
	}

	[Fact]
	public void SpawnedCarIsGoneAfterItsLifetime ()
	{
		Level.Run (15.1f);
		GameObject car = Spawned ().Single ();
		// This stays short of the lifetime of 10 counted from the spawn, and the next 0.4 s passes
		// it.
		Level.Run (9.8f);
		Assert.Contains (car, Engine.scene);
		Level.Run (0.4f);
		Assert.DoesNotContain (car, Engine.scene);
	}
}
