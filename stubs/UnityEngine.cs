// A plain stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/
// call, each doing enough of its work for the scripts to run. The host (example/) builds the scenes,
// runs their frames and delivers clicks and keys through the few fields marked "set by the host".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(Object o) {
			SceneManagement.SceneManager.objects.Remove(o as GameObject);
		}

		public static void DontDestroyOnLoad(Object o) {
			((GameObject)o).kept = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject o = (GameObject)(Object)original;
			GameObject c = new GameObject(o.name + "(Clone)") { tag = o.tag };
			foreach (Component k in o.components) {
				Component n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				c.components.Add(n);
			}
			c.transform.position = position;
			return (T)(Object)c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		public static void print(object message) { Console.WriteLine(message); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			SceneManagement.SceneManager.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name) {
			return SceneManagement.SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return SceneManagement.SceneManager.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}
	}

	public class Transform {
		public Vector3 position;
	}

	public record struct Vector3(float x, float y, float z) {
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Holds the scale only, the one matrix the scripts make.
	public record struct Matrix4x4(Vector3 scale) {
		public static Matrix4x4 Scale(Vector3 v) { return new Matrix4x4(v); }
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Screen {
		public static int width = 800, height = 550; // set by the host
	}

	public class GUISkin : Object { }

	public static class GUI {
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static string click; // set by the host: the style of the button clicked in this frame

		public static bool Button(Rect position, string text, string style) {
			if (style != click)
				return false;
			click = null;
			return true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static KeyCode? key; // set by the host: the key pressed in this frame
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Application {
		public static bool quit; // read by the host
		public static void Quit() { quit = true; }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
	}

	public static class Resources {
		public static void UnloadUnusedAssets() { }
	}

	public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static List<GameObject> objects = new List<GameObject>(); // the loaded scene
		public static int? pending; // read by the host: the level to build next

		public static void LoadScene(int index) {
			objects.RemoveAll(o => !o.kept);
			pending = index;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour { }
}

namespace UnityScript.Lang {
	public class Array { }
}
