// The start: builds the game's scenes as Unity would load them (top-level objects inactive, fields set,
// then all activated) and plays them in one process, as a player would.
using System;
using System.IO;
using System.Linq;
using System.Text;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Menu () {
		Frame.NewScene ();
		GameObject mode2 = Top ("Mode2Button"), label = Top ("ModeLabel"), rate = Top ("RateMe"), music = Top ("Music");
		mode2.AddComponent<LevelManager> ().mode2Button = mode2.AddComponent<Button> ();
		label.AddComponent<ModeScript> ().text = label.AddComponent<Text> ();
		Top ("RateButton").AddComponent<HideButton> ();
		RateMe rateMe = rate.AddComponent<RateMe> ();
		rateMe.ratePanel = Child ("RatePanel", rate);
		rateMe.ratePanel.SetActive (false);
		rateMe.menuPanel = Child ("MenuPanel", rate);
		music.AddComponent<AudioSource> ();
		music.AddComponent<PlayMainTheme> ().BackgroundMusic = new AudioClip { name = "MainTheme" };
		Activate ();
	}

	public static void Game (int mode) {
		Frame.NewScene ();
		GameObject panelManager = Top ("PanelManager"), start = Top ("StartSpawn"), prefabs = Top ("Prefabs"), zombie = Top ("Zombie");
		panelManager.tag = "PanelManager";
		panelManager.AddComponent<CustomPanelManager> ();
		// The shaft's four walls, 0.6 from its middle.
		foreach (Vector3 inward in new[] { new Vector3 (1, 0, 0), new Vector3 (-1, 0, 0), new Vector3 (0, 0, 1), new Vector3 (0, 0, -1) })
			Physics.surfaces.Add ((inward * -0.6f, inward));
		zombie.AddComponent<StairDismount> ();
		ZombieController controller = zombie.AddComponent<ZombieController> ();
		controller.health = controller.maxHealth = 100;
		controller.healthbar = Top ("HealthBar").AddComponent<Slider> ();
		controller.healthbar.value = 100;
		controller.bloodyZombieTexture = new Texture { name = "BloodyZombie" };
		controller.bloodSplatter = Child ("BloodSplatter", prefabs);
		controller.drip = Child ("Drip", prefabs);
		controller.Blood = Child ("Blood", prefabs);
		controller.hitSound = new AudioClip { name = "Hit" };
		controller.bonebrakeSound = new AudioClip { name = "BoneBrake" };
		zombie.AddComponent<AudioSource> ();
		dynamic track = mode == 1 ? zombie.AddComponent<LevelGenerator> () : (MonoBehaviour) zombie.AddComponent<Level2Generator> ();
		track.partPrefabDif0 = Child ("Part0", prefabs);
		track.partsPrefabsDif1 = new[] { Child ("Part1a", prefabs), Child ("Part1b", prefabs) };
		track.startSpawnPosition = start.transform;
		track.pelvis = Part ("Pelvis", 1, controller);
		Child ("Body", zombie).AddComponent<SkinnedMeshRenderer> ();
		GameObject head = Part ("Head", 1.8f, controller), thigh = Part ("RThigh", 0.6f, controller), calf = Part ("RCalf", 0.2f, controller);
		head.tag = "Head";
		head.AddComponent<SkinnedMeshRenderer> ();
		RThigScript neck = head.AddComponent<RThigScript> (), hip = thigh.AddComponent<RThigScript> ();
		neck.partsToDisappear = new GameObject[0];
		neck.partToSpawn = Child ("BrokenHead", prefabs);
		hip.partsToDisappear = new[] { calf };
		hip.partToSpawn = Child ("BrokenThigh", prefabs);
		RCalfScript knee = calf.AddComponent<RCalfScript> ();
		knee.partToDisappear = Child ("RFoot", calf);
		knee.partToSpawn = Child ("BrokenCalf", prefabs);
		Activate ();
	}

	public static void Test () {
		Frame.NewScene ();
		GameObject prefabs = Top ("Prefabs");
		TestScript test = Top ("Test").AddComponent<TestScript> ();
		test.o1 = Child ("PartA", prefabs);
		test.o2 = Child ("PartB", prefabs);
		Activate ();
	}

	public static GameObject Find (string name) => Frame.Objects.First (o => o.name == name);

	public static void Hit (string part, string by, Vector3 relativeVelocity, Vector3 normal) =>
		Find (part).SendMessage ("OnCollisionEnter", new Collision { gameObject = Find (by), relativeVelocity = relativeVelocity, contacts = new[] { new ContactPoint { normal = normal } } });

	public static void Main () {
		Console.SetOut (new Screen ());
		PlayerPrefs.SetInt ("HighScore", 42); // a returning player's saved data
		PlayerPrefs.SetInt ("VibrationOn", 1);
		Menu ();
		Frame.Run (55);
		Console.WriteLine ($"Menu: \"{Find ("ModeLabel").GetComponent<Text> ().text}\", mode 2 open: {Find ("Mode2Button").GetComponent<Button> ().interactable}, rate button shown: {Find ("RateButton").activeSelf}");
		Find ("RateMe").GetComponent<RateMe> ().RateMeA ();
		Console.WriteLine ("Rate panel shown: " + Find ("RatePanel").activeSelf);
		Game (1);
		LevelGenerator track = Drag ().GetComponent<LevelGenerator> ();
		while (track.CurrentPartNum < 70) Frame.Run ();
		Console.WriteLine ($"Mode 1: {track.CurrentPartNum} parts passed, mode 2 saved: {PlayerPrefs.GetInt ("isMode2", 0)}");
		Hit ("Head", "StartSpawn", new Vector3 (8, 0, 0), new Vector3 (1, 0, 0));
		Health ();
		Find ("RThigh").SendMessage ("OnJointBreak", 900f);
		Health ();
		Game (2);
		Level2Generator track2 = Drag ().GetComponent<Level2Generator> ();
		while (track2.CurrentPartNum <= 150) Frame.Run ();
		Console.WriteLine ($"Mode 2: {track2.CurrentPartNum} parts passed");
		Find ("Head").SendMessage ("OnJointBreak", 900f);
		Health ();
		Test ();
		Frame.Run ();
		Console.WriteLine ($"Test scene: parts at {Find ("PartA(Clone)").transform.position} and {Find ("PartB(Clone)").transform.position}");
	}

	// A finger presses the pelvis and drags it down for a fifth of a second.
	static GameObject Drag () {
		GameObject pelvis = Find ("Pelvis");
		PanGesture finger = pelvis.GetComponent<PanGesture> ();
		finger.Press (pelvis.transform.position);
		for (int frame = 0; frame < 10; frame++) {
			finger.Move (pelvis.transform.position + Vector3.down);
			Frame.Run ();
		}
		finger.Lift (pelvis.transform.position + Vector3.down);
		Console.WriteLine ("Dragged: the pelvis falls at " + pelvis.GetComponent<Rigidbody> ().velocity);
		return Find ("Zombie");
	}

	static void Health () {
		ZombieController zombie = Find ("Zombie").GetComponent<ZombieController> ();
		Console.WriteLine ($"Zombie: health {zombie.health} of {zombie.maxHealth}, health bar {zombie.healthbar.value}");
	}

	static GameObject Part (string name, float height, ZombieController zombie) {
		GameObject part = Child (name, zombie.gameObject);
		part.transform.position = new Vector3 (0, height, 0);
		part.AddComponent<Rigidbody> ().isKinematic = true;
		part.AddComponent<RagdollPart> ().mainScript = zombie;
		part.AddComponent<PanGesture> ();
		part.AddComponent<TapGesture> ();
		part.AddComponent<PanTest> ();
		return part;
	}

	static GameObject Top (string name) {
		GameObject top = new GameObject (name);
		top.SetActive (false);
		return top;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		return child;
	}

	// The prefabs' holder stays inactive.
	static void Activate () {
		foreach (GameObject top in Frame.Objects.Where (o => o.transform.parent == null && o.name != "Prefabs").ToList ()) top.SetActive (true);
	}
}

// The player's screen: it leaves out the count of parts that Level2Generator logs every frame.
class Screen : TextWriter {
	TextWriter console = Console.Out;
	public override Encoding Encoding => console.Encoding;
	public override void WriteLine (string line) { if (!int.TryParse (line, out _)) console.WriteLine (line); }
}
