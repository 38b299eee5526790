/* The engine's part for the game, on the engine stand-in: builds its scenes in code, runs frames and
 * takes typed commands, one a line, from standard input; after each it prints what a player sees
 * and hears. */
using System;
using System.Globalization;
using System.Linq;
using AIBehavior;
using UnityEngine;

/// <summary>
/// Every call works on the static Engine, so Start must run before Execute, Run or Print, and a
/// second Start throws the running game away; a scene's objects exist only while it is the loaded
/// one.
/// </summary>
public static class Host {

	/* Game time of one frame, in seconds. */
	public const float FrameTime = 0.05f;
	/* The guns of the gun choice, by GunValue. */
	public static readonly string[] Guns = { "Rifle", "Shotgun", "SniperRifle" };
	/// <summary>
	/// The order sets each species' spawn points at z = 10 × index (Lion 0 up to Stag 50), and the
	/// names build the spawn point tags, such as LionSpawnPoint, and the prefab names NormalLion
	/// and FleeingLion.
	/// </summary>
	static readonly string[] Species = { "Lion", "Wolf", "Bear", "Zebra", "Goat", "Stag" };

	/// <summary>
	/// Reads commands until input ends, a trimmed line reads quit, or a script quits the engine;
	/// each command is echoed, run and followed by a fresh Print unless the engine quit.
	/// </summary>
	static void Main () {
		Start();
		Print();
		string line;
		// HasQuit is tested first so that no further line is read once the game has quit, for
		// example after QuitYes.
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.WriteLine("> " + line);
			try {
				Execute(line);
			}
			catch (Exception exception) when (exception is FormatException || exception is IndexOutOfRangeException || exception is ArgumentException) {
				Console.WriteLine("Commands: click NAME, key escape, wait SECONDS, shoot N ORGAN, die, quit");
			}
			if (!Engine.HasQuit) { Print(); }
		}
		if (Engine.HasQuit) { Console.WriteLine("The game has quit."); }
	}

	/* A fresh engine with the game's scenes in build order, the first one loaded. */
	public static void Start () {
		// Reset clears scenes, objects, prefabs, coroutines, keys, time and the audio pause, but
		// not the PlayerPrefs file, so saved settings carry over into the new game.
		Engine.Reset();
		// The order of these calls gives the build indices, Splash 0 up to Level 4.
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("HuntingMainMenu", HuntingMainMenu);
		Engine.AddScene("GunSelectionScene", GunSelectionScene);
		Engine.AddScene("SelectionMenu", SelectionMenu);
		Engine.AddScene("Level", Level);
		// This only queues Splash: it is built at the end of the first frame of Run(5) and gets
		// Awake then, and its scripts get Start in the second frame.
		Application.LoadLevel(0);
		Run(5);
	}

	/* One command, then a few frames, so that a scene it loads has started. */
	public static void Execute (string command) {
		// Runs of spaces are dropped; an empty line leaves no words, so words[0] throws and Main
		// prints the usage.
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
			case "click":
				Click(words[1]);
				break;
			case "key":
				// Case is ignored, so "escape" gives KeyCode.Escape; the key is held for one frame
				// only, since Frame clears the pressed keys at its end.
				Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "wait":
				// Seconds become whole frames of 0.05 s, for example "wait 2.5" gives 50 frames;
				// InvariantCulture makes the dot the decimal sign on any system. At time scale 0
				// the frames still run but game time stands still.
				Run((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
				break;
			case "shoot":
				// N counts from 1 in the order Print lists the animals; a killed animal is set
				// inactive and drops out, so the next one becomes 1, which is why two kills are
				// typed as "shoot 1 Heart" twice.
				AnimalDeathNotifier[] animals = Animals();
				int number = int.Parse(words[1]);
				if (number < 1 || number > animals.Length) { Console.WriteLine("There is no live animal " + number + "."); }
				else { animals[number - 1].OrganHit(words[2]); }
				break;
			case "die":
				// Outside Level there is no GameController and the command does nothing;
				// StartCoroutine runs LevelFailed to its first yield at once and the frames below
				// move it on.
				GameController game = UnityEngine.Object.FindObjectsOfType<GameController>().FirstOrDefault();
				if (game) { game.StartCoroutine(game.LevelFailed("PlayerKilled")); }
				break;
			default:
				throw new FormatException();
		}
		// A scene that the command queued loads at the end of the first of these frames and its
		// scripts start in the second; the five frames also add 0.25 s of game time to every
		// command at time scale 1.
		Run(5);
	}

	public static void Run (int frames) {
		for (int frame = 0; frame < frames && !Engine.HasQuit; frame++) {
			Engine.Frame(FrameTime);
		}
	}

	/* The active button of that name gets OnClick; a button that isn't enabled takes no clicks. */
	static void Click (string name) {
		// Duplicate names are normal, such as the two MainMenu buttons of Level or the
		// Instructions panel beside the Instructions button, so only active objects count and the
		// first that carries a UIButton wins.
		UIButton button = Engine.Objects.Where(found => found.name == name && found.activeInHierarchy)
			.Select(found => found.GetComponent<UIButton>()).FirstOrDefault(found => found != null);
		// SendMessage reaches every script on the button, not only UIButton, so gun and level
		// buttons whose onClick is null still act through the OnClick of the script added beside
		// it.
		if (button == null) { Console.WriteLine("There is no button " + name + " here."); }
		else if (!button.isEnabled) { Console.WriteLine(name + " is locked."); }
		else { button.gameObject.SendMessage("OnClick"); }
	}

	/// <summary>
	/// Prefabs are out of the object list and killed animals are inactive, so this holds just the
	/// live spawned clones, in the order they were made.
	/// </summary>
	public static AnimalDeathNotifier[] Animals () {
		return UnityEngine.Object.FindObjectsOfType<AnimalDeathNotifier>();
	}

	public static void Print () {
		GameObject[] shown = Engine.Objects.Where(found => found.activeInHierarchy).ToArray();
		Console.WriteLine("== " + Application.loadedLevelName);
		// A panel here is an active untagged object with children that is no button: in Splash
		// that is NewGamePanel, while a level button with its Overlay child is listed among the
		// buttons instead.
		Console.WriteLine("panels: " + string.Join(", ", shown.Where(found => found.transform.childCount > 0 && found.tag == "Untagged" && found.GetComponent<UIButton>() == null).Select(found => found.name)));
		Console.WriteLine("buttons: " + string.Join(", ", shown.Select(found => found.GetComponent<UIButton>()).Where(button => button != null).Select(button => button.isEnabled ? button.name : button.name + " (locked)")));
		foreach (GameObject found in shown) {
			TextMesh mesh = found.GetComponent<TextMesh>();
			UILabel label = found.GetComponent<UILabel>();
			// A TextMesh is printed even when empty, a UILabel only while enabled.
			if (mesh != null) { Console.WriteLine("  " + found.name + ": " + mesh.text); }
			if (label != null && label.enabled) { Console.WriteLine("  " + found.name + ": " + label.text); }
		}
		AnimalDeathNotifier[] animals = Animals();
		// These numbers are the ones the shoot command takes, since both come from Animals.
		if (animals.Length > 0) { Console.WriteLine("animals: " + string.Join(", ", animals.Select((animal, index) => (index + 1) + " " + animal.name))); }
		GameObject player = Engine.Objects.FirstOrDefault(found => found.name == "Player");
		// Player is looked up even when inactive, its StartWeapon is printed through Guns, and any
		// tag other than Player, as after the time runs out, shows as out of play.
		if (player) { Console.WriteLine("weapon: " + Guns[player.GetComponent<vp_FPWeaponHandler>().StartWeapon] + (player.tag == "Player" ? "" : ", out of play")); }
		GameObject music = Engine.Objects.FirstOrDefault(found => found.name == "BackgroundMusic");
		UIPlaySound sound = shown.Select(found => found.GetComponent<UIPlaySound>()).FirstOrDefault(found => found != null);
		// Music reports the activeSelf of the first BackgroundMusic object, UI sounds the enabled
		// flag of the first active UIPlaySound, and "none" a scene without such an object.
		Console.WriteLine("music: " + (music ? (music.activeSelf ? "on" : "off") : "none") + "; UI sounds: " + (sound ? (sound.enabled ? "on" : "off") : "none") + "; audio listener: " + (AudioListener.pause ? "paused" : "on"));
	}

	/// <summary>
	/// SetActive runs last; while a scene is built, Wake returns at once, so every script gets
	/// Awake only after the whole scene stands and the fields that the builders set are in place
	/// before any Awake reads them.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject made = new GameObject(name) { tag = tag };
		if (parent) { made.transform.parent = parent.transform; }
		made.SetActive(active);
		return made;
	}

	static GameObject Button (string name, GameObject parent, Action onClick, bool active = true) {
		GameObject button = Make(name, parent, active);
		// onClick may be null where another script on the button handles OnClick; every button
		// also gets a UIPlaySound, which the sound setting switches and Print reports.
		button.AddComponent<UIButton>().onClick = onClick;
		button.AddComponent<UIPlaySound>();
		return button;
	}

	static TextMesh Label (string name, GameObject parent, string text) {
		TextMesh label = Make(name, parent).AddComponent<TextMesh>();
		label.text = text;
		return label;
	}

	/* The objects that the scripts look up in every scene. */
	static void Services () {
		// Every scene gets these two first; AdsGameObject carries its own tag so that it can be
		// found by tag.
		Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		Make("AdsGameObject", null, true, "AdsGameObject").AddComponent<AdsController>();
	}

	static void Splash () {
		Services();
		SplashClicksHandler splash = Make("SplashClicksHandler").AddComponent<SplashClicksHandler>();
		splash.BackgroundSound = Make("BackgroundMusic");
		splash.NewGamePanel = Make("NewGamePanel");
		// Starts hidden; key escape shows it in place of NewGamePanel and QuitNo swaps them back.
		splash.QuitPanel = Make("QuitPanel", null, false);
		Button("Play", splash.NewGamePanel, splash.Play);
		// Each pair shows the button that switches the setting off while it is on, and the other way round.
		splash.MusicOnButton = Button("MusicOff", splash.NewGamePanel, splash.MusicOff);
		splash.MusicOffButton = Button("MusicOn", splash.NewGamePanel, splash.MusicOn, false);
		splash.SoundsOnButton = Button("SoundOff", splash.NewGamePanel, splash.SoundOff);
		splash.SoundsOffButton = Button("SoundOn", splash.NewGamePanel, splash.SoundOn, false);
		Button("MoreGames", splash.NewGamePanel, splash.MoreGames);
		Button("RateUs", splash.NewGamePanel, splash.RateUs);
		Button("QuitYes", splash.QuitPanel, splash.QuitYes);
		Button("QuitNo", splash.QuitPanel, splash.QuitNo);
		// Must stay last: it gathers the UIPlaySound of every button built above, and a button
		// added after it would be left out of the sound setting.
		splash._uiPlaySounds = Engine.Objects.Select(found => found.GetComponent<UIPlaySound>()).Where(found => found != null).ToArray();
	}

	static void HuntingMainMenu () {
		Services();
		MenuClicksHandler menu = Make("MenuClicksHandler").AddComponent<MenuClicksHandler>();
		menu.FacebookShare = Make("FacebookSharing").AddComponent<FacebookSharing>();
		menu.MainMenu = Make("MainMenu");
		// Hidden at first and named like the Instructions button below; Click takes only the
		// button.
		menu.Instructions = Make("Instructions", null, false);
		menu.QuitMenu = Make("QuitMenu", null, false);
		Button("Play", menu.MainMenu, menu.Play);
		Button("Share", menu.MainMenu, menu.Share);
		Button("MoreGames", menu.MainMenu, menu.MoreGames);
		Button("RateUs", menu.MainMenu, menu.RateUs);
		Button("Instructions", menu.MainMenu, menu.ShowInstructions);
		Button("CloseInstructions", menu.Instructions, menu.CloseInstructions);
		Button("QuitYes", menu.QuitMenu, menu.QuitYes);
		Button("QuitNo", menu.QuitMenu, menu.QuitNo);
	}

	static void GunSelectionScene () {
		Services();
		Make("GunSelectionSounds").AddComponent<GunSelectionSounds>().BackgroundMusic = Make("BackgroundMusic");
		GameObject guns = Make("GunsPanel");
		for (int gun = 0; gun < Guns.Length; gun++) {
			// GunValue is the index into Guns, so Rifle 0, Shotgun 1 and SniperRifle 2, the
			// numbers Print maps back from StartWeapon.
			Button(Guns[gun], guns, null).AddComponent<WeaponClicksHandler>().GunValue = gun;
		}
	}

	static void SelectionMenu () {
		Services();
		LevelSelectionClicksHandler handler = Make("LevelSelectionClicksHandler").AddComponent<LevelSelectionClicksHandler>();
		handler.BackgroundMusic = Make("BackgroundMusic");
		GameObject selection = Make("SelectionWindow");
		GameObject view = Make("DraggableView", selection);
		// Hidden until a level is chosen; ProgressBar and PercentageText are its children, so they
		// show only with it.
		GameObject loading = Make("LoadingWindow", null, false);
		LoadingProgress progress = loading.AddComponent<LoadingProgress>();
		progress.ProgressBar = Make("ProgressBar", loading).AddComponent<UISprite>();
		progress.PercentageText = Make("PercentageText", loading).AddComponent<UILabel>();
		Button("Back", selection, handler.PreviousScene);
		// Buttons are named from 1 (Level1 to Level3) while LevelNo counts from 0.
		for (int level = 0; level < 3; level++) {
			GameObject button = Button("Level" + (level + 1), view, null);
			Make("Overlay", button).AddComponent<UILabel>().text = "Level " + (level + 1);
			LevelSelectionButton choice = button.AddComponent<LevelSelectionButton>();
			choice.LevelNo = level;
			// Every button loads the same scene registered as Level in Start; LevelNo tells the
			// levels apart.
			choice.LevelName = "Level";
			choice.LoadingWindow = loading;
			choice.SelectionWindow = selection;
			choice.DraggableView = view;
		}
	}

	static void Level () {
		Services();
		GameObject player = Make("Player", null, true, "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<vp_FPWeaponHandler>();
		GUIController gui = Make("GUIController", null, true, "GUIController").AddComponent<GUIController>();
		gui.MainPanelWindow = Make("MainPanel");
		gui.GameModeLabel = Label("GameModeLabel", gui.MainPanelWindow, "");
		gui.DescriptionLabel = Label("DescriptionLabel", gui.MainPanelWindow, "");
		gui.BodyPartText = Label("BodyPartText", gui.MainPanelWindow, "");
		gui.BodyPartText.gameObject.SetActive(false);
		// All three windows start hidden, so only MainPanel shows when play begins.
		gui.PausedWindow = Make("PauseWindow", null, false);
		gui.LevelClearWindow = Make("LevelClearWindow", null, false);
		gui.LevelClearedText = Label("LevelClearedText", gui.LevelClearWindow, "Level Cleared!");
		gui.LevelFailedWindow = Make("LevelFailedWindow", null, false);
		gui.LevelFailedText = Label("LevelFailedText", gui.LevelFailedWindow, "");
		GameController game = Make("GameController", null, true, "GameController").AddComponent<GameController>();
		game.Player = player;
		Make("LevelController", null, true, "LevelController").AddComponent<LevelController>();
		Make("EnemyDeathController", null, true, "EnemyController").AddComponent<EnemyDeathController>();
		for (int point = 0; point < 2; point++) {
			// Two points per tag, at x = 0 and x = 1: the player's at z = -50 and each species' at
			// z = 10 × its index, for example Wolf at (0, 0, 10) and (1, 0, 10); the tests tell
			// the points apart by x.
			Make("PlayerSpawnPoint", null, true, "PlayerSpawnPoints").transform.position = new Vector3(point, 0, -50);
			foreach (string species in Species) {
				Make(species + "SpawnPoint", null, true, species + "SpawnPoint").transform.position = new Vector3(point, 0, 10 * Array.IndexOf(Species, species));
			}
		}
		GameObject waypoints = Make("Waypoints", null, true, "Waypoints");
		Make("Waypoint", waypoints).transform.position = new Vector3(20, 0, 20);
		// The controllers' Start gathers the spawn points that LoadXMLDataNew's Start spawns on.
		LionController lions = Make("LionController").AddComponent<LionController>();
		WolfController wolves = Make("WolfController").AddComponent<WolfController>();
		BearController bears = Make("BearController").AddComponent<BearController>();
		ZebraController zebras = Make("ZebraController").AddComponent<ZebraController>();
		GoatController goats = Make("GoatController").AddComponent<GoatController>();
		StagController stags = Make("StagController").AddComponent<StagController>();
		LoadXMLDataNew data = Make("LoadXMLDataNew").AddComponent<LoadXMLDataNew>();
		data._lionController = lions;
		data._wolfController = wolves;
		data._bearController = bears;
		data._zebraController = zebras;
		data._goatController = goats;
		data._stagController = stags;
		InGameClicksHandler clicks = Make("InGameClicksHandler").AddComponent<InGameClicksHandler>();
		// The cast builds a multicast delegate whose methods run in the order added,
		// MoveToNextLevel before Proceed.
		Button("Proceed", gui.LevelClearWindow, (Action)game.MoveToNextLevel + clicks.Proceed);
		// One MainMenu button per window; Click picks the one whose window is showing.
		Button("MainMenu", gui.LevelClearWindow, clicks.MainMenu);
		Button("Retry", gui.LevelFailedWindow, clicks.Retry);
		Button("MainMenu", gui.LevelFailedWindow, clicks.MainMenu);
		// Twelve prefabs, NormalLion, FleeingLion and so on; AddPrefab takes each out of the scene
		// before the load's Wake, so the prefabs never get Awake, while each clone gets its own
		// when instantiated.
		foreach (string species in Species) {
			foreach (string kind in new[] { "Normal", "Fleeing" }) {
				GameObject prefab = Make(kind + species);
				prefab.AddComponent<AnimalDeathNotifier>().AnimalName = species;
				prefab.AddComponent<AIBehaviors>();
				prefab.AddComponent<PatrolState>();
				Engine.AddPrefab(prefab);
			}
		}
	}
}
