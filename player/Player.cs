// The player: does the engine's part for the game. It builds the game's scene in code from the real
// classes of src/, as the scene file would set them, runs it frame by frame, and takes the player's
// input as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	/// <summary>
	/// Each Engine.Step advances game time by this much, so commands turn seconds into frames at 30
	/// a second: "wait 2" runs 60 frames.
	/// </summary>
	public const float FrameTime = 1f / 30;

	/// <summary>
	/// BuildScene makes this inactive, and only the constructor switches it on, once every
	/// reference below has been set.
	/// </summary>
	public GameObject root;
	public ApplicationStateMachine stateMachine;
	public HomePanel homePanel;
	public CreditsPanel creditsPanel;
	public FTUEPanel ftuePanel;
	public GameplayPanel gameplayPanel;
	public PausedPanel pausedPanel;
	public GameoverPanel gameoverPanel;
	public PersonManager personManager;
	public SweatManager sweatManager;
	public Animator mainDoor;
	public Transform mainCamera;

	/// <summary>Resets the engine, then loads the scene with its PlayerPrefs kept in prefsPath.</summary>
	public Player(string prefsPath)
	{
		// Engine.Reset clears the static world, including PlayerPrefs' path and cached values, so
		// the path has to be set after it; a path set before the reset would be wiped.
		Engine.Reset();
		PlayerPrefs.path = prefsPath;
		BuildScene();
		root.SetActive(true);
		// One frame runs here so that the scene's Start and first Update calls happen before the
		// first Screen is shown.
		Engine.Step(FrameTime);
	}

	/// <summary>
	/// Each call makes a fresh GameObject with the given name and parent, so names can repeat
	/// across panels (there are three closeButtons); "press" tells them apart by visibility.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static GameObject Child(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Writes a field that the scripts keep private, by reflection; if no instance field has that
	/// name, GetField returns null and the call throws, so the scene cannot be built.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// Takes time,value pairs, and integer division drops an odd last number; Curve(-1, 0, 0, 1, 1,
	/// 0) gives keys (-1,0), (0,1) and (1,0): 1 at time 0, falling to 0 at either end.
	/// </summary>
	static AnimationCurve Curve(params float[] timesAndValues)
	{
		var keys = new Keyframe[timesAndValues.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1]);
		return new AnimationCurve(keys);
	}

	static GuiButton Button(string name, Transform parent) { return Add<GuiButton>(name, parent); }

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The GameObject takes the panel type's name, and index is the panel's number; BuildGui
	/// numbers the panels 0 to 5 in the order it creates them.
	/// </summary>
	static T Panel<T>(Transform parent, int index) where T : GuiPanel
	{
		T panel = Add<T>(typeof(T).Name, parent);
		panel.index = index;
		return panel;
	}

	/// <summary>
	/// Makes a template person under the given holder, facing the way it is designed to look.
	/// </summary>
	static GameObject Person(Transform holder, string name, LookDirection look)
	{
		PersonController person = Add<PersonController>(name, holder);
		person.name = name;
		person.DesignedLookDirection = look;
		return person.gameObject;
	}

	/// <summary>Builds the whole scene under an inactive root, every field set.</summary>
	public void BuildScene()
	{
		root = new GameObject("Scene");
		// Kept inactive while it is wired; the constructor activates it.
		root.SetActive(false);
		Transform r = root.transform;

		Add<Data>("Data", r).runtime = new RuntimeData();
		Add<Flurry>("Flurry", r);
		Add<DefaultMobileSettings>("DefaultMobileSettings", r);

		Camera camera = Add<Camera>("Main Camera", r);
		mainCamera = camera.transform;
		CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
		cameraController.positions = new[] { new Vector3(-2, 1, -8), new Vector3(0, 1, -10), new Vector3(2, 1, -8) };
		cameraController.panCurve = Curve(-1, 0, 0, 1, 1, 0);
		cameraController.zoomCurve = Curve(-1, 0, 0, 1, 1, 0);

		InputManager inputManager = Add<InputManager>("InputManager", r);
		// Rects are (x, y, width, height) in 0 to 1 screen units: the left area covers x from 0 to
		// 0.5 and the right area from 0.5 to 1, each at full height.
		inputManager.leftAreaRect = new Rect(0, 0, 0.5f, 1);
		inputManager.rightAreaRect = new Rect(0.5f, 0, 0.5f, 1);

		PlayerAnimationController playerAnimation = Add<PlayerAnimationController>("Player", r);
		playerAnimation.animator = playerAnimation.gameObject.AddComponent<Animator>();
		playerAnimation.animationCurves = Curve(-1, 0, 0, 1, 1, 0);
		playerAnimation.faceParts = Add<Animator>("FaceParts", playerAnimation.transform);

		EyeController eyes = Add<EyeController>("Eyes", r);
		eyes.animator = eyes.gameObject.AddComponent<Animator>();
		eyes.animationCurves = Curve(-1, 0, 0, 1, 1, 0);

		AdManager adManager = Add<AdManager>("AdManager", r);

		personManager = Add<PersonManager>("PersonManager", r);
		personManager.leftCharacterPlaceHolder = Child("LeftSeat", personManager.transform).transform;
		personManager.rightCharacterPlaceHolder = Child("RightSeat", personManager.transform).transform;
		// Holder for the people templates, kept inactive so the templates stay out of the live
		// scene while PersonManager is given them as prefabs.
		GameObject prefabs = Child("Prefabs", r);
		prefabs.SetActive(false);
		personManager.people = new[]
		{
			new PersonData { name = "Commuter", prefab = Person(prefabs.transform, "Commuter", LookDirection.Right), spawnWeight = 3 },
			new PersonData { name = "Tourist", prefab = Person(prefabs.transform, "Tourist", LookDirection.Left), spawnWeight = 2 },
			new PersonData { name = "Knitter", prefab = Person(prefabs.transform, "Knitter", LookDirection.Left), spawnWeight = 1 },
			new PersonData { name = "Drummer", prefab = Person(prefabs.transform, "Drummer", LookDirection.Right), spawnWeight = 1, minimumPlaysToSee = 3 },
		};

		sweatManager = Add<SweatManager>("SweatManager", r);
		sweatManager.sweatParticles = new[] { Add<ParticleSystem>("SweatLeft", sweatManager.transform), Add<ParticleSystem>("SweatRight", sweatManager.transform) };
		sweatManager.startEmissionRate = 1;

		AudioManager audioManager = Add<AudioManager>("AudioManager", r);

		// ReferenceManager gets the same component instances made above, so scripts that reach a
		// manager through it and scripts that hold a direct field share one object.
		ReferenceManager references = Add<ReferenceManager>("ReferenceManager", r);
		references._cameraController = cameraController;
		references._inputManager = inputManager;
		references._playerAnimationController = playerAnimation;
		references._eyeController = eyes;
		references._adManager = adManager;
		references._personManager = personManager;
		references._sweatManager = sweatManager;
		references._audioManager = audioManager;

		mainDoor = Add<Animator>("MainDoor", r);
		// Handed to the main menu state while inactive.
		GameObject mainDoorCamera = Child("MainDoorCamera", r);
		mainDoorCamera.SetActive(false);

		BuildGui(Add<GuiManager>("GUI", r).transform);
		// The states are built after the GUI because they take the panel fields that BuildGui
		// fills in; in the other order they would get null panels.
		BuildStates(r, mainDoorCamera);
	}

	void BuildGui(Transform gui)
	{
		homePanel = Panel<HomePanel>(gui, 0);
		homePanel.startButton = Button("startButton", homePanel.transform);
		homePanel.creditsButton = Button("creditsButton", homePanel.transform);
		homePanel.highScore = Label("highScore", homePanel.transform, "0000");

		creditsPanel = Panel<CreditsPanel>(gui, 1);
		Label("credits", creditsPanel.transform, "Made by the studio");
		creditsPanel.closeButton = Button("closeButton", creditsPanel.transform);
		// _teamButton is private to CreditsPanel, hence Set.
		Set(creditsPanel, "_teamButton", Button("teamButton", creditsPanel.transform));

		ftuePanel = Panel<FTUEPanel>(gui, 2);
		Label("tutorial", ftuePanel.transform, "Tap left or right to look away. Don't meet their eyes!");

		gameplayPanel = Panel<GameplayPanel>(gui, 3);
		gameplayPanel.scoreLabel = Label("score", gameplayPanel.transform, "0000");
		gameplayPanel.pauseButton = Button("pauseButton", gameplayPanel.transform);
		gameplayPanel.leftDangerSprites = new[] { Add<SpriteRenderer>("LeftDanger", gameplayPanel.transform) };
		gameplayPanel.rightDangerSprites = new[] { Add<SpriteRenderer>("RightDanger", gameplayPanel.transform) };
		// V-shaped: 1 at -1 and at 1, and 0 at time 0.
		gameplayPanel.colorWeightCurve = Curve(-1, 1, 0, 0, 1, 1);
		gameplayPanel.maxAlpha = 1;

		pausedPanel = Panel<PausedPanel>(gui, 4);
		pausedPanel.closeButton = Button("closeButton", pausedPanel.transform);
		pausedPanel.mainMenuButton = Button("mainMenuButton", pausedPanel.transform);
		// Private fields of PausedPanel; the muted and unmuted holders are the labels'
		// GameObjects.
		Set(pausedPanel, "_scoreLabel", Label("highScore", pausedPanel.transform, "0000"));
		Set(pausedPanel, "_muteButton", Button("muteButton", pausedPanel.transform));
		Set(pausedPanel, "_mutedHolder", Label("muted", pausedPanel.transform, "Sound off").gameObject);
		Set(pausedPanel, "_unmutedHolder", Label("unmuted", pausedPanel.transform, "Sound on").gameObject);

		gameoverPanel = Panel<GameoverPanel>(gui, 5);
		gameoverPanel.finalScore = Label("finalScore", gameoverPanel.transform, "Score: ");
		gameoverPanel.randomText = Label("saying", gameoverPanel.transform, string.Empty);
		gameoverPanel.highScore = Label("newHighScore", gameoverPanel.transform, "New high score!").gameObject;
		gameoverPanel.playAgainButton = Button("playAgainButton", gameoverPanel.transform);
		gameoverPanel.closeButton = Button("closeButton", gameoverPanel.transform);
	}

	void BuildStates(Transform r, GameObject mainDoorCamera)
	{
		stateMachine = Add<ApplicationStateMachine>("StateMachine", r);
		// Four states, each starting with an empty targets list.
		foreach (string name in new[] { "MainMenu", "FTUE", "Gameplay", "GameOver" })
			stateMachine.states.Add(new ApplicationState(name) { targets = new List<ApplicationStateBase>() });
		stateMachine.defaultState = 1;
		Transform m = stateMachine.transform;

		MainMenuState mainMenu = Add<MainMenuState>("MainMenuState", m);
		// Each state component names its state by this string, which has to equal one of the names
		// added above.
		mainMenu.stateName = "MainMenu";
		mainMenu.homePanel = homePanel;
		mainMenu.creditsPanel = creditsPanel;
		mainMenu.MainDoor = mainDoor;
		mainMenu.mainDoorCamera = mainDoorCamera;

		FTUEState ftue = Add<FTUEState>("FTUEState", m);
		ftue.stateName = "FTUE";
		ftue.ftuePanel = ftuePanel;

		GameplayState gameplay = Add<GameplayState>("GameplayState", m);
		gameplay.stateName = "Gameplay";
		// A straight line from (0,0) to (1,1).
		gameplay.forceDificultyProgression = Curve(0, 0, 1, 1);
		gameplay.gameplayPanel = gameplayPanel;
		gameplay.pausePanel = pausedPanel;

		GameOverState gameOver = Add<GameOverState>("GameOverState", m);
		gameOver.stateName = "GameOver";
		gameOver.gameoverPanel = gameoverPanel;
		// Resources.Load gives null when Resources/RandomSayings.txt is not beside the program,
		// and the cast keeps that null, so randomSayings is then null.
		gameOver.randomSayings = (TextAsset)Resources.Load("RandomSayings");
	}

	void Run(int frames)
	{
		// Stops early once Application.Quit has run, so no frames are stepped after a quit.
		for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Step(FrameTime);
	}

	/// <summary>Handles one command line and returns the screen after it.</summary>
	public string Do(string command)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so "  press
		// startButton " gives two words.
		string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// A blank line steps no frame and shows the screen again.
		if (words.Length == 0) return Screen();
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames by rounding: "wait 0.5" runs 15 frames, while "wait
				// 0.01" rounds 0.3 down to 0 and runs none. float.Parse follows the current
				// culture.
				Run((int)Math.Round(float.Parse(words[1]) / FrameTime));
				break;
			case "press":
				// Searches inactive objects too, then keeps only a button that is active in the
				// hierarchy and has an enabled collider; among duplicates such as the three
				// closeButtons, the first one that passes is used.
				GuiButton button = Resources.FindObjectsOfTypeAll<GuiButton>().FirstOrDefault(b =>
					b.name == words[1] && b.gameObject.activeInHierarchy && b.collider != null && b.collider.enabled);
				if (button == null) return "The button " + words[1] + " is not on screen.\n" + Screen();
				// Sends a press, a release and then a click, in that order; DontRequireReceiver
				// lets a button with no handler for a message pass silently.
				button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				// One frame runs so that the click's effects show in the returned screen.
				Run(1);
				break;
			case "touch":
				var position = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				// Without a duration the touch lasts one frame; with a duration it lasts the
				// rounded frame count, at least 1, so "touch 100 200 0.1" gives 3 frames.
				int frames = words.Length > 3 ? Math.Max(1, (int)Math.Round(float.Parse(words[3]) / FrameTime)) : 1;
				for (int i = 0; i < frames && !Engine.quitRequested; i++)
				{
					// The first frame is Began, the last is Ended and any frames between are
					// Stationary, so 3 frames give Began, Stationary, Ended; a one-frame touch has
					// only Began, because the i == 0 test is checked first.
					TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
					// Set again on every frame, because the engine clears touches at the end of
					// each frame.
					Input.touches = new[] { new Touch { position = position, phase = phase } };
					Engine.Step(FrameTime);
				}
				break;
			case "click":
				// Held for a single frame; the engine clears it after the step.
				Input.PressMouseButton(0);
				Run(1);
				break;
			case "key":
				// Parsing ignores case, so "key escape" gives KeyCode.Escape; a number such as
				// "27" parses as well.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Run(1);
				break;
			case "quit":
				// No frame runs; the Screen returned afterwards reads "Quit.".
				Application.Quit();
				break;
			default:
				// An unknown command runs no frame and returns only this help, without the screen.
				return "Commands: wait SECONDS, press NAME, touch X Y [SECONDS], click, key NAME, quit.";
		}
		return Screen();
	}

	/// <summary>
	/// The current state, the people seated, and each panel shown with its labels, sprites' alpha and buttons.
	/// </summary>
	public string Screen()
	{
		if (Engine.quitRequested) return "Quit.";
		// The current state's name, or "none" when no state is current.
		var lines = new List<string> { "state: " + (stateMachine.CurrentState == null ? "none" : stateMachine.CurrentState.name) };
		PersonController left = personManager.leftCharacterPlaceHolder.GetComponentsInChildren<PersonController>().FirstOrDefault();
		PersonController right = personManager.rightCharacterPlaceHolder.GetComponentsInChildren<PersonController>().FirstOrDefault();
		// The seats line appears only while both seats hold a person, and it shows the first
		// PersonController under each seat.
		if (left != null && right != null) lines.Add("  seats: " + left.name + " | " + right.name);
		foreach (GuiPanel panel in root.GetComponentsInChildren<GuiPanel>())
		{
			// Labels come first, then sprites, then buttons, whatever order they were made in, so
			// the home panel reads "highScore: 0000  [startButton]  [creditsButton]"; line breaks
			// in a label become " / ", and alpha is printed with two decimals in the invariant
			// culture, so half alpha shows "0.50" on any machine.
			IEnumerable<string> parts = panel.GetComponentsInChildren<UILabel>().Select(l => l.name + ": " + l.text.Replace("\n", " / "))
				.Concat(panel.GetComponentsInChildren<SpriteRenderer>().Select(r => r.name + ": " + r.color.a.ToString("0.00", CultureInfo.InvariantCulture)))
				.Concat(panel.GetComponentsInChildren<GuiButton>().Select(b => "[" + b.name + "]"));
			lines.Add("  " + panel.GetType().Name + "  " + string.Join("  ", parts));
		}
		return string.Join("\n", lines);
	}

	public static void Main()
	{
		// The prefs file lives in a "Program" folder under the user's local application data; the
		// Create option makes the base folder if it is missing.
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program", "PlayerPrefs.json");
		var player = new Player(prefs);
		// Seeded after the Player is built, because Engine.Reset inside the constructor seeds
		// Random with 0; a seed set first would be overwritten and every run would play the same.
		UnityEngine.Random.InitState(Environment.TickCount);
		Console.WriteLine(player.Screen());
		string line;
		// The loop stops on a quit or at the end of input.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
			Console.WriteLine(player.Do(line));
		// At the end of input the game is quit as well, so its OnApplicationQuit handlers still
		// run.
		if (!Engine.quitRequested) Application.Quit();
	}
}
