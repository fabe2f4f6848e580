/*
 * Tests that drive the program through text commands given to Program.Run (click, frames, key,
 * shoot, ram, inspect), then check the scene objects, PlayerPrefs and what gets printed. Each test
 * starts from cleared PlayerPrefs, a time scale of 1 and a fresh Program.Start, so it sees the
 * menu scene as a new player would. The tests share static Unity state, Console output and the
 * static printed writer, which is why parallel runs are turned off. Launch runs the program in its
 * own dotnet process inside a directory, so stored choices can be checked across two launches.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of shared/JOBS.md, run on the start's scenes as a player would.
public class Jobs
{
	/// <summary>
	/// xUnit builds a new instance for every fact, so this reset runs before each test; a test that
	/// ends paused would otherwise leave Time.timeScale at 0 for the next one.
	/// </summary>
	public Jobs()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Program.Start();
	}

	/// <summary>
	/// Looks among every Transform found for the first exact name match and returns null if there
	/// is none, so Shown means an object of that name can be found right now.
	/// </summary>
	static GameObject Get(string name) => Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;
	static bool Shown(string name) => Get(name) != null;
	/// <summary>
	/// Throws if the object is missing or has no TextMeshProUGUI.
	/// </summary>
	static string Text(string name) => Get(name).GetComponent<TextMeshProUGUI>().text;
	/// <summary>
	/// Null until the Game scene has loaded, which is what J3 waits for.
	/// </summary>
	static GameLogic Logic => Object.FindObjectOfType<GameLogic>();

	// Types the lines; returns what they print. What is printed after it goes to printed too.
	static StringWriter printed;

	/// <summary>
	/// A fresh StringWriter per call means the result holds only this call's output; printed stays
	/// installed afterwards, so output from later direct calls collects in it too.
	/// </summary>
	static string Run(params string[] lines)
	{
		Console.SetOut(printed = new StringWriter());
		Array.ForEach(lines, Program.Run);
		return printed.ToString();
	}

	/// <summary>
	/// Leaves the menu, gives the loading four frames (J3 shows two are not enough), then starts
	/// play from the round's Welcome state.
	/// </summary>
	static void Play() => Run("click InitLogic.StartGame", "frames 4", "click GameLogic.StartGame");

	// A run of the start in its own process, in dir, with typed input.
	static string Launch(string dir, string input)
	{
		using Process process = Process.Start(new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
			{ WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true });
		// Closing stdin marks the end of input for the child; ReadToEnd returns once its output
		// stream closes.
		process.StandardInput.Write(input);
		process.StandardInput.Close();
		return process.StandardOutput.ReadToEnd();
	}

	[Fact]
	public void J1_MenuOpensWithStatsAndTerms()
	{
		Assert.True(Shown("mainCnt") && Shown("termsCnt") && !Shown("loadingOverlayCnt") && !Shown("quitCnt"));
		Assert.True(Application.targetFrameRate == 60 && !Input.gyro.enabled);
		PlayerPrefs.SetInt("Player_HitTrashCans", 4);
		PlayerPrefs.SetInt("termsAccepted", 1);
		// Restarting after writing the prefs makes the menu read the stored values, and
		// termsAccepted of 1 keeps the terms panel hidden.
		Program.Start();
		Assert.Contains("<color=#3588a3>Hit 4 Trash cans</color>", Text("statsLbl"));
		Assert.False(Shown("termsCnt"));
	}

	[Fact]
	public void J2_J13_J17_J19_StoredChoicesAndStatsSurviveARestart()
	{
		// Both launches share this directory, so whatever the first launch stores is read by the
		// second.
		string dir = Directory.CreateTempSubdirectory().FullName;
		string ads = "click InHouseAds.ShowInHouseAds\n";
		// The third ShowInHouseAds call opens the ad so it can be accepted; the run also kills one
		// civilian and one target and accepts the rate prompt.
		Launch(dir, "click InitLogic.TermsYesBtnPressed\n" + ads + ads + ads + "click InHouseAds.InHouseAdsYesCallback\n"
			+ "click InitLogic.StartGame\nframes 4\nshoot Civilian\nshoot Person(Clone)\nclick RateGame.RateYesCallback\n");
		// The second launch repeats the three ad calls and plays again; neither the ad, the terms
		// nor the rate prompt may come back.
		string second = Launch(dir, ads + ads + ads + "click InitLogic.StartGame\nframes 4\nclick GameLogic.StartGame\nshoot Person(Clone)\n");
		Assert.Contains("Killed 1 Targets</color> | <color=red>Killed 1 Civilians", second);
		Assert.DoesNotContain("termsCnt", second);
		Assert.DoesNotContain("InHouseAdsCtn", second);
		Assert.Contains("Killed Mobster!", second);
		Assert.DoesNotContain("RateGameCtn", second);
	}

	[Fact]
	public void J3_StartGameLoadsTheRoundBehindAProgressBar()
	{
		Run("click InitLogic.StartGame");
		Assert.True(!Shown("mainCnt") && Shown("loadingOverlayCnt"));
		// After two frames the progress bar stands at 0.9, not yet full.
		Assert.Contains("progressBar fill 0.9\n", Run("frames 2"));
		Run("frames");
		Assert.NotNull(Logic);
	}

	[Fact]
	public void J4_RateFromTheMenuOpensTheMarket() =>
		Assert.Contains("OpenURL: market://details?id=at.dalrolor.gta", Run("click InitLogic.RateGame"));

	[Fact]
	public void J5_QuitDialog()
	{
		Run("key Escape");
		Assert.True(Shown("quitCnt"));
		Run("click InitLogic.DontQuitGame");
		Assert.False(Shown("quitCnt"));
		Run("click InitLogic.QuitGame");
		Assert.True(Program.quit);
	}

	[Fact]
	public void J6_RoundSetUpPlacesPeopleAtShuffledPoints()
	{
		Run("click InitLogic.StartGame", "frames 4");
		Assert.Equal(GameLogic.GameState.Welcome, Logic.gameState);
		Assert.Empty(Object.FindObjectsOfType<SpawnPoint>());
		// Nine people are placed and every SpawnPoint is used up.
		Assert.Equal(9, People());

		UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
		// With five targets there are too few points, so a warning is logged and 10 people appear
		// instead of 9.
		Logic.targetsAmount = 5;
		Assert.Contains("Not enough spawnpoints", Run("frames"));
		Assert.Equal(10, People());
		int People() => Object.FindObjectsOfType<Health>().Count(h => h.name == "Person(Clone)");
	}

	[Fact]
	public void J7_J8_PlayPauseAndResume()
	{
		Play();
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Equal("0 / 2", Text("targetsLbl"));
		// At 60 frames a second, 60 frames is one second of play, shown as 0:01.
		Run("frames 60");
		Assert.Equal("0:01", Text("timeLbl"));
		Run("key Escape");
		Assert.True(Time.timeScale == 0 && Shown("pausedCnt") && !Shown("playingCnt"));
		Run("click GameLogic.ToGame");
		Assert.True(Time.timeScale == 1 && Shown("playingCnt"));
	}

	[Fact]
	public void J9_ShotTargetGoesRagdollAndCounts()
	{
		Play();
		GameObject body = Get("Person(Clone)");
		Run("shoot Person(Clone)");
		// A shot target turns into a ragdoll: the root body goes kinematic and its collider
		// becomes a trigger, while every child bone gets live physics and an enabled collider.
		Assert.True(body.GetComponent<Rigidbody>().isKinematic && body.GetComponent<Collider>().isTrigger && body.GetComponent<AudioSource>().isPlaying);
		Assert.False(body.GetComponent<Animator>().enabled || body.GetComponent<ThirdPersonCharacter>().enabled || body.GetComponent<AICharacterControl>());
		Assert.Null(body.GetComponent<UnityEngine.AI.NavMeshAgent>());
		Assert.All(body.transform.Cast<Transform>(), bone => Assert.False(bone.GetComponent<Rigidbody>().isKinematic || !bone.GetComponent<Collider>().enabled));
		Assert.True(PlayerPrefs.GetInt("Player_Killed_Targets") == 1 && Text("ingameMessageLbl") == "Killed Mobster!");
		Run("frames 36");
		// After 36 frames the blood is gone; after 600 frames in all (10 s at 60 fps) the body is
		// destroyed, which Unity's bool conversion reports as false.
		Assert.False(Shown("Blood(Clone)"));
		Run("frames 564");
		Assert.False(body);
	}

	[Fact]
	public void J10_RoundIsWonThreeSecondsAfterTheLastTarget()
	{
		Play();
		// A corpse and an object without Health count nothing.
		Run("shoot Civilian", "shoot Civilian", "shoot Bench", "ram TrashCan 3", "shoot Person(Clone)", "shoot Person(Clone) 2", "frames 170");
		// 170 frames is just under the three seconds (180 frames) after the last kill, so play
		// goes on; 20 more frames pass that mark.
		Assert.Equal(GameLogic.GameState.Playing, Logic.gameState);
		Run("frames 20");
		Assert.True(Shown("successCnt"));
		Assert.Matches(@"^Time 0:03\n.*Killed 2 Targets.*\n.*Killed 1 Civilians.*\n.*Hit 0 Traffic lights.*\n.*Hit 1 Trash cans", Text("successStatsLbl"));
	}

	[Fact]
	public void J11_RammingDestructibles()
	{
		Play();
		// A second ram of the same light adds no count; a trash can rammed at 1.5 stays kinematic
		// and uncounted, while 3 in J10 counts it.
		Run("ram StreetLight 5", "ram StreetLight 5", "ram TrashCan 1.5", "ram Bench 5");
		Assert.Equal(1, PlayerPrefs.GetInt("Player_HitTrafficLights"));
		Assert.Equal(2, Get("StreetLight").GetComponent<Rigidbody>().velocity.z, 3);
		Assert.True(Get("TrashCan").GetComponent<Rigidbody>().isKinematic && PlayerPrefs.GetInt("Player_HitTrashCans") == 0);
		Assert.False(Get("Bench").GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void J12_J15_BackToTheMenuShowsNewTotals()
	{
		Play();
		Run("shoot Person(Clone)", "key Escape", "click GameLogic.ToMainMenu");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Killed 1 Targets", Text("statsLbl"));
		// Going back to the menu must not create a second DontDestroy object.
		Assert.Single(Object.FindObjectsOfType<DontDestroy>());
	}

	[Fact]
	public void J13_RatePrompt()
	{
		Play();
		// Declining hides the prompt for the moment; it comes back at the next kill, and once
		// accepted it never shows again.
		Run("shoot Person(Clone)", "click RateGame.RateNoCallback");
		Assert.False(Shown("RateGameCtn"));
		Run("shoot Person(Clone) 2");
		Assert.True(Shown("RateGameCtn"));
		Assert.Contains("OpenURL: " + Config.RATE_LINK, Run("click RateGame.RateYesCallback"));
		Run("shoot Person(Clone) 3");
		Assert.False(Shown("RateGameCtn"));
	}

	[Fact]
	public void J14_FpsCounter()
	{
		Run("frames 20");
		// Allows one frame of rounding below the 60 fps target.
		Assert.Matches("^(59|60) FPS$", Text("FPS"));
		// Without a TextMeshProUGUI the counter logs an error and disables itself.
		HUDFPS bare = new GameObject("bare").AddComponent<HUDFPS>();
		Assert.Contains("needs a TextMeshProUGUI", Run("frames"));
		Assert.False(bare.enabled);
	}

	[Fact]
	public void J16_WeaponShootsOnce()
	{
		Play();
		Weapon weapon = Object.FindObjectOfType<Weapon>();
		AudioSource sound = weapon.GetComponent<AudioSource>();
		weapon.StartShooting();
		Assert.True(Shown("Muzzle") && sound.isPlaying);
		sound.Stop();
		// A second StartShooting while shooting must not replay the sound.
		weapon.StartShooting();
		Assert.False(sound.isPlaying);
		weapon.StopShooting();
		Assert.False(Shown("Muzzle") || sound.isPlaying);
	}

	[Fact]
	public void J17_LifetimeStatsAdd()
	{
		Config.UpdatePlayerPref(Config.PPKey_KilledTargets, 2);
		// Adds to the stored totals: 2 + 1 = 3 targets; the fourth argument goes to trash cans.
		Config.UpdatePlayerPrefs(1, 2, 3, 4);
		Assert.Equal(3, PlayerPrefs.GetInt(Config.PPKey_KilledTargets));
		Assert.Equal(4, PlayerPrefs.GetInt(Config.PPKey_HitTrashCans));
	}

	[Fact]
	public void J18_InterstitialAtFirstReadyAdAndEachRound()
	{
		string output = Launch(Directory.CreateTempSubdirectory().FullName,
			"frames 3\nclick InitLogic.StartGame\nframes 4\nclick GameLogic.ToMainMenu\nframes 3\nclick InitLogic.StartGame\nframes 4\n");
		// Three interstitials: one when the first ad is ready and one for each of the two rounds.
		Assert.Equal(3, output.Split("interstitial shown").Length - 1);
		Assert.Single(output.Split("Run once!").Skip(1));
		// An empty Run just installs a fresh printed writer, so the ad helper's message from the
		// two direct calls lands there.
		Run();
		MA.AdHelper.instance.ShowInterstitial();
		MA.AdHelper.instance.ShowInterstitial();
		Assert.Contains("No interstitial available", printed.ToString());
	}

	[Fact]
	public void J19_InHouseAdEveryThirdCallUntilAccepted()
	{
		InHouseAds ads = Object.FindObjectOfType<InHouseAds>();
		string show = "click InHouseAds.ShowInHouseAds";
		bool Open() => Shown("InHouseAdsCtn");
		// Only every third call opens the ad.
		Run(show, show);
		Assert.False(Open());
		Run(show);
		Assert.True(Open());
		Run("key Escape");
		Assert.False(Open());
		Run(show, show, show);
		Assert.Contains("OpenURL: " + ads.URL, Run("click InHouseAds.InHouseAdsYesCallback"));
		// After acceptance, the STOP_IF_CLICKED_ONCE flag keeps it closed; clearing the flag lets
		// every third call open it again.
		Run(show, show, show);
		Assert.False(Open());
		ads.STOP_IF_CLICKED_ONCE = false;
		Run(show, show, show);
		Assert.True(Open());
		Run("click InHouseAds.InHouseAdsNoCallback");
		Assert.False(Open());
	}

	[Fact]
	public void J20_InspectorDrawsTheAttributes()
	{
		// Brackets mark the selected value, and enum options are listed by name, not by declared
		// order.
		string shown = Run("inspect AttributeExamples Test", "inspect AttributeExamples t_TestEnumOption3", "inspect AttributeExamples");
		Assert.Contains("sceneName: [Init] | Game\n  sceneName2: Init | Game | [Test]", shown);
		Assert.Contains("selectable label: Test selection", shown);
		Assert.Contains("testEnum: f_TestEnumOption2 | [t_TestEnumOption3] | x_TestEnumOption4 | z_TestEnumOption1", shown);
	}
}
