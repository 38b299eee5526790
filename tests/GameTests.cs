/*
 * Plays the game through Host the way a player types it and checks the scene objects, the saved
 * settings, the time scale and the captured console output. The constructor points PlayerPrefs at
 * a new empty temporary file, sets the static level and wave counters back to 1, captures the
 * console and starts the engine; Dispose gives the console back and deletes the file. The engine,
 * the time, the settings path and those counters are all static, so every test depends on this
 * setup running first. The helpers search only the loaded scene, so after a scene change they see
 * its objects alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using AIBehavior;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the host, with an empty PlayerPrefs file, and plays it
/// with the commands that a player types.
/// </summary>
public class GameTests : IDisposable {

	/// <summary>
	/// Kept so that Dispose can put the real console back.
	/// </summary>
	private readonly TextWriter _console = Console.Out;
	private readonly StringWriter _output = new StringWriter();

	public GameTests () {
		// GetTempFileName creates an empty file, which PlayerPrefs reads as holding no keys, so
		// each test starts without settings.
		PlayerPrefs.FilePath = Path.GetTempFileName();
		// These statics outlive the Reset in Host.Start, so a level reached in an earlier test
		// would otherwise carry into this one.
		LoadXMLDataNew.ActualLevel = 1;
		LevelModel.WaveNumber = 1;
		Console.SetOut(_output);
		Host.Start();
	}

	public void Dispose () {
		Console.SetOut(_console);
		File.Delete(PlayerPrefs.FilePath);
	}

	static void Do (params string[] commands) {
		foreach (string command in commands) { Host.Execute(command); }
	}

	/* From Splash through the menus into level N with the rifle. */
	static void EnterLevel (int level) {
		// The first Play is Splash's and the second the main menu's; Rifle saves the gun and loads
		// the level choice, where level N must already be unlocked.
		Do("click Play", "click Play", "click Rifle", "click Level" + level);
	}

	static GameObject Find (string name) {
		// Throws when the name isn't in the loaded scene; it also finds inactive objects and takes
		// the first of duplicate names.
		return Engine.Objects.First(found => found.name == name);
	}

	static T Get<T> (string name) {
		return Find(name).GetComponent<T>();
	}

	static bool Shown (string name) {
		// True if any object of that name shows, so it can't tell duplicates such as the two
		// MainMenu buttons apart.
		return Engine.Objects.Any(found => found.name == name && found.activeInHierarchy);
	}

	static string Text (string name) {
		return Get<TextMesh>(name).text;
	}

	static UIPlaySound[] UISounds () {
		return Engine.Objects.Select(found => found.GetComponent<UIPlaySound>()).Where(found => found != null).ToArray();
	}

	int Ads () {
		// Counts over all output since the constructor, Host.Start calls inside the test included.
		return Regex.Matches(_output.ToString(), "Ads: an interstitial ad was asked for").Count;
	}

	[Fact]
	public void SettingsSwapTheButtonsAndSwitchMusicAndUISounds () {
		Do("click MusicOff", "click SoundOff");
		Assert.True(Shown("MusicOn") && !Shown("MusicOff") && Shown("SoundOn") && !Shown("SoundOff"));
		Assert.False(Find("BackgroundMusic").activeSelf);
		Assert.All(UISounds(), sound => Assert.False(sound.enabled));
		Assert.Equal(0, PlayerPrefs.GetInt("EnableMusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("EnableSounds"));
		Do("click MusicOn", "click SoundOn");
		Assert.True(Shown("MusicOff") && !Shown("MusicOn") && Shown("SoundOff") && !Shown("SoundOn"));
		Assert.True(Find("BackgroundMusic").activeSelf);
		Assert.All(UISounds(), sound => Assert.True(sound.enabled));
		Assert.Equal(1, PlayerPrefs.GetInt("EnableMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("EnableSounds"));
	}

	[Fact]
	public void SplashMenuQuitsPlaysAndOpensTheStore () {
		Do("key escape");
		Assert.True(Shown("QuitPanel") && !Shown("NewGamePanel"));
		Do("click QuitNo");
		Assert.True(Shown("NewGamePanel") && !Shown("QuitPanel"));
		Do("click MoreGames", "click RateUs");
		Assert.Contains("Opening the address https://play.google.com/store/apps/developer?id=", _output.ToString());
		Assert.Contains("Opening the address https://play.google.com/store/apps/details?id=", _output.ToString());
		Assert.Contains("Analytics: screen Main Menu", _output.ToString());
		Do("click Play");
		Assert.Equal("HuntingMainMenu", Application.loadedLevelName);
		Assert.Equal(2, Ads());
		// Starting again resets the engine but neither the settings file nor the captured output,
		// so the ad count goes on from 2.
		Host.Start();
		Do("click MusicOff", "click SoundOff", "key escape", "click QuitYes");
		Assert.Equal(3, Ads());
		Assert.True(Engine.HasQuit);
		// Quitting deletes both keys, although the clicks above had just saved them.
		Assert.False(PlayerPrefs.HasKey("EnableMusic") || PlayerPrefs.HasKey("EnableSounds"));
	}

	[Fact]
	public void MainMenuSharesShowsInstructionsAndQuits () {
		// Saved before the main menu loads, so the test can check that QuitYes there deletes it.
		PlayerPrefs.SetInt("GameMode", 1);
		Do("click Play", "click Share");
		Assert.Contains("Share: a share of the score was asked for", _output.ToString());
		Do("click Instructions");
		Assert.True(Shown("Instructions") && !Shown("MainMenu"));
		Do("click CloseInstructions", "key escape");
		Assert.True(Shown("QuitMenu") && !Shown("MainMenu") && !Shown("Instructions"));
		Do("click QuitNo");
		Assert.True(Shown("MainMenu") && !Shown("QuitMenu"));
		Do("key escape", "click QuitYes");
		Assert.True(Engine.HasQuit);
		Assert.False(PlayerPrefs.HasKey("GameMode"));
		Host.Start();
		Do("click Play", "click Play");
		Assert.Equal("GunSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void GunChoiceAppliesSettingsAndSavesTheGun () {
		// Both are saved before any scene of this game reads them, so the gun scene is built with
		// music and UI sounds off.
		PlayerPrefs.SetInt("EnableMusic", 0);
		PlayerPrefs.SetInt("EnableSounds", 0);
		Do("click Play", "click Play");
		Assert.False(Find("BackgroundMusic").activeSelf);
		Assert.All(UISounds(), sound => Assert.False(sound.enabled));
		Do("click Shotgun");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
		Assert.Equal("SelectionMenu", Application.loadedLevelName);
		Assert.Equal(2, Ads());
		Do("key escape", "key escape");
		Assert.Equal("HuntingMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelChoiceLocksLevelsAndLoadsTheChosenOne () {
		PlayerPrefs.SetInt("EnableMusic", 0);
		Do("click Play", "click Play", "click Rifle");
		Assert.False(Find("BackgroundMusic").activeSelf);
		Assert.True(Get<UIButton>("Level1").isEnabled);
		Assert.False(Get<UIButton>("Level2").isEnabled);
		// Level2 is locked, so Host.Click only prints so and no scene loads.
		Do("click Level2");
		Assert.Equal("SelectionMenu", Application.loadedLevelName);
		Do("click Back");
		Assert.Equal("GunSelectionScene", Application.loadedLevelName);
		// Unlocking now doesn't change buttons already built, so the level choice is loaded again
		// through gun selection to pick it up.
		PlayerPrefs.SetInt("Level 1 Unlocked", 1);
		Do("click Rifle");
		int ads = Ads();
		// Sent straight to the button with no frames run, so the loading window can be checked
		// before Host.Run(5) loads the level.
		Find("Level2").SendMessage("OnClick");
		Assert.True(Shown("LoadingWindow") && !Shown("SelectionWindow") && !Shown("DraggableView"));
		Assert.Equal("Loading 0%", Get<UILabel>("PercentageText").text);
		Assert.Equal(ads + 1, Ads());
		Host.Run(5);
		Assert.Equal("Level", Application.loadedLevelName);
		// The counter starts at 1, so Level2 sets it to 2.
		Assert.Equal(2, LoadXMLDataNew.ActualLevel);
		Do("key escape", "key escape");
		Assert.Equal("GunSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartSpawnsTheAnimalsAndPlacesThePlayer () {
		PlayerPrefs.SetInt("EnableSounds", 0);
		Do("click Play", "click Play", "click SniperRifle", "click Level1");
		AnimalDeathNotifier[] animals = Host.Animals();
		Vector3[] lionPoints = GameObject.FindGameObjectsWithTag("LionSpawnPoint").Select(point => point.transform.position).ToArray();
		Assert.Equal(2, animals.Length);
		Assert.All(animals, animal => {
			Assert.Equal("NormalLion(Clone)", animal.name);
			Assert.Equal("Heart", animal.AnimalKillOrgan);
			Assert.Contains(animal.transform.position, lionPoints);
			Assert.Same(Find("Waypoints").transform, animal.GetComponent<PatrolState>().PatrolPoints);
		});
		Assert.Equal("Hunt down 2 lions. Shoot them in the heart.", Text("DescriptionLabel"));
		Assert.Equal(2, LevelModel.Instance.TargetLions);
		Assert.Contains(Find("Player").transform.position, GameObject.FindGameObjectsWithTag("PlayerSpawnPoints").Select(point => point.transform.position));
		Assert.Equal(2, Get<vp_FPWeaponHandler>("Player").StartWeapon);
		// The sound setting of 0 shows in the level as a paused audio listener.
		Assert.True(AudioListener.pause);
		Assert.Equal("02:00", Text("GameModeLabel"));
		Do("wait 45.2");
		Assert.Equal("01:15", Text("GameModeLabel"));
		// Each kind below spawns on each point of its species, and the player is placed on each point, the last ones too.
		var spawners = new (Action<string, int, string> spawn, string normal, string fleeing)[] {
			(Get<WolfController>("WolfController").InstantiateAnimals, "NormalWolf", "FleeingZebra"),
			(Get<BearController>("BearController").InstantiateAnimals, "NormalBear", "FleeingZebra"),
			(Get<ZebraController>("ZebraController").InstantiateAnimals, "NormalZebra", "FleeingZebra"),
			(Get<GoatController>("GoatController").InstantiateAnimals, "NormalGoat", "FleeingGoat"),
			(Get<StagController>("StagController").InstantiateAnimals, "NormalStag", "FleeingStag")
		};
		foreach (var spawner in spawners) {
			foreach (string kind in new[] { spawner.normal, spawner.fleeing }) {
				AnimalDeathNotifier[] before = Host.Animals();
				spawner.spawn(kind, 40, "Heart");
				// One call's new animals must stand on both points of their species, told apart by
				// the x values 0 and 1.
				Assert.Equal(2, Host.Animals().Except(before).Select(animal => animal.transform.position.x).Distinct().Count());
			}
		}
		GameController game = Get<GameController>("GameController");
		// Forty calls must place the player on both player spawn points, again told apart by x.
		Assert.Equal(2, Enumerable.Range(0, 40).Select(attempt => { game.PrepareLevel(); return Find("Player").transform.position.x; }).Distinct().Count());
	}

	[Fact]
	public void KillSpotShotsClearTheLevelThreeSecondsLater () {
		EnterLevel(1);
		Do("shoot 1 Heart");
		// After the first kill the hit organ and the kill count show, and the killed lion has left
		// the list.
		Assert.Equal("Heart", Text("BodyPartText"));
		Assert.Equal("1", Text("DescriptionLabel"));
		Assert.Single(Host.Animals());
		// Still "shoot 1": the lion that is left has moved up to number 1.
		Do("shoot 1 Heart", "wait 2.5");
		Assert.False(Shown("LevelClearWindow"));
		Do("wait 0.5");
		Assert.True(Shown("LevelClearWindow") && !Shown("MainPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1 Unlocked"));
	}

	[Fact]
	public void ShotElsewhereFailsTheLevelAndStopsTime () {
		EnterLevel(1);
		// A Leg shot fails the mission without killing the second lion, so both stay.
		Do("shoot 2 Leg", "wait 2");
		Assert.True(Shown("LevelFailedWindow"));
		Assert.Equal("You failed to hit the spot...!", Text("LevelFailedText"));
		// At time scale 0 further waits run frames but no game time.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, Host.Animals().Length);
	}

	[Fact]
	public void TimeOverFailsTheLevelAndTakesThePlayerOutOfPlay () {
		EnterLevel(1);
		Do("wait 119");
		// After 119 s of waiting the player is still in play; one second more runs the clock out
		// and clears the tag.
		Assert.Equal("Player", Find("Player").tag);
		Do("wait 1");
		Assert.Equal(string.Empty, Find("Player").tag);
		Assert.Equal(0, Get<CharacterController>("Player").height);
		Do("wait 2");
		Assert.Equal("You ran out of time...!", Text("LevelFailedText"));
		Assert.Equal(0, Time.timeScale);
		// The level fails once: no failure keeps starting while the window shows.
		Do("wait 5");
		// No GameController coroutine may be left running once the failure window shows.
		Assert.DoesNotContain(Engine.coroutines, routine => routine.owner is GameController);
	}

	[Fact]
	public void PlayerKilledShowsTheKilledText () {
		EnterLevel(1);
		Do("die", "wait 2");
		Assert.True(Shown("LevelFailedWindow"));
		Assert.Equal("You were Killed...!", Text("LevelFailedText"));
	}

	[Fact]
	public void AfterALevelProceedRetryAndMainMenuGoOn () {
		EnterLevel(1);
		Do("shoot 1 Heart", "shoot 1 Heart", "wait 3", "click Proceed");
		Assert.Equal(2, LoadXMLDataNew.ActualLevel);
		// Level 2's animals in spawn order: two wolves, a bear and a fleeing zebra.
		Assert.Equal(new[] { "NormalWolf(Clone)", "NormalWolf(Clone)", "NormalBear(Clone)", "FleeingZebra(Clone)" }, Host.Animals().Select(animal => animal.name));
		Assert.Equal("02:30", Text("GameModeLabel"));
		// A Leg shot on the first wolf fails, and Retry restarts the level with all four animals
		// and time running.
		Do("shoot 1 Leg", "wait 2", "click Retry");
		Assert.True(Shown("MainPanel") && !Shown("LevelFailedWindow"));
		Assert.Equal(4, Host.Animals().Length);
		Assert.Equal(1, Time.timeScale);
		Do("key escape");
		Assert.Equal("SelectionMenu", Application.loadedLevelName);
		Do("click Level1", "die", "wait 2", "click MainMenu");
		Assert.Equal("SelectionMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Do("click Level1", "shoot 1 Heart", "shoot 1 Heart", "wait 3", "click MainMenu");
		Assert.Equal("SelectionMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ArcadeWavesNeedMoreKillsUpToWaveTen () {
		EnterLevel(1);
		LevelController levels = Get<LevelController>("LevelController");
		EnemyDeathController enemies = Get<EnemyDeathController>("EnemyDeathController");
		int[] needed = { 4, 7, 9, 11, 13, 15, 17, 19, 21, 23 };
		// From a reset wave, each SetCurrentLevel sets the kills that wave needs and IncrementWave
		// moves to the next.
		levels.ResetWaveNumber();
		foreach (int kills in needed) {
			levels.SetCurrentLevel();
			Assert.Equal(kills, enemies.NoOfEnemiesToKill);
			levels.IncrementWave();
		}
		Assert.Equal(10, levels.GetWaveNumber());
		Get<GameController>("GameController").GamePlayMode = GameController.GameMode.Arcade;
		// In Arcade mode the description shows kills against the 23 that the last wave set.
		Do("shoot 1 Heart");
		Assert.Equal("1 / 23", Text("DescriptionLabel"));
	}

	[Fact]
	public void KillsCountOnlyForSpeciesWithTargetsLeft () {
		PlayerPrefs.SetInt("Level 1 Unlocked", 1);
		EnterLevel(2);
		// A lion kill is reported before any shot, in a level whose animals hold no lions.
		Get<LevelController>("LevelController").AnimalKilled("Lion");
		Do("shoot 1 Head", "shoot 1 Head", "wait 3");
		Assert.Equal(1, LevelModel.Instance.CurrentKilledAnimals);
		Assert.False(Shown("LevelClearWindow"));
		Do("shoot 1 Heart", "wait 3");
		Assert.True(Shown("LevelClearWindow"));
	}

	[Fact]
	public void LevelClearsOnlyOnTheExactTotal () {
		EnterLevel(1);
		LevelController levels = Get<LevelController>("LevelController");
		// Three is more than the two lions that level 1 needs, so the level doesn't clear; the
		// exact two does.
		LevelModel.Instance.CurrentKilledAnimals = 3;
		levels.CheckLevelStatus();
		Do("wait 3");
		Assert.False(Shown("LevelClearWindow"));
		LevelModel.Instance.CurrentKilledAnimals = 2;
		levels.CheckLevelStatus();
		Do("wait 3");
		Assert.True(Shown("LevelClearWindow"));
	}

	[Fact]
	public void LevelLeftMidwayCanBeClearedWhenChosenAgain () {
		EnterLevel(1);
		// Leaving the level and choosing it again has to start its count anew.
		Do("key escape", "click Level1", "shoot 1 Heart", "shoot 1 Heart", "wait 3");
		Assert.True(Shown("LevelClearWindow"));
	}

	[Fact]
	public void UnknownFailureCauseShowsNoWindowAndLeavesTimeRunning () {
		EnterLevel(1);
		GameController game = Get<GameController>("GameController");
		// Started directly, since the die command only passes PlayerKilled.
		game.StartCoroutine(game.LevelFailed("Drowned"));
		Do("wait 2");
		Assert.False(Shown("LevelFailedWindow"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, LevelModel.Instance.TargetLions);
	}

	[Fact]
	public void ClearAndFailedWindowsExcludeEachOther () {
		EnterLevel(1);
		// A die after the clear window must not bring up the failure window, nor the reverse
		// below.
		Do("shoot 1 Heart", "shoot 1 Heart", "wait 3", "die", "wait 2");
		Assert.True(Shown("LevelClearWindow") && !Shown("LevelFailedWindow"));
		Do("click MainMenu", "click Level1", "die", "wait 2");
		Get<GUIController>("GUIController").ShowLevelClearWindow();
		Assert.True(Shown("LevelFailedWindow") && !Shown("LevelClearWindow"));
	}

	[Fact]
	public void SettingsOtherThanZeroOrOneLeaveTheSceneAsItIs () {
		// Only 0 and 1 change the scene, so 2 leaves music and UI sounds on.
		PlayerPrefs.SetInt("EnableMusic", 2);
		PlayerPrefs.SetInt("EnableSounds", 2);
		Do("click Play", "click Play");
		Assert.True(Find("BackgroundMusic").activeSelf);
		Assert.All(UISounds(), sound => Assert.True(sound.enabled));
		// Set by hand to check that loading the level leaves the pause alone for a setting of 2.
		AudioListener.pause = true;
		Do("click Rifle", "click Level1");
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void LevelNumberOutsideAByteFailsToLoad () {
		XmlSerializer serializer = new XmlSerializer(typeof(GameData));
		// 256 is one more than the largest byte, so XmlSerializer can't read it and reports the
		// error as an InvalidOperationException.
		string xml = "<GameData><Maps><level><LevelTime>256</LevelTime></level></Maps></GameData>";
		Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(new StringReader(xml)));
	}

	[Fact]
	public void QuittingFromAnyScreenDeletesTheSettings () {
		Do("click Play", "click Play");
		PlayerPrefs.SetInt("EnableMusic", 1);
		PlayerPrefs.SetInt("EnableSounds", 0);
		// Called directly on the gun selection scene, with no frames after it.
		Application.Quit();
		Assert.False(PlayerPrefs.HasKey("EnableMusic") || PlayerPrefs.HasKey("EnableSounds"));
	}
}
