// Does the Unity engine's part, and no more, for the scripts in src/: builds the two levels as their
// scenes would hold them, calls Awake, Start, Update and OnGUI as the engine does, and delivers the
// user's actions given on the command line, one a frame. It stands in for the engine; the tests load
// the scenes through it too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class engine {

	const BindingFlags click = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
	const BindingFlags script = click | BindingFlags.NonPublic;

	public static void Main(string[] args) {
		Begin();
		Show();
		foreach (string a in args) {
			List<AudioSource> sources = Scene<AudioSource>();
			Console.WriteLine("> " + a);
			if (!Act(a))
				Console.WriteLine("no script takes " + a);
			if (Application.quit) {
				Console.WriteLine("the program quits");
				return;
			}
			foreach (AudioSource s in sources) {
				foreach (AudioClip c in s.played)
					Console.WriteLine("sound: " + c.name);
				s.played.Clear();
			}
			Show();
		}
	}

	// Starts the program anew: an empty scene, then level 0.
	public static void Begin() {
		SceneManager.objects.Clear();
		PlayerPrefs.SetInt("ad", 0);
		Application.quit = false;
		Load(0);
	}

	public static List<T> Scene<T>() {
		return SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToList();
	}

	static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	static T Asset<T>(string name) where T : UnityEngine.Object, new() {
		return new T { name = name };
	}

	static void Call(MonoBehaviour m, string method) {
		m.GetType().GetMethod(method, script)?.Invoke(m, null);
	}

	public static void Load(int level) {
		List<GameObject> before = SceneManager.objects.ToList();
		if (level == 0) {
			setup s = Add<setup>("setup");
			s.gameObject.AddComponent<AudioSource>();
			s.navSound = Asset<AudioClip>("navSound");
			s.pstatus = new[] { "empty", "person", "computer" };
			s.psprites = s.pstatus.Select(Asset<Sprite>).ToArray();
			s.redtext = Add<Text>("redtext");
			s.yellowtext = Add<Text>("yellowtext");
			s.greentext = Add<Text>("greentext");
			s.bluetext = Add<Text>("bluetext");
			s.redimg = Add<Image>("redimg");
			s.yellowimg = Add<Image>("yellowimg");
			s.greenimg = Add<Image>("greenimg");
			s.blueimg = Add<Image>("blueimg");
		} else {
			game g = Add<game>("game");
			g.gameObject.AddComponent<AudioSource>();
			g.players = new int[5];
			g.p1base = Bases(1, 27, 27);
			g.p2base = Bases(2, 27, -27);
			g.p3base = Bases(3, -27, -27);
			g.p4base = Bases(4, -27, 27);
			g.p1o = Prefab(1);
			g.p2o = Prefab(2);
			g.p3o = Prefab(3);
			g.p4o = Prefab(4);
			g.pieceSound = Asset<AudioClip>("pieceSound");
			g.diceSound = Asset<AudioClip>("diceSound");
			g.winSound = Asset<AudioClip>("winSound");
			g.ludoSkin = Asset<GUISkin>("ludoSkin");
			g.BtnDialog = Add<Button>("BtnDialog");
			g.BtnDialog.gameObject.SetActive(false);
			Add<dice>("dice");
			Add<CPU>("CPU");
			Add<selection>("selection");
		}
		List<MonoBehaviour> fresh = Scene<MonoBehaviour>().Where(m => !before.Contains(m.gameObject)).ToList();
		fresh.ForEach(m => Call(m, "Awake"));
		fresh.ForEach(m => Call(m, "Start"));
	}

	// The four base fields of a seat, near its corner, named at indexes 1 to 4.
	static string[] Bases(int seat, float x, float z) {
		string[] names = new string[5];
		for (int i = 1; i <= 4; i++) {
			names[i] = "p" + seat + "base" + i;
			new GameObject(names[i]).transform.position = new Vector3(x * 0.7f + i, 0, z * 0.7f);
		}
		return names;
	}

	// A piece prefab: it carries piece1 and its seat's tag, and stands outside the scene.
	static GameObject Prefab(int seat) {
		GameObject p = new GameObject("p" + seat + "o") { tag = "P" + seat };
		p.AddComponent<piece1>();
		SceneManager.objects.Remove(p);
		return p;
	}

	public static void Frame() {
		foreach (MonoBehaviour m in Scene<MonoBehaviour>())
			Call(m, "Update");
		foreach (MonoBehaviour m in Scene<MonoBehaviour>())
			Call(m, "OnGUI");
		Input.key = null;
		if (SceneManager.pending is int level) {
			SceneManager.pending = null;
			Load(level);
			Frame();
		}
	}

	// One user action in a frame of its own: a key, a click on the on-screen "mainmenu" button, or a
	// click of the UI button that calls the script method of that name. False when no script takes it.
	public static bool Act(string action) {
		bool taken = true;
		if (action == "Escape")
			Input.key = KeyCode.Escape;
		else if (action == "mainmenu")
			GUI.click = action;
		else {
			MethodInfo handler = null;
			MonoBehaviour m = Scene<MonoBehaviour>().FirstOrDefault(b => (handler = b.GetType().GetMethod(action, click)) != null);
			handler?.Invoke(m, null);
			taken = handler != null;
		}
		Frame();
		taken &= GUI.click == null;
		GUI.click = null;
		return taken;
	}

	static void Show() {
		if (GameObject.Find("game") == null) {
			foreach (Text t in Scene<Text>())
				Console.WriteLine(t.name + ": " + t.text);
			return;
		}
		Console.WriteLine("turn " + game.turn + ", marker at " + Scene<selection>().First().transform.position + ", throws " + game.throwNo + ", winner " + game.winner);
		Console.WriteLine("dialog " + (Scene<Button>().Any() ? "shows" : "hidden"));
		for (int seat = 1; seat <= 4; seat++)
			Console.WriteLine("P" + seat + ": " + string.Join(" ", GameObject.FindGameObjectsWithTag("P" + seat).Select(p => p.transform.position)));
	}
}
