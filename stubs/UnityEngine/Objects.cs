// Stand-in for the Unity engine's objects and components: only the members that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the GameObject and its components, live in the scene at that position; the
		// rotation is not kept, as nothing here draws or turns by it.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject) original, copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.components.Clear ();
			foreach (Component c in from.components) {
				Component k = (Component) c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			copy.transform.position = position;
			copy.SetActive (from.activeSelf);
			return copy;
		}

		// The object leaves the scene at the end of the first frame that is seconds later.
		public static void Destroy (Object obj, float seconds = 0)
		{
			if (obj != null)
				Engine.timers.Add ((obj, Time.time + seconds));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public Transform transform => GetComponent<Transform> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				Engine.Call (c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D> ();
	}

	public class MonoBehaviour : Component
	{
		// Runs to the first yield at once; the engine steps it once a frame after Update.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.routines.Add (routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localEulerAngles;
		public Transform parent;

		public void Rotate (Vector3 eulers) => localEulerAngles += eulers;
		public Transform FindChild (string name) => Engine.scene.Find (g => g.transform.parent == this && g.name == name)?.transform;

		// Vector3.up turned about z, then x, then y, as Unity applies euler angles.
		public Vector3 up {
			get {
				Vector3 r = localEulerAngles * (MathF.PI / 180);
				Vector3 v = new Vector3 (-MathF.Sin (r.z), MathF.Cos (r.z), 0);
				v = new Vector3 (v.x, v.y * MathF.Cos (r.x), v.y * MathF.Sin (r.x));
				return new Vector3 (v.x * MathF.Cos (r.y) + v.z * MathF.Sin (r.y), v.y, v.z * MathF.Cos (r.y) - v.x * MathF.Sin (r.y));
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// Unit mass and no other physics: a force only changes the velocity.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public void AddForce (Vector2 force) => velocity += force * Time.deltaTime;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.scene.Find (g => g.activeSelf && g.tag == "MainCamera")?.GetComponent<Camera> ();

		// A plain projection: the camera's position is the screen's centre, one pixel a unit.
		public Vector3 WorldToScreenPoint (Vector3 point) => point - transform.position + new Vector3 (Screen.width / 2, Screen.height / 2, 0);
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public bool HitTest (Vector2 p) => p.x >= pixelInset.x && p.x < pixelInset.x + pixelInset.width && p.y >= pixelInset.y && p.y < pixelInset.y + pixelInset.height;
	}

	public class Texture2D : Object
	{
	}

	public class GUISkin : Object
	{
	}
}

namespace UnityEngine.UI
{
	// Kept between 0 and 1, as a default slider is.
	public class Slider : Component
	{
		float current;
		public float value { get => current; set => current = Math.Clamp (value, 0f, 1f); }
	}
}
