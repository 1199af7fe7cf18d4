/*
 * Drives the three scenes through Program.Command, the same text commands the console reads, and
 * checks script fields, what GUI drew and where objects stand. Engine state carries over from the
 * test before, so each test loads its scene before its commands. Helpers find objects by name
 * prefix, drop prefab copies at chosen spots and pair oncoming cars with their triggers. Frame
 * counts rest on the stub's fixed step, so 60 frames make one second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps its state in statics, so every test stays in this one class, run in turn.
public class GameTests {
	/// <summary>
	/// Maps each lane x an oncoming car can take to the x its trigger must have, in the other lane
	/// of the same half; keys must match exactly, so TakeTraffic rounds the car's x to one decimal
	/// first.
	/// </summary>
	static readonly Dictionary<float, float> otherLane = new Dictionary<float, float> { { -5.7f, -2.8f }, { -2.0f, -5f }, { 2.6f, 5.5f }, { 6.2f, 3.3f } };

	static GameTests () {
		// Wait 0 runs no frame, but calling Program runs its static constructor, which registers
		// the scenes that LoadLevel looks up by name.
		Program.Command ("wait 0");
	}

	static void Load (string scene) {
		// LoadLevel only marks the scene; the next frame builds it at its start and gives its
		// scripts Start, Update and OnGUI once.
		Application.LoadLevel (scene);
		Program.Command ("wait 1");
	}

	static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Command (command);
		}
	}

	static T Scripts<T> () where T : Component {
		return GameObject.FindGameObjectWithTag ("Scripts").GetComponent<T> ();
	}

	static GameObject[] Named (string prefix) {
		// A prefix match: enemy finds every enemy clone and road only the two tiles, since prefabs
		// stay out of the scene; objects destroyed but not yet removed are included.
		return GameObject.scene.Where (o => o.name.StartsWith (prefix)).ToArray ();
	}

	static float X (GameObject o) {
		return o.transform.position.x;
	}

	static GameObject Drop (GameObject prefab, float x, float y) {
		return (GameObject)Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);
	}

	// Each oncoming car's x with the x of the trigger at its height, left to right; both are removed.
	static (float car, float trigger)[] TakeTraffic () {
		GameObject[] triggers = Named ("puanci");
		// Single throws unless exactly one trigger sits at the car's very height, so a car with no
		// trigger, or two, fails here.
		var pairs = Named ("enemy").Select (e => (MathF.Round (X (e), 1), X (triggers.Single (t => t.transform.position.y == e.transform.position.y)))).OrderBy (p => p.Item1).ToArray ();
		foreach (GameObject o in Named ("enemy").Concat (triggers)) {
			// They leave the scene at the end of the next frame, so a later call after a wait does
			// not count them again.
			Object.Destroy (o);
		}
		return pairs;
	}

	[Fact]
	public void TitleButtonSlidesAwayThenLoadsTutorialOnFirstRunElseGameAndEscapeQuits () {
		foreach ((int seen, string next) in new[] { (0, "howtoplay"), (1, "game") }) {
			PlayerPrefs.SetInt ("isTheFists", seen);
			Load ("menu");
			Run ("tap 540 960", "wait 1");
			Assert.Equal (640 + 192, GUI.drawn.Single (d => d.kind == "Button").rect.y);
			Run ("wait 9");
			Assert.Equal ("menu", Application.loadedLevelName);
			// The new level shows only after the twelfth frame counting the tap's own, as
			// LoadLevel takes effect at a frame's end.
			Run ("wait 1");
			Assert.Equal (next, Application.loadedLevelName);
		}
		Load ("menu");
		Run ("escape");
		Assert.True (Application.quit);
		// Quit is static and stops Command from running frames, so it is cleared for later tests.
		Application.quit = false;
	}

	[Fact]
	public void TutorialAdvancesOnTapsDodgesAndFuelReloadsOnACrashThenStartsTheGame () {
		PlayerPrefs.SetInt ("isTheFists", 0);
		Load ("howtoplay");
		HowtoPlay tutorial = Scripts<HowtoPlay> ();
		// Taps at x 100 fall in the left half and at x 900 in the right.
		Run ("tap 100 500", "tap 100 500", "tap 100 500");
		Assert.Equal (3, tutorial.missionCounter);
		Run ("tap 900 500", "tap 900 500");
		Assert.Equal (5, tutorial.missionCounter);
		Run ("wait 181");
		Assert.Equal (-2f, X (Named ("enemy").Single ()), 3);
		Run ("tap 100 500", "wait 450");
		Assert.Equal (6, tutorial.missionCounter);
		Drop (tutorial.GetComponent<EnemyGenerator> ().fuel, -5.7f, -5);
		Run ("wait 1");
		Assert.Equal (7, tutorial.missionCounter);
		Drop (tutorial.GetComponent<EnemyGenerator> ().cars[0], -5.7f, -5);
		// After 115 frames the tutorial is still the same object; within ten more the crash has
		// reloaded the scene with a new HowtoPlay at 0.
		Run ("wait 115");
		Assert.Same (tutorial, Scripts<HowtoPlay> ());
		Run ("wait 10");
		Assert.Equal (0, Scripts<HowtoPlay> ().missionCounter);
		Scripts<HowtoPlay> ().missionCounter = 11;
		// From step 11 the game scene is expected between 236 and 245 frames later, with the
		// first-run flag set.
		Run ("wait 235");
		Assert.Equal ("howtoplay", Application.loadedLevelName);
		Run ("wait 10");
		Assert.Equal ("game", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("isTheFists"));
	}

	[Fact]
	public void TutorialCountsTapsInOrderAndPutsEachTriggerInTheOtherLane () {
		Load ("howtoplay");
		HowtoPlay tutorial = Scripts<HowtoPlay> ();
		Run ("touch 100 500");
		Assert.Equal (1, tutorial.missionCounter);
		// The right tap at step 1 is ignored and only two of the four left taps count, so the
		// counter stops at 3.
		Run ("tap 900 500", "tap 100 500", "tap 100 500", "tap 100 500", "tap 100 500");
		Assert.Equal (3, tutorial.missionCounter);
		tutorial.missionCounter = 5;
		foreach (string tap in new[] { "tap 100 500", "tap 900 500" }) {
			for (int i = 0; i < 2; i++) {
				// 185 frames bring one car with its trigger; after the left pair the test jumps to
				// step 7 for the right taps.
				Run ("wait 185");
				(float car, float trigger) = TakeTraffic ().Single ();
				Assert.Equal (otherLane[car], trigger);
				Run (tap);
			}
			tutorial.missionCounter = 7;
		}
	}

	[Fact]
	public void TapsAndTouchesMoveEachHalfsCarToItsOtherLaneTiltedUntilItArrives () {
		Load ("game");
		GameObject car1 = Named ("car1")[0], car2 = Named ("car2")[0];
		Run ("tap 100 500", "wait 4");
		// Four frames after a left tap car1 is expected between lanes, tilted clockwise; 60 frames
		// later it is level at -2.0.
		Assert.InRange (X (car1), -5f, -3f);
		Assert.InRange (Program.Degrees (car1.transform.rotation), -40f, -20f);
		Run ("wait 60");
		Assert.Equal (-2f, X (car1), 2);
		Assert.Equal (0f, Program.Degrees (car1.transform.rotation), 1);
		Run ("tap 900 500", "wait 60");
		Assert.Equal (2.6f, X (car2), 2);
		Run ("touch 100 500", "wait 60");
		Assert.Equal (-5.7f, X (car1), 2);
		Run ("touch 100 500 900 500", "wait 60");
		Assert.Equal (-5.7f, X (car1), 2);
		Assert.Equal (6.2f, X (car2), 2);
	}

	[Fact]
	public void TrafficComesDownInEachHalfBesideItsTriggerWithFuelOnAlternateSides () {
		Load ("game");
		// Load's frame plus 595 show no traffic; eight frames later the first wave is there.
		Run ("wait 595");
		Assert.Empty (Named ("enemy"));
		Run ("wait 8");
		for (int side = 1; side >= 0; side--) {
			(float car, float trigger)[] pairs = TakeTraffic ();
			Assert.Contains (pairs[0].car, new[] { -5.7f, -2.0f });
			Assert.Contains (pairs[1].car, new[] { 2.6f, 6.2f });
			Assert.All (pairs, p => Assert.Equal (otherLane[p.car], p.trigger));
			GameObject fuel = Named ("fuel").Single ();
			// Fuel is expected beside the right half's car in the first wave and the left half's
			// in the next.
			Assert.Equal (pairs[side].car, X (fuel));
			Object.Destroy (fuel);
			Run ("wait 600");
		}
	}

	[Fact]
	public void EveryLaneOfTrafficGetsItsTriggerInTheOtherLaneOfItsHalf () {
		Load ("game");
		Scripts<mySettings> ().enemyGenerateSpeed = 0.05f;
		Run ("wait 602");
		List<(float car, float trigger)> pairs = new List<(float car, float trigger)> ();
		for (int i = 0; i < 40; i++) {
			pairs.AddRange (TakeTraffic ());
			Run ("wait 4");
		}
		Assert.Equal (4, pairs.Select (p => p.car).Distinct ().Count ());
		Assert.All (pairs, p => Assert.Equal (otherLane[p.car], p.trigger));
	}

	[Fact]
	public void PassingATriggerScoresTenOnceAndTheLabelCountsUpToIt () {
		Load ("game");
		Run ("wait 602");
		GameObject[] enemies = Named ("enemy").OrderBy (X).ToArray ();
		// If an oncoming car shares a player car's start lane, a tap in that half moves the player
		// out of its way.
		Run (X (enemies[0]) == -5.7f ? "tap 100 500" : "wait 0", X (enemies[1]) == 6.2f ? "tap 900 500" : "wait 0");
		mySettings settings = Scripts<mySettings> ();
		for (int i = 0; i < 500 && settings.puan == 0; i++) {
			Run ("wait 1");
		}
		Assert.Equal (10, settings.puan);
		Assert.Contains (GUI.drawn, d => d.kind == "Label" && d.text == "1");
		Run ("wait 110");
		Assert.Equal (20, settings.puan);
		Assert.Contains (GUI.drawn, d => d.kind == "Label" && d.text == "20");
		Assert.Empty (Named ("puanci"));
	}

	[Fact]
	public void FuelDrainsAPickupAddsFifteenTheBarShowsStartedUnitsAndBelowZeroEndsTheGame () {
		Load ("game");
		mySettings settings = Scripts<mySettings> ();
		Run ("wait 59");
		// Load's frame and 59 more make one second, draining 1.6; the 38.4 left draws 39 white
		// pieces, one per started unit.
		Assert.Equal (40 - 1.6f, settings.curentHP, 3);
		Assert.Equal (39, GUI.drawn.Count (d => d.text == "whiteTexture"));
		Drop (Scripts<EnemyGenerator> ().fuel, -5.7f, -5);
		Run ("wait 1");
		Assert.Equal (40 - 1.6f * 61 / 60 + 15, settings.curentHP, 3);
		Assert.Empty (Named ("fuel"));
		settings.curentHP = 0;
		// At exactly 0 one more frame runs without the end; gameOver is expected only after the
		// second.
		Run ("wait 1");
		Assert.False (settings.gameOver);
		Run ("wait 1");
		Assert.True (settings.gameOver);
	}

	[Fact]
	public void HittingACarEndsTheGameWithOneParticleNoNewTrafficAndTheRoadStops () {
		Load ("game");
		GameObject[] cars = Scripts<EnemyGenerator> ().cars;
		Drop (cars[0], -5.7f, -5);
		Run ("wait 1");
		Assert.True (Scripts<mySettings> ().gameOver);
		Drop (cars[1], 6.2f, -5);
		Run ("wait 700");
		Assert.Single (Named ("CollisionParticle"));
		// After 700 frames, past the first wave, only the two dropped cars may be there.
		Assert.Equal (2, Named ("enemy").Length);
		GameObject tile = Named ("road")[0];
		float y = tile.transform.position.y;
		Run ("wait 60");
		Assert.InRange (tile.transform.position.y - y, 0f, 0.1f);
	}

	[Fact]
	public void AfterTheEndNothingScoresRefuelsOrSteers () {
		Load ("game");
		EnemyGenerator generator = Scripts<EnemyGenerator> ();
		mySettings settings = Scripts<mySettings> ();
		Drop (generator.cars[0], -5.7f, -5);
		Run ("wait 1");
		float fuel = settings.curentHP;
		Drop (generator.puanci, 6.2f, -5);
		Drop (generator.fuel, -5.7f, -5);
		Run ("tap 100 500", "wait 30");
		Assert.Equal (0, settings.puan);
		Assert.Equal (fuel, settings.curentHP);
		Assert.Equal (-5.7f, X (Named ("car1")[0]));
	}

	[Fact]
	public void GameOverShowsTheScoreAgainstTheHighScoreThenReplayOrEscapeToTheTitle () {
		PlayerPrefs.SetInt ("Player Score", 0);
		Load ("game");
		List<string> boxes = new List<string> ();
		foreach (int score in new[] { 30, 20 }) {
			Scripts<mySettings> ().puan = score;
			Drop (Scripts<EnemyGenerator> ().cars[0], -5.7f, -5);
			Run ("wait 115");
			// The result boxes appear 116 to 125 frames after the crash, the Re-Play button later;
			// tapping 540 1000 replays.
			Assert.DoesNotContain (GUI.drawn, d => d.kind == "Box");
			Run ("wait 10");
			boxes.AddRange (GUI.drawn.Where (d => d.kind == "Box").Select (d => d.text));
			Assert.DoesNotContain (GUI.drawn, d => d.kind == "Button");
			Run ("wait 120");
			Assert.Contains (GUI.drawn, d => d.text == "Re-Play");
			Run ("tap 540 1000");
		}
		Assert.Equal (30, PlayerPrefs.GetInt ("Player Score"));
		Assert.Equal (new[] { "New High Score :30", "Your Score :20", "High Score :30" }, boxes);
		Assert.Equal ("game", Application.loadedLevelName);
		Run ("escape");
		Assert.Equal ("menu", Application.loadedLevelName);
	}

	[Fact]
	public void AGameEndingAboveHundredShowsOneInterstitialWhenReplayAppears () {
		StringWriter errors = new StringWriter ();
		TextWriter standardError = Console.Error;
		// The ad stub writes to standard error when shown, so the writer is captured and restored
		// even if an assert fails.
		Console.SetError (errors);
		try {
			foreach (int score in new[] { 100, 110 }) {
				Load ("game");
				Scripts<mySettings> ().puan = score;
				Drop (Scripts<EnemyGenerator> ().cars[0], -5.7f, -5);
				Run ("wait 235");
				Assert.Equal (score > 100, Scripts<AdMobScript> ().interstitial.IsLoaded ());
				Assert.DoesNotContain ("shown", errors.ToString ());
				Run ("wait 60");
			}
		} finally {
			Console.SetError (standardError);
		}
		// Only a score above 100 loads an ad, and exactly one Show is expected across both games.
		Assert.Single (Regex.Matches (errors.ToString (), "Interstitial .* shown"));
	}

	[Fact]
	public void ARoadTileAtTheBottomIsReplacedAtTheTopAndFallingObjectsGoBelowMinusTen () {
		Load ("game");
		GameObject tile = Named ("road")[0];
		tile.transform.position = new Vector3 (0, -194.9f, 0);
		Run ("wait 1");
		Assert.DoesNotContain (tile, GameObject.scene);
		Assert.Equal (2, Named ("road").Length);
		Assert.Contains (Named ("road"), o => o.transform.position.y == 195);
		GameObject faller = Drop (Scripts<EnemyGenerator> ().cars[0], 0, -9);
		// At -6 a frame moves it 0.1: after 5 frames it is at -9.5 and kept, after 15 at -10.5 and
		// removed.
		faller.GetComponent<Rigidbody> ().velocity = new Vector3 (0, -6, 0);
		Run ("wait 5");
		Assert.Contains (faller, GameObject.scene);
		Run ("wait 10");
		Assert.DoesNotContain (faller, GameObject.scene);
	}

	[Fact]
	public void CarMovementPlaysEachHalfsTurnAnimationInTurn () {
		Load ("menu");
		CarMovement movement = new GameObject ("movement").AddComponent<CarMovement> ();
		movement.car1 = new GameObject ("car1");
		movement.car2 = new GameObject ("car2");
		// Both fields point at the movement's own transform at the origin.
		movement.Car1Pos1 = movement.Car2Pos2 = movement.transform;
		Animator animator1 = movement.car1.AddComponent<Animator> (), animator2 = movement.car2.AddComponent<Animator> ();
		List<string> played = new List<string> ();
		foreach (string tap in new[] { "tap 100 100", "tap 100 100", "tap 900 100", "tap 900 100", "touch 100 100" }) {
			Run (tap);
			played.Add (animator1.state + "/" + animator2.state);
		}
		// Each entry is car1's state, a slash, then car2's after one tap; an empty side means that
		// animator has not played.
		Assert.Equal (new[] { "carRight/", "carLeft/", "carLeft/carLeft", "carLeft/carRight", "carRight/carRight" }, played);
	}
}
