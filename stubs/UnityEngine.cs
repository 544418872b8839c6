// stand-in for the Unity engine: only what the game's scripts and the example call
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		//the objects of the loaded scene
		public static List<GameObject> all = new ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Only sets the flag; unlike Unity, no OnEnable or OnDisable is sent.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.Find (c => c is T) as T;
		}

		public static GameObject Find (string name)
		{
			return all.Find (o => o.name == name && o.activeSelf);
		}

		public void SendMessage (string method)
		{
			foreach (Component c in components)
				Call (c, method);
		}

		internal static void Call (Component c, string method)
		{
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null)
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		//pending Invokes: when, on what, which method
		internal static List<(float, MonoBehaviour, string)> invokes = new ();

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void Invoke (string method, float time)
		{
			invokes.Add ((Time.time + time, this, method));
		}
	}

	public static class Engine
	{
		//the engine's side of one frame
		public static void Frame (float step)
		{
			Time.time += step * Time.timeScale;
			Send ("Update");
			foreach (var i in MonoBehaviour.invokes.FindAll (i => i.Item1 <= Time.time)) {
				MonoBehaviour.invokes.Remove (i);
				GameObject.Call (i.Item2, i.Item3);
			}
		}

		//a message to every active object, as the engine sends Awake, Start and Update
		public static void Send (string method)
		{
			foreach (GameObject o in GameObject.all.ToArray ())
				if (o.activeSelf)
					o.SendMessage (method);
		}
	}

	public class Transform : Component
	{
		List<Transform> children = new ();

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Always (0, 0, 1) here, whatever the rotation; Unity's follows the object's rotation.
		/// </summary>
		public Vector3 forward { get { return new Vector3 { z = 1 }; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Only adds to the new parent's list, never removing the child from an old parent, unlike
		/// Unity, which moves it.
		/// </summary>
		public void SetParent (Transform parent)
		{
			parent.children.Add (this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static Vector3 operator * (Vector3 v, float f)
		{
			return new Vector3 { x = v.x * f, y = v.y * f, z = v.z * f };
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 force;

		/// <summary>
		/// Forces only add up in force and nothing moves, unlike Unity's physics.
		/// </summary>
		public void AddForce (Vector3 f)
		{
			force.x += f.x;
			force.y += f.y;
			force.z += f.z;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Rigidbody rigidbody;
	}

	public class Collider : Component
	{
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public static class Resources
	{
		//the placeholder art beside the build output
		public static Object Load (string path, Type type)
		{
			bool found = File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"));
			return found ? new Texture { name = Path.GetFileName (path) } : null;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new ();

		public static int GetInt (string key)
		{
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1, time;
	}

	public static class Application
	{
		//the build settings: the scenes in build order
		public static string[] levels = { "MainMenuScenee 1", "gameplay" };
		public static int loadedLevel;
		public static bool isLoadingLevel;

		public static void LoadLevel (string name)
		{
			LoadLevel (Array.IndexOf (levels, name));
		}

		public static void LoadLevel (int index)
		{
			loadedLevel = index;
			isLoadingLevel = true;
			GameObject.all.Clear ();
			MonoBehaviour.invokes.Clear ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		float fill = 1;

		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0, 1); } }
	}

	public class Text : Component
	{
		public string text;
	}
}
