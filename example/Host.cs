// The host's part, which Unity plays in the real game: builds the game's scenes in code (names only, no
// art, the scripts' fields wired), runs frames and passes on the player's input, one command a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into engine calls and builds each scene's objects by name, so the game
/// scripts find what they expect through GameObject.Find and their public fields.
/// </summary>
public static class Host {

	/// <summary>
	/// Sets the build order that LoadLevel by index uses. MainMenu is 0, LevelSelection 1,
	/// BusSelection 2 and Environment Selection 3. Level1 to Level10 are 4 to 13, so LoadLevel(8)
	/// opens Level5. This runs on the first use of Host, so builder is set before any Load.
	/// </summary>
	static Host() {
		Engine.levels = new[] { "MainMenu", "LevelSelection", "BusSelection", "Environment Selection" }
			.Concat(Enumerable.Range(1, 10).Select(i => "Level" + i)).ToArray();
		Engine.builder = Build;
	}

	public static void Main() {
		// The load goes through Run, so one frame follows it. The menu's scripts get Start and
		// Update before any input is read. The loop stops at Application.Quit or at the end of
		// input.
		Run("load MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Runs one command; each but wait and look is followed by one frame.</summary>
	public static void Run(string line) {
		// Split keeps empty words, so words must be one space apart. The load command rejoins
		// every word after the first, which keeps names such as Environment Selection whole.
		string[] w = line.Trim().Split(' ');
		if (w[0] == "" || w[0].StartsWith("#")) return;
		switch (w[0]) {
		case "wait":
			// Seconds become whole frames at 30 a second, rounded. For example, wait 1.2 runs 36
			// frames and wait 0.5 runs 15, while 0 or a negative time runs none. No extra frame
			// follows.
			for (int i = (int)Math.Round(double.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) / Engine.FrameTime); i > 0; i--) Engine.Frame();
			return;
		case "look":
			GameObject o = Engine.Named(w[1]);
			Console.WriteLine(o == null ? w[1] + " not found" : o.name + (o.activeInHierarchy ? " shown" : " hidden") + " at " + o.transform.position + " turned " + o.transform.rotation);
			return;
		case "load": Engine.Load(string.Join(" ", w.Skip(1))); break;
		// The key counts as pressed only during the frame that follows, because Frame resets it to
		// None at its end.
		case "key": Engine.key = Enum.Parse<KeyCode>(w[1]); break;
		// An optional fourth word is passed as an int when it parses; otherwise it becomes the
		// transform of the active object of that name, or null. So click LevelSelection
		// LevelButtonClicked 4 passes 4, and click MainCamera setMount Mount2 passes Mount2's
		// transform.
		case "click": Send(w[1], w[2], w.Length < 4 ? new object[0] : new[] { int.TryParse(w[3], out int n) ? n : (object)GameObject.Find(w[3])?.transform }); break;
		case "enter": case "exit": Send(w[1], w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.Find(w[2])?.GetComponent<Collider>()); break;
		default: Console.WriteLine("unknown command: " + line); return;
		}
		// A scene asked for by Application.LoadLevel during the command is built at the start of
		// this frame, before its scripts get Start and Update.
		Engine.Frame();
	}

	static void Send(string name, string method, params object[] args) {
		GameObject target = GameObject.Find(name);
		// ToList makes the message reach every script on the object, not only the first that has
		// the method. The warning prints when the object is hidden or missing, or when no script
		// has the method. It does not print when a script throws.
		if (target == null || !target.GetComponents<MonoBehaviour>().Select(b => Engine.Send(b, method, args)).ToList().Contains(true))
			Console.WriteLine("no active " + name + " with " + method);
	}

	/// <summary>
	/// The parent is set before SetActive, so activeInHierarchy is right. While a scene is being
	/// built, SetActive prints nothing and wakes nothing; Load wakes the objects afterwards.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static GameObject[] Animated(GameObject go) {
		go.AddComponent<Animator>();
		return new[] { go };
	}

	/// <summary>The scene builder: BusSelection and Environment Selection have no scripts here and stay empty.</summary>
	static void Build(string scene) {
		// LevelSelection must be tested before the Level prefix, because its name also starts with
		// Level.
		if (scene == "MainMenu") MainMenu();
		else if (scene == "LevelSelection") LevelSelection();
		else if (scene.StartsWith("Level")) Level();
	}

	static void MainMenu() {
		MainMenuScriptNew menu = Make<MainMenuScriptNew>("MainMenu");
		menu.MainMenuButtons = Make("MainMenuButtons", menu.gameObject);
		menu.RateUsDialog = Make("RateUsDialog", menu.gameObject);
		menu.ExitDialog = Make("ExitDialog", menu.gameObject);
		menu.Objanim = Animated(menu.RateUsDialog);
		menu.Exitanim = Animated(menu.ExitDialog);
		MainMenuAnimationScript images = Make<MainMenuAnimationScript>("MenuAnimation");
		images.img1 = Make("Image1", images.gameObject, false);
		images.img2 = Make("Image2", images.gameObject, false);
		images.img3 = Make("Image3", images.gameObject, false);
		images.img4 = Make("Image4", images.gameObject, false);
		MenuCamControl cam = Make<MenuCamControl>("MainCamera");
		cam.currentMount = Make("Mount1").transform;
		cam.currentMount.position = new Vector3(0, 10, -20);
		Transform mount2 = Make("Mount2").transform;
		mount2.position = new Vector3(30, 5, 0);
		mount2.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
	}

	static void LevelSelection() {
		LevelSelectionScript levels = Make<LevelSelectionScript>("LevelSelection");
		levels.locks = Enumerable.Range(1, 10).Select(i => Make("Lock" + i, levels.gameObject)).ToArray();
		Make<LevelSelectionScriptScroll>("LevelSelectionScroll");
		Make<AudioSource>("buttonclick");
		Make<Image>("Loading").enabled = false;
		Make<GoogleMobileAdsDemoScript>("GoogleAds");
	}

	static void Level() {
		GameplayScript game = Make<GameplayScript>("GameManager");
		game.LevelTime = 60;
		game.GameButtons = Enumerable.Range(1, 3).Select(i => Make("GameButton" + i, game.gameObject)).ToArray();
		game.TimeText = Make<Text>("TimeText", game.gameObject);
		game.ssound = Make("EngineSound", game.gameObject);
		// Every public Transform field of GameplayScript, whatever its name, gets a child object
		// named after the field, so none stays null.
		foreach (var wheel in typeof(GameplayScript).GetFields().Where(f => f.FieldType == typeof(Transform)))
			wheel.SetValue(game, Make(wheel.Name, game.gameObject).transform);
		// Both dialogs start hidden and carry their scripts on the dialog itself, so clicks reach
		// them only once the game shows them.
		game.GameCompleteDialog = Make("GameCompleteDialog", game.gameObject, false);
		game.GameCompleteDialog.AddComponent<GameCompleteScript>();
		game.companim = Animated(game.GameCompleteDialog);
		game.GameFailDialog = Make("GameFailDialog", game.gameObject, false);
		game.GameFailDialog.AddComponent<GameFailScript>();
		game.failanim = Animated(game.GameFailDialog);
		ObjectiveDialogScript objective = Make<ObjectiveDialogScript>("ObjectiveDialog");
		objective.ObjectiveDialog = objective.gameObject;
		objective.Objanim = Animated(objective.gameObject);
		Make<AudioSource>("LevelFailSound");
		Make<AudioSource>("LevelCompleteSound");
		Make<GoogleMobileAdsDemoScript>("GoogleAds");

		GameObject bus = Make("Bus");
		bus.tag = "Player";
		bus.transform.position = new Vector3(0, 1.5f, 0);
		bus.AddComponent<Collider>();
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<Animator>();
		bus.AddComponent<EVP.VehicleManager>().defaultVehicle = bus;
		Make<PassengerEndPosition>("BusDoor", bus).cha = Make("SeatedPassengers", bus, false);
		GameObject mainCamera = Make("MainCamera"), parkingCamera = Make("ParkingCamera", null, false);
		GameObject gate = Make("OpenGateButton", null, false);
		Image parkingImage = Make<Image>("ParkingImage", null, false);

		// One first and one final stop for each bus; only the selected bus's are ever shown.
		var stops = new ParkingPositionScript[5];
		var finals = new GameObject[5];
		// All five stops share the names ParkingPosition and FinalPosition and start hidden. Find
		// returns only active objects, so commands reach whichever pair the game shows. Stop i
		// sits at x = 20 i, so stops[1] is at (20, 0, 50) and its final is at (20, 0, 200).
		for (int i = 0; i < 5; i++) {
			stops[i] = Make<ParkingPositionScript>("ParkingPosition", null, false);
			FinalPositionScript last = Make<FinalPositionScript>("FinalPosition", null, false);
			finals[i] = last.gameObject;
			stops[i].transform.position = new Vector3(20 * i, 0, 50);
			stops[i].transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
			last.transform.position = new Vector3(20 * i, 0, 200);
			Make("Marker", stops[i].gameObject);
			Make("Marker", last.gameObject);
			stops[i].Characters = Passengers(stops[i].gameObject, true);
			last.Characters = Passengers(last.gameObject, false);
			Make<PassengerEndPositionFinalPosition>("ExitPoint", last.gameObject);
			stops[i].parkingImage = last.parkingImage = parkingImage;
			stops[i].MainCamera = last.MainCamera = mainCamera;
			stops[i].ParkingCamera = last.ParkingCamera = parkingCamera;
			stops[i].Buses = last.Buses = stops[i].busanim = last.busanim = new[] { bus };
			stops[i].OpenGateButton = gate;
			// Field busNparkingpos gets stops[N - 1], so bus2parkingpos holds the stop at x = 20.
			typeof(GameplayScript).GetField("bus" + (i + 1) + "parkingpos").SetValue(game, stops[i].gameObject);
		}
		// Every stop gets all five finals in bus1FinalPosition to bus5FinalPosition. Which final
		// shows depends on the field the script reads, not on the stop it sits on.
		foreach (ParkingPositionScript stop in stops)
			for (int i = 0; i < 5; i++) typeof(ParkingPositionScript).GetField("bus" + (i + 1) + "FinalPosition").SetValue(stop, finals[i]);
		Make<GameFailedScript2>("FailZone");
	}

	static GameObject Passengers(GameObject stop, bool active) {
		GameObject characters = Make("Characters", stop, active);
		for (int i = 1; i <= 3; i++) {
			GameObject passenger = Make("Passenger" + i, characters);
			passenger.tag = "passengers";
			// splineMove starts disabled, so enabling it prints a line the tests look for. The
			// Collider lets enter commands pass the passenger as the other object.
			passenger.AddComponent<SWS.splineMove>().enabled = false;
			passenger.AddComponent<Animator>();
			passenger.AddComponent<Collider>();
		}
		return characters;
	}
}
