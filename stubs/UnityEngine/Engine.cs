// Stand-in for the Unity engine's player loop, clock, input, GUI and storage: what the scripts call,
// and the least that a host needs to build a level and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The live GameObjects: new ones join, destroyed ones leave.
		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<IEnumerator> routines = new List<IEnumerator> ();
		internal static List<(Object obj, float due)> timers = new List<(Object, float)> ();
		static HashSet<Component> started = new HashSet<Component> ();

		// One frame over the active objects: Start once, Update, coroutines, OnGUI, then timed-out
		// destroys.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = scene.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
			// A coroutine started in this frame resumes in the next one.
			IEnumerator[] waiting = routines.ToArray ();
			foreach (MonoBehaviour b in live)
				if (started.Add (b))
					Call (b, "Start");
			foreach (MonoBehaviour b in live)
				Call (b, "Update");
			foreach (IEnumerator r in waiting)
				if (!r.MoveNext ())
					routines.Remove (r);
			GUI.drawn.Clear ();
			foreach (MonoBehaviour b in live) {
				GUI.color = new Color (1, 1, 1, 1);
				GUI.angle = 0;
				Call (b, "OnGUI");
			}
			foreach (var t in timers.Where (t => t.due <= Time.time).ToArray ()) {
				scene.Remove (t.obj as GameObject);
				timers.Remove (t);
			}
			Input.before = new HashSet<string> (Input.held);
		}

		// Messages are found by name, private ones too, as Unity does.
		internal static void Call (Component c, string name, params object[] args) =>
			c.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (c, args);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { W, S, A, D }

	public enum TouchPhase { Moved, Stationary }

	public record struct Touch (TouchPhase phase, Vector2 position);

	public static class Input
	{
		// Set by the host: the names of the keys held ("w", "a", ...) and the touches in this frame.
		public static HashSet<string> held = new HashSet<string> ();
		public static List<Touch> touches = new List<Touch> ();
		internal static HashSet<string> before = new HashSet<string> ();

		public static bool GetKey (KeyCode key) => held.Contains (key.ToString ().ToLower ());
		public static bool GetKeyDown (string name) => held.Contains (name) && !before.Contains (name);
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches[index];
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class GUI
	{
		// What OnGUI drew: a texture's name or a label's text, with the rotation then in force.
		public record Drawn (string what, Rect rect, Color color, float angle, Vector2 pivot);

		public static List<Drawn> drawn = new List<Drawn> ();
		public static Color color;
		public static GUISkin skin;
		internal static float angle;
		internal static Vector2 pivot;

		public static void DrawTexture (Rect position, Texture2D image) => drawn.Add (new Drawn (image?.name, position, color, angle, pivot));
		public static void Label (Rect position, string text) => drawn.Add (new Drawn (text, position, color, angle, pivot));
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint)
		{
			GUI.angle += angle;
			GUI.pivot = pivotPoint;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void Save () { }
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Application
	{
		// Set by the host for the level it builds.
		public static int loadedLevel;
		public static void LoadLevel (int index) => loadedLevel = index;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}
}
