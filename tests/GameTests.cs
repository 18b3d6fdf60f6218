using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jumper;
using TouchScript.Gestures.Simple;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	StringWriter screen = new StringWriter ();

	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Console.SetOut (screen);
	}

	int Lines (string text) => screen.ToString ().Split ('\n').Count (line => line.Contains (text));
	static GameObject Find (string name) => Program.Find (name);
	static ZombieController Zombie => Find ("Zombie").GetComponent<ZombieController> ();
	static List<GameObject> Track () => Frame.Objects.Where (o => o.activeSelf && o.name.StartsWith ("Part") && o.name.EndsWith ("(Clone)")).OrderByDescending (o => o.transform.position.y).ToList ();

	static void Play (int mode) {
		Program.Game (mode);
		Frame.Run ();
	}

	// The pelvis falls just past one more part a frame.
	static void Pass (int from, int to, Action<int> each = null) {
		for (int passed = from; passed <= to; passed++) {
			Find ("Pelvis").transform.position = new Vector3 (0, -5.8f * (passed + 1) - 0.1f, 0);
			Frame.Run ();
			each?.Invoke (passed);
		}
	}

	[Fact]
	public void Mode2ButtonIsLockedUntilMode2IsSaved () {
		Program.Menu ();
		Button button = Find ("Mode2Button").GetComponent<Button> ();
		Assert.False (button.interactable);
		Assert.Equal (Color.white, button.colors.normalColor);
		PlayerPrefs.SetInt ("isMode2", 1);
		Program.Menu ();
		Assert.True (Find ("Mode2Button").GetComponent<Button> ().interactable);
	}

	[Fact]
	public void ModeLabelShowsTheSavedModeElseNormal () {
		Program.Menu ();
		Assert.Equal ("Mode: Normal", Find ("ModeLabel").GetComponent<Text> ().text);
		PlayerPrefs.SetString ("Mode", "Mode: Hard");
		Program.Menu ();
		Assert.Equal ("Mode: Hard", Find ("ModeLabel").GetComponent<Text> ().text);
	}

	[Theory]
	[InlineData (29, 0, false)]
	[InlineData (30, 0, true)]
	[InlineData (0, 1, true)]
	public void RateButtonIsShownFrom30PointsOrOnceRated (int highScore, int isRated, bool shown) {
		PlayerPrefs.SetInt ("HighScore", highScore);
		PlayerPrefs.SetInt ("isRated", isRated);
		Program.Menu ();
		Assert.Equal (shown, Find ("RateButton").activeSelf);
	}

	[Fact]
	public void RatingShowsThePanelSavesAndOpensTheStorePage () {
		Program.Menu ();
		Find ("RateMe").GetComponent<RateMe> ().RateMeA ();
		Assert.True (Find ("RatePanel").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("isRated", 0));
		Assert.Equal (1, Lines ("Application opens https://play.google.com/store/apps/details?id="));
	}

	[Fact]
	public void MainThemePlaysOnceOneSecondIn () {
		Program.Menu ();
		Frame.Run (48);
		Assert.Equal (0, Lines ("MainTheme"));
		Frame.Run (100);
		Assert.Equal (1, Lines ("AudioSource plays MainTheme at volume 3"));
	}

	[Fact]
	public void TestSceneStacksTheTwoParts () {
		Program.Test ();
		Frame.Run ();
		Assert.Equal (new Vector3 (0, 5.799999f, 0), Find ("PartB(Clone)").transform.position - Find ("PartA(Clone)").transform.position);
	}

	[Fact]
	public void DraggingRagdollsTheZombieAndPullsUntilHalfASecond () {
		Play (1);
		GameObject pelvis = Find ("Pelvis");
		PanGesture finger = pelvis.GetComponent<PanGesture> ();
		finger.Press (pelvis.transform.position);
		Assert.All (Find ("Zombie").transform.GetComponentsInChildren<Rigidbody> (), part => Assert.False (part.isKinematic));
		Rigidbody body = pelvis.GetComponent<Rigidbody> ();
		finger.Move (pelvis.transform.position + new Vector3 (100, 0, 0));
		Assert.Equal (6, body.velocity.x, 3);
		for (int frame = 0; frame < 40; frame++) {
			Frame.Run ();
			finger.Move (pelvis.transform.position + new Vector3 (100, 0, 0));
		}
		Assert.InRange (body.velocity.x, 6 * 25, 6 * 26);
	}

	[Fact]
	public void Mode1TrackRecyclesItsPooledPartsAndUnlocksMode2AtPart70 () {
		Time.timeScale = 0.5f;
		Play (1);
		Assert.Equal (1, Time.timeScale);
		List<GameObject> track = Track ();
		Assert.Equal (30, track.Count);
		Assert.All (track.Select ((part, index) => part.transform.position.y + 5.8f * index), offset => Assert.Equal (0, offset, 3));
		Assert.All (track.Take (5), part => Assert.Equal ("Part0(Clone)", part.name));
		Pass (1, 69);
		Assert.Equal (0, PlayerPrefs.GetInt ("isMode2", 0));
		Pass (70, 70);
		Assert.Equal (1, PlayerPrefs.GetInt ("isMode2", 0));
		track = Track ();
		Assert.Equal (30, track.Count);
		Assert.Equal (-5.8f * 99, track.Last ().transform.position.y, 3);
		// Without the pool each of the 100 spawns makes a part; with it, at most as many as ever stood at once.
		Assert.InRange (Frame.Objects.Count (o => o.name.EndsWith ("(Clone)")), 30, 80);
	}

	[Fact]
	public void Mode2TrackHardensPushesHarderAndReportsEachAchievementOnce () {
		Play (2);
		Rigidbody head = Find ("Head").GetComponent<Rigidbody> ();
		head.isKinematic = false;
		float[] push = new float[212];
		Pass (1, 211, passed => {
			head.velocity = Vector3.zero;
			Frame.Run ();
			push[passed] = -head.velocity.y / 0.02f - 9.81f;
		});
		Assert.Equal (new[] { 1, 1, 2, 2, 3, 3, 4 }, new[] { 1, 30, 31, 90, 91, 210, 211 }.Select (passed => (int) Math.Round (push[passed])));
		Assert.All (Track ().Skip (1), part => Assert.StartsWith ("Part1", part.name));
		Play (2);
		Pass (1, 151);
		Assert.Equal (1, Lines ("Social reports " + GPGSIDs.achievement_100_meters_dash + " at 100"));
		Assert.Equal (1, Lines ("Social reports ACHIEVEMENT_ID_150_METERS at 100"));
		Assert.Equal (2, Lines ("Social shows the achievements UI"));
	}

	[Fact]
	public void HardHitBloodiesHurtsVibratesAndDrawsTheBloodyMess () {
		PlayerPrefs.SetInt ("VibrationOn", 1);
		Play (1);
		UnityEngine.Random.InitState (8); // the drip number drawn is 14
		Program.Hit ("Head", "StartSpawn", new Vector3 (8, 0, 0), new Vector3 (1, 0, 0));
		Assert.All (Find ("Zombie").transform.GetComponentsInChildren<SkinnedMeshRenderer> (), body => Assert.Equal (Zombie.bloodyZombieTexture, body.material.GetTexture ("_MainTex")));
		Assert.Equal (new[] { 95f, 95f }, new[] { Zombie.health, Zombie.healthbar.value });
		Assert.Equal (1, Lines ("AudioSource plays Hit"));
		Assert.Equal (1, Lines ("Handheld vibrates"));
		GameObject splatter = Find ("BloodSplatter(Clone)");
		Assert.Equal (0.4f, splatter.transform.position.x, 3);
		List<GameObject> drips = Frame.Objects.Where (o => o.name == "Drip(Clone)").ToList ();
		Assert.NotEmpty (drips);
		Assert.All (drips, drip => Assert.Contains (Physics.surfaces, wall => Math.Abs (Vector3.Dot (drip.transform.position - wall.point, wall.normal) - 0.1f) < 1e-3));
		Assert.Equal (1, Lines ("Social reports " + GPGSIDs.achievement_bloody_mess + " at 100"));
		Assert.Equal (1, Lines ("Social shows the achievements UI"));
		foreach (string part in new[] { "Head", "Pelvis" }) {
			UnityEngine.Random.InitState (8);
			Program.Hit (part, "StartSpawn", new Vector3 (8, 0, 0), new Vector3 (1, 0, 0));
		}
		Assert.Equal (1, Lines ("Social shows the achievements UI"));
		Frame.Run (101);
		Assert.False (splatter.activeSelf);
	}

	[Fact]
	public void NoBloodyMessWithoutA14OrOnceSavedAndSoftHitsAreIgnored () {
		Play (1);
		UnityEngine.Random.InitState (1); // the drip number drawn is 8
		Program.Hit ("Head", "StartSpawn", new Vector3 (8, 0, 0), new Vector3 (1, 0, 0));
		PlayerPrefs.SetInt ("isBloodyMessAch", 1);
		Play (1);
		UnityEngine.Random.InitState (8);
		Program.Hit ("Head", "StartSpawn", new Vector3 (8, 0, 0), new Vector3 (1, 0, 0));
		Program.Hit ("Head", "Pelvis", new Vector3 (8, 0, 0), new Vector3 (1, 0, 0));
		Program.Hit ("Head", "StartSpawn", new Vector3 (3.5f, 0, 0), new Vector3 (1, 0, 0));
		Program.Hit ("Head", "StartSpawn", new Vector3 (8, 0, 0), new Vector3 (0.6f, 0.8f, 0));
		Assert.Equal (95, Zombie.health);
		Assert.Equal (2, Lines ("AudioSource plays Hit"));
		Assert.Equal (0, Lines ("Social reports") + Lines ("Handheld vibrates"));
	}

	[Fact]
	public void LosingTheHeadKillsAndReportsWatchYourHeadOnceOtherPartsCost9 () {
		Play (1);
		Find ("Zombie").SetActive (false);
		Assert.Equal (new[] { 100f, 100f }, new[] { Zombie.health, Zombie.healthbar.value });
		Assert.Equal (0, Lines ("Social reports") + Lines ("AudioSource plays BoneBrake"));
		Play (1);
		Find ("Pelvis").SetActive (false);
		Assert.Equal (new[] { 91f, 91f, 91f }, new[] { Zombie.health, Zombie.maxHealth, Zombie.healthbar.value });
		Find ("Head").SetActive (false);
		Assert.Equal (new[] { 0f, 91f, 0f }, new[] { Zombie.health, Zombie.maxHealth, Zombie.healthbar.value });
		Assert.True (Zombie.showWatchHead);
		Assert.Equal (2, Lines ("AudioSource plays BoneBrake"));
		Assert.Equal (1, Lines ("Social reports " + GPGSIDs.achievement_watch_your_head + " at 100"));
		Assert.Equal (1, Lines ("Social shows the achievements UI"));
		Play (1);
		Find ("Head").SetActive (false);
		Assert.False (Zombie.showWatchHead);
		Assert.Equal (1, Lines ("Social reports"));
	}

	[Fact]
	public void BrokenLimbsHideTheirPartsAndLeaveTheBrokenPieceInTheirPose () {
		foreach ((string limb, string hidden, float health) in new[] { ("RThigh", "RCalf", 82f), ("RCalf", "RFoot", 91f) }) {
			Play (1);
			Transform pose = Find (limb).transform;
			pose.position = new Vector3 (0.2f, -3, 0);
			pose.rotation = Quaternion.AngleAxis (30, Vector3.up);
			Find (limb).SendMessage ("OnJointBreak", 900f);
			Assert.False (Find (limb).activeSelf || Find (hidden).activeSelf);
			Assert.Equal (health, Zombie.health);
			Transform piece = Find ("Broken" + limb.Substring (1) + "(Clone)").transform;
			Assert.Equal (pose.position, piece.position);
			Assert.Equal (pose.rotation * new Vector3 (1, 0, 0), piece.rotation * new Vector3 (1, 0, 0));
		}
	}
}
