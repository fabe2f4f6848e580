// The start: plays Unity's part, builds the two scenes and reads typed commands (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from text: each command runs frames or calls game code directly, and each one
/// ends by printing the scene, clock and visible Canvas tree.
/// </summary>
public static class Program
{
	/// <summary>
	/// Set only by the Application.quitting handler; Main checks it before reading each line, so
	/// input stops after the command that quit.
	/// </summary>
	public static bool quit;

	static Program()
	{
		// Layer 8 is the one BuildGame gives the target template, so a name lookup of Targets
		// finds those people.
		LayerMask.layers["Targets"] = 8;
		// Only the scene drawer reads this list; Test is disabled, so a field limited to enabled
		// scenes offers just Init and Game.
		EditorBuildSettings.scenes = new[]
		{
			new EditorBuildSettingsScene("Assets/Scenes/Init.unity", true),
			new EditorBuildSettingsScene("Assets/Scenes/Game.unity", true),
			new EditorBuildSettingsScene("Assets/Scenes/Test.unity", false),
		};
		// Registration order sets build indexes, Init 0 and Game 1, which loads by index such as
		// LoadSceneAsync(1) rely on.
		Engine.AddScene("Init", BuildInit);
		Engine.AddScene("Game", BuildGame);
		Application.quitting += () => quit = true;
	}

	public static void Main()
	{
		Start();
		for (string line; !quit && (line = Console.ReadLine()) != null;)
			Run(line);
		// When input simply ends, quitting here still saves PlayerPrefs and raises the quitting
		// event.
		if (!quit) Application.Quit();
	}

	public static void Start()
	{
		// Clearing quit lets Start run again after an earlier quit.
		quit = false;
		// Init is built at once; the frame that follows runs the first Start and Update calls and
		// prints the status.
		SceneManager.LoadScene("Init");
		Run("frames");
	}

	public static void Run(string line)
	{
		// Runs of spaces collapse, so the second word is the name or count; a one-word line leaves
		// name null.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.ElementAtOrDefault(1);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "frames":
					// No count means one frame; zero or a negative count runs none, and a
					// non-number throws and is reported below.
					for (int i = int.Parse(name ?? "1"); i > 0; i--) Engine.Frame();
					break;
				case "key":
					// The key counts as pressed only in the next frame, since Frame clears the
					// pressed set at its end; a missing or unknown key name throws.
					Engine.Press(Enum.Parse<KeyCode>(name));
					Engine.Frame();
					break;
				case "click":
					Click(name);
					Engine.Frame();
					break;
				case "shoot":
					// The optional third word picks the nth active object of that name, so shoot
					// Civilian 2 hits the second civilian; the kill goes to GameLogic with the
					// person's own position and an upward direction.
					GameObject person = Find(name, int.Parse(words.ElementAtOrDefault(2) ?? "1"));
					Weapon weapon = Object.FindObjectOfType<Weapon>();
					weapon.StartShooting();
					GameLogic.instance.KillHuman(person, person.transform.position, Vector3.up);
					weapon.StopShooting();
					Engine.Frame();
					break;
				case "ram":
					GameObject hit = Find(name, 1);
					Rigidbody car = Find("Car", 1).GetComponent<Rigidbody>();
					// The speed word is required and parsed with the invariant culture, so 12.5
					// always uses a dot; the impulse is velocity times mass, so speed 10 with mass
					// 1000 gives (0, 0, 10000).
					car.velocity = new Vector3(0, 0, float.Parse(words[2], CultureInfo.InvariantCulture));
					GameLogic.instance.HitDestructible(hit, car, hit.transform.position, car.velocity * car.mass);
					Engine.Frame();
					break;
				case "inspect":
					// The optional third word is the popup choice that the inspector's drawers
					// apply.
					Inspector.Show(Find(name, 1), words.ElementAtOrDefault(2));
					break;
				case "prefs":
					foreach (string key in new[] { Config.PPKey_KilledTargets, Config.PPKey_KilledCivilians, Config.PPKey_HitTrafficLights,
						Config.PPKey_HitTrashCans, "termsAccepted", "GameRated", "InHouseAdOfferAccepted" })
						Console.WriteLine(key + " = " + PlayerPrefs.GetInt(key, 0));
					break;
				default:
					throw new ArgumentException("unknown command; try frames, key, click, shoot, ram, inspect or prefs");
			}
		}
		catch (Exception e)
		{
			// Methods called through reflection wrap their exception in an inner one, and that
			// inner message is printed instead.
			Console.WriteLine("! " + line + ": " + (e.InnerException ?? e).Message);
		}
		// Status prints even after a failed command.
		Status();
	}

	/// <summary>
	/// Takes Type.Method, finds a public parameterless method on a type from the game's assembly,
	/// and calls it statically or on the first active component of that type, as a UI button would.
	/// </summary>
	static void Click(string button)
	{
		string[] parts = button.Split('.');
		Type type = typeof(GameLogic).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
		MethodInfo method = type.GetMethod(parts[1], Type.EmptyTypes) ?? throw new ArgumentException("no button " + button);
		object target = method.IsStatic ? null : Object.FindObjectsOfType(type).FirstOrDefault() ?? throw new ArgumentException("no active " + parts[0]);
		method.Invoke(target, null);
	}

	/// <summary>
	/// nth counts from 1 over active objects in creation order; an unknown name or too large an nth
	/// throws.
	/// </summary>
	static GameObject Find(string name, int nth) =>
		Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ElementAtOrDefault(nth - 1)?.gameObject
		?? throw new ArgumentException("no active object " + name + " #" + nth);

	static void Status()
	{
		Console.WriteLine($"[{SceneManager.GetActiveScene().name}] frame {Time.frameCount} time {Time.time:0.00} timeScale {Time.timeScale} cursor {Cursor.lockState}");
		Transform canvas = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "Canvas");
		// Only the first active object named Canvas is listed; a scene without one prints just the
		// status line.
		if (canvas) List(canvas, "  ");
	}

	static void List(Transform parent, string indent)
	{
		foreach (Transform child in parent)
		{
			// An inactive child is skipped together with its whole subtree.
			if (!child.gameObject.activeSelf) continue;
			TextMeshProUGUI label = child.GetComponent<TextMeshProUGUI>();
			Image image = child.GetComponent<Image>();
			// Line breaks in a label become | so each object stays on one output line; images add
			// their fill amount.
			Console.WriteLine(indent + child.name + (label ? ": " + label.text.Replace("\n", " | ") : "") + (image ? " fill " + image.fillAmount : ""));
			List(child, indent + "  ");
		}
	}

	/// <summary>
	/// The parent is set before SetActive, so activation is judged with the parent's state; inside
	/// a scene build, Awake waits until the build ends.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	static TextMeshProUGUI Label(string name, GameObject parent) => Make(name, parent).AddComponent<TextMeshProUGUI>();

	static void BuildInit()
	{
		GameObject canvas = Make("Canvas");
		InitLogic logic = Make("InitLogic").AddComponent<InitLogic>();
		logic.mainCnt = Make("mainCnt", canvas);
		logic.statsLbl = Label("statsLbl", logic.mainCnt);
		logic.loadingOverlayCnt = Make("loadingOverlayCnt", canvas);
		logic.progressBar = Make("progressBar", logic.loadingOverlayCnt).AddComponent<Image>();
		logic.quitCnt = Make("quitCnt", canvas);
		// The terms panel and the in-house ad container start inactive.
		logic.termsCnt = Make("termsCnt", canvas, false);
		InHouseAds inHouseAds = logic.gameObject.AddComponent<InHouseAds>();
		inHouseAds.InHouseAdsCtn = Make("InHouseAdsCtn", canvas, false);
		Label("FPS", canvas).gameObject.AddComponent<HUDFPS>();
		Make("VungleInit").AddComponent<VungleInit>();
		Make("DontDestroy").AddComponent<DontDestroy>();
		GameObject examples = Make("AttributeExamples");
		examples.AddComponent<SceneNameExample>();
		examples.AddComponent<SelectableLabelExample>();
		examples.AddComponent<SortedEnumPopupExample>();
	}

	/// <summary>
	/// Spine and Head start kinematic with colliders off, the held state that
	/// Util.SetRagdollActive(false) gives; that call never touches the root's own Rigidbody and
	/// Collider.
	/// </summary>
	static GameObject Person(string name, int layer, GameObject parent)
	{
		GameObject person = Make(name, parent);
		person.layer = layer;
		person.AddComponent<Health>();
		person.AddComponent<Rigidbody>();
		person.AddComponent<Collider>();
		person.AddComponent<Animator>();
		person.AddComponent<AudioSource>();
		person.AddComponent<AICharacterControl>();
		person.AddComponent<UnityEngine.AI.NavMeshAgent>();
		person.AddComponent<ThirdPersonCharacter>();
		foreach (string bone in new[] { "Spine", "Head" })
		{
			GameObject boneObject = Make(bone, person);
			boneObject.AddComponent<Rigidbody>().isKinematic = true;
			boneObject.AddComponent<Collider>().enabled = false;
		}
		return person;
	}

	/// <summary>
	/// All three destructibles are kinematic with mass 50; Bench is built without Health.
	/// </summary>
	static GameObject Destructible(string name, string tag, bool withHealth)
	{
		GameObject thing = Make(name);
		thing.tag = tag;
		Rigidbody body = thing.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.mass = 50;
		if (withHealth) thing.AddComponent<Health>();
		return thing;
	}

	static void BuildGame()
	{
		GameObject canvas = Make("Canvas");
		GameUI ui = canvas.AddComponent<GameUI>();
		ui.welcomeCnt = Make("welcomeCnt", canvas);
		ui.playingCnt = Make("playingCnt", canvas);
		ui.targetsLbl = Label("targetsLbl", ui.playingCnt);
		ui.timeLbl = Label("timeLbl", ui.playingCnt);
		ui.ingameMessageLbl = Label("ingameMessageLbl", ui.playingCnt);
		ui.pausedCnt = Make("pausedCnt", canvas);
		ui.successCnt = Make("successCnt", canvas);
		ui.successStatsLbl = Label("successStatsLbl", ui.successCnt);
		Make("RateGame").AddComponent<RateGame>().RateGameCtn = Make("RateGameCtn", canvas, false);
		Label("FPS", canvas).gameObject.AddComponent<HUDFPS>();

		// The template parent is inactive, so the Person and Blood templates are never found or
		// updated; clones get no parent and keep their own active flag, so they are live.
		GameObject prefabs = Make("Prefabs", null, false);
		GameLogic logic = Make("GameLogic").AddComponent<GameLogic>();
		logic.targetsAmount = 2;
		logic.targetPrefab = Person("Person", 8, prefabs);
		logic.bloodPrefab = Make("Blood", prefabs);
		logic.gameLogicUi = ui;
		logic.deathSoundClips = new[] { new AudioClip { name = "Death1" }, new AudioClip { name = "Death2" } };
		for (int i = 0; i < 10; i++)
			Make("SpawnPoint").AddComponent<SpawnPoint>().transform.position = new Vector3(i * 5, 0, 0);
		// Both civilians share one name and sit on layer 0, not the target layer.
		Person("Civilian", 0, null);
		Person("Civilian", 0, null);

		GameObject player = Make("Player");
		player.AddComponent<AudioSource>().clip = new AudioClip { name = "Shot" };
		player.AddComponent<Weapon>().muzzle = Make("Muzzle", player, false);
		// This mass of 1000 feeds the ram impulse.
		Make("Car").AddComponent<Rigidbody>().mass = 1000;
		Destructible("StreetLight", "Destructible_StreetLight", true);
		Destructible("TrashCan", "Destructible_TrashCan", true);
		Destructible("Bench", "Destructible", false);
		Make("VungleShow").AddComponent<VungleShow>();
	}
}
