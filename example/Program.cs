// The start: does the engine's part. It builds the three scenes from the scripts of src/, reads one
// command a line (tap X Y, touch X Y [X2 Y2], escape, wait N) and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Scenes go in build order, so LoadLevel by index reaches menu as 0, howtoplay as 1 and game as 2;
/// each delegate runs only when Application loads its scene, after the old scene's objects are
/// cleared.
/// </summary>
public static class Program {

	static Program () {
		Application.scenes.Add (("menu", Menu));
		Application.scenes.Add (("howtoplay", () => Road (true)));
		Application.scenes.Add (("game", () => Road (false)));
	}

	public static void Main () {
		// This only marks the menu as pending; it is built at the start of the first frame, so
		// nothing exists until the first command runs one.
		Application.LoadLevel ("menu");
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			Console.Write (Command (line));
		}
	}

	/// <summary>
	/// Runs the frames a command asks for and returns the screen of the last one.
	/// </summary>
	public static string Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Every word after the first is read as an invariant-culture number, so a word that is not
		// one makes float.Parse throw before any frame runs.
		float[] n = words.Skip (1).Select (w => float.Parse (w, CultureInfo.InvariantCulture)).ToArray ();
		int frames = 1;
		// An empty line gives null here and falls to the help text, which runs no frame.
		switch (words.FirstOrDefault ()) {
		case "tap":
			Input.fire1 = true;
			// Commands use a top-left origin, as GUI rectangles do, while mousePosition counts
			// from the bottom: tap 100 500 stores y 1420, and GUI.Button turns it back into 500.
			Input.mousePosition = new Vector3 (n[0], Screen.height - n[1], 0);
			break;
		case "touch":
			// Numbers are taken in pairs, one finger each; an odd last number is dropped by the
			// integer division.
			Input.touches = Enumerable.Range (0, n.Length / 2).Select (i => new Touch { phase = TouchPhase.Began, position = new Vector2 (n[2 * i], Screen.height - n[2 * i + 1]) }).ToArray ();
			// As on a device, the first finger also presses the mouse button where it lands.
			goto case "tap";
		case "escape":
			Input.escape = true;
			break;
		case "wait":
			// The count is truncated; wait 0 runs no frame and only prints the current screen.
			frames = (int)n[0];
			break;
		default:
			return "commands: tap X Y, touch X Y [X2 Y2], escape, wait N\n";
		}
		// Input set above lasts only the first frame, because Frame clears it; a frame that quits
		// ends the loop early.
		for (int i = 0; i < frames && !Application.quit; i++) {
			Application.Frame ();
		}
		return Print ();
	}

	static string Print () {
		StringBuilder text = new StringBuilder ($"== {Application.loadedLevelName}, frame {Time.frameCount}{(Application.quit ? ", quit" : "")}\n");
		foreach (var d in GUI.drawn.Where (d => d.kind != "Texture")) {
			text.Append ($"{d.kind} \"{d.text.Replace ('\n', ' ')}\" at {d.rect.x} {d.rect.y} {d.rect.width} {d.rect.height}\n");
		}
		foreach (var g in GUI.drawn.Where (d => d.kind == "Texture").GroupBy (d => d.text)) {
			text.Append ($"{g.Count ()} x {g.Key}\n");
		}
		// Only objects with a body or a collider, or made by Instantiate, are listed; the camera,
		// the Scripts object and the collider-less lane markers are left out.
		foreach (GameObject o in GameObject.scene.Where (o => o.GetComponent<Rigidbody> () != null || o.GetComponent<Collider> () != null || o.name.EndsWith ("(Clone)"))) {
			Vector3 p = o.transform.position;
			text.Append (FormattableString.Invariant ($"{o.name} [{o.tag}] x {p.x:0.00} y {p.y:0.00} rotation {Degrees (o.transform.rotation):0.0}\n"));
		}
		return text.ToString ();
	}

	/// <summary>
	/// The rotation about z, in degrees, of a rotation made about z alone.
	/// </summary>
	public static float Degrees (Quaternion q) {
		// For a turn of θ about z the quaternion holds z = sin(θ/2) and w = cos(θ/2), so Atan2
		// gives θ/2 in radians and times 360/π gives θ in degrees: Euler (0, 0, 90) has z = w ≈
		// 0.707, Atan2 π/4, result 90.
		return (float)(Math.Atan2 (q.z, q.w) * 360 / Math.PI);
	}

	static void Menu () {
		// The global:: prefix is needed because inside Program the bare name Main means the Main
		// method.
		global::Main main = new GameObject ("Main").AddComponent<global::Main> ();
		main.mainTexture = Texture ("mainTexture");
		main.myStyle = new GUIStyle ();
	}

	static void Road (bool tutorial) {
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		// The tile is a prefab kept out of the scene; the two clones at y 0 and 195 are the tiles
		// in play.
		GameObject tile = new GameObject ("road", true);
		tile.AddComponent<Rigidbody> ();
		// Instantiate copies components member by member, so each clone's Yol keeps pointing at
		// this prefab, not at itself.
		tile.AddComponent<Yol> ().yol = tile;
		Object.Instantiate (tile, new Vector3 (0, 0, 0), Quaternion.identity);
		Object.Instantiate (tile, new Vector3 (0, 195, 0), Quaternion.identity);
		GameObject particle = new GameObject ("CollisionParticle", true);
		// The player cars stand in the outer lanes at y -5 with solid 1.5 by 3 boxes and no body;
		// an overlap is reported only when one side has a body, which the falling objects supply.
		GameObject car1 = Box ("car1", -5.7f, "car", 3, false, false), car2 = Box ("car2", 6.2f, "car", 3, false, false);
		foreach (GameObject car in new[] { car1, car2 }) {
			PlayerCollision collision = car.AddComponent<PlayerCollision> ();
			collision.CollisionParticle = particle;
			collision.crash = new[] { new AudioClip { name = "crash1" }, new AudioClip { name = "crash2" } };
			collision.isHowToPlay = tutorial;
		}
		// Height 0 gives the markers no collider, so only their transforms matter, left half
		// first: -5.7, -2.0, 2.6, 6.2.
		Transform[] lanes = new[] { ("Car1Pos1", -5.7f), ("Car1Pos2", -2.0f), ("Car2Pos1", 2.6f), ("Car2Pos2", 6.2f) }.Select (l => Box (l.Item1, l.Item2, "Untagged", 0, false, false).transform).ToArray ();
		GameObject scripts = new GameObject ("Scripts") { tag = "Scripts" };
		scripts.AddComponent<mySettings> ();
		EnemyGenerator generator = scripts.AddComponent<EnemyGenerator> ();
		generator.cars = Enumerable.Range (1, 9).Select (i => Faller ("enemy" + i, "Untagged", 3, false)).ToArray ();
		generator.puanci = Faller ("puanci", "Untagged", 3, true);
		generator.puanci.AddComponent<Puan> ();
		generator.fuel = Faller ("fuel", "fuel", 1.5f, true);
		generator.positions = lanes;
		// Frame skips a disabled script, so in the tutorial the generator's Start and Update never
		// run, yet its prefabs stay reachable through GetComponent.
		generator.enabled = !tutorial;
		if (tutorial) {
			HowtoPlay howto = scripts.AddComponent<HowtoPlay> ();
			howto.blackTexture = Texture ("blackTexture");
			howto.tapTexture = Texture ("tapTexture");
			howto.myTextStyle = new GUIStyle ();
			howto.car1 = car1;
			howto.car2 = car2;
			howto.Car1Pos1 = lanes[0];
			howto.Car1Pos2 = lanes[1];
			howto.Car2Pos1 = lanes[2];
			howto.Car2Pos2 = lanes[3];
		} else {
			CarPlayer player = scripts.AddComponent<CarPlayer> ();
			player.myStyle = new GUIStyle ();
			player.myPuanStyle = new GUIStyle ();
			player.endTexture = Texture ("endTexture");
			player.whiteTexture = Texture ("whiteTexture");
			player.fuelTexture = Texture ("fuelTexture");
			player.replayTexture = Texture ("replayTexture");
			player.car1 = car1;
			player.car2 = car2;
			player.Car1Pos1 = lanes[0];
			player.Car1Pos2 = lanes[1];
			player.Car2Pos1 = lanes[2];
			player.Car2Pos2 = lanes[3];
			player.mAudio = scripts.AddComponent<AudioSource> ();
			player.mAudio.clip = new AudioClip { name = "brake" };
			scripts.AddComponent<AdMobScript> ();
		}
	}

	static Texture2D Texture (string name) {
		return new Texture2D { name = name };
	}

	// An object at lane x and y -5 (a prefab at the origin), with a box 1.5 wide when it has a height.
	static GameObject Box (string name, float x, string tag, float height, bool trigger, bool prefab) {
		GameObject o = new GameObject (name, prefab) { tag = tag };
		if (!prefab) {
			o.transform.position = new Vector3 (x, -5, 0);
		}
		if (height > 0) {
			Collider box = o.AddComponent<Collider> ();
			box.size = new Vector2 (1.5f, height);
			box.isTrigger = trigger;
		}
		return o;
	}

	static GameObject Faller (string name, string tag, float height, bool trigger) {
		GameObject o = Box (name, 0, tag, height, trigger, true);
		o.AddComponent<Rigidbody> ();
		o.AddComponent<DestroyMeAtPosition> ();
		return o;
	}
}
