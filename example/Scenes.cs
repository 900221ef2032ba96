using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code as the editor's scenes would hold them: the game's components
/// on GameObjects with the values the inspector would set. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	public static void Register () {
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Main Menu", MainMenu);
		Engine.AddScene("Game Play", GamePlay);
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.transform.parent = parent ? parent.transform : null;
		go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static RectTransform Rect (string name, GameObject parent, bool active = true) {
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return (RectTransform)go.transform;
	}

	static Text Label (string name, GameObject parent, string text = "", bool active = true) {
		Text label = Obj(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Collider Box (GameObject go, Vector3 center, Vector3 size) {
		Collider box = go.AddComponent<Collider>();
		box.center = center;
		box.size = size;
		return box;
	}

	static AudioSource Sound (string name, GameObject parent) { return Obj(name, parent).AddComponent<AudioSource>(); }

	static GameObject Prefab (GameObject go) {
		Engine.MakePrefab(go);
		return go;
	}

	static TaskDetail Task (string statement, TaskType task, int count) {
		return new TaskDetail { MissionStatement = statement, Task = task, toCollectCount = count };
	}

	// 0: what is kept through every scene load.
	static void Loading () {
		GameObject missions = Obj("Missions");
		missions.AddComponent<DoNotDistroy>();
		missions.AddComponent<Mission>().MissionsCount = new List<MissionDetail> {
			new MissionDetail { TasksCount = { Task("Collect 25 coins", TaskType.Coins, 25), Task("Jump 3 times", TaskType.Jumps, 3) } },
			new MissionDetail { TasksCount = { Task("Roll 3 times", TaskType.Slides, 3), Task("Pick up a magnet", TaskType.Magnets, 1), Task("Pick up a jetpack", TaskType.Jetpacks, 1) } },
			new MissionDetail { TasksCount = { Task("Pick up a shield", TaskType.Shields, 1), Task("Pick up a coin doubler", TaskType.CoinDoublers, 1), Task("Pick up a 2x", TaskType.ScoreDoublers, 1) } },
			new MissionDetail { TasksCount = { Task("Collect 75 coins", TaskType.Coins, 75), Task("Jump 10 times", TaskType.Jumps, 10), Task("Swipe right 3 times", TaskType.SwipeRight, 3), Task("Swipe left 3 times", TaskType.SwipeLeft, 3) } },
		};
		GameObject awards = Obj("Awards");
		awards.AddComponent<DoNotDistroy>();
		awards.AddComponent<AwardsScripts>().coinAwards = new[] { 100, 500, 1000 };
	}

	static void MissionRows (MissionPanel panel, GameObject missionsPanel) {
		panel.MissionsPanel = missionsPanel;
		panel.Content = Rect("Content", missionsPanel);
		panel.MissionToInstantiate = Obj("Task Row");
		panel.MissionToInstantiate.AddComponent<Toggle>();
		Label("Statement", panel.MissionToInstantiate);
		Prefab(panel.MissionToInstantiate);
	}

	static void MainMenu () {
		GameObject canvas = Obj("Canvas");
		GameObject stage = Obj("Stage");
		GameObject scripts = Obj("Main Menu");
		MainMenuScreen menu = scripts.AddComponent<MainMenuScreen>();
		menu.tapAudio = Sound("Tap Sound", scripts);
		CharacterSelection selection = scripts.AddComponent<CharacterSelection>();
		selection.TapAudio = menu.tapAudio;
		selection.bgpicture = Obj("Background", canvas);
		selection.titleImage = Obj("Title", canvas);
		selection.TapToStart = Obj("Tap To Start", canvas);
		selection.rateus = Obj("Rate Us", canvas);
		selection.morefun = Obj("More Fun", canvas);
		selection.MeBtn = Obj("Me Button", canvas);
		selection.MissionBtn = Obj("Missions Button", canvas);
		selection.MePanel = Obj("Me Panel", canvas, false);
		selection.SelectBtn = Obj("Select", selection.MePanel, false);
		selection.SelectedBtn = Obj("Selected", selection.MePanel, false);
		selection.CharacterCamera = Obj("Character Camera", stage, false);
		selection.Characters = new GameObject[2];
		selection.MainMenuCharacters = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			selection.Characters[i] = Obj("Preview Character " + i, selection.CharacterCamera, false);
			selection.MainMenuCharacters[i] = Obj("Menu Character " + i, stage, false);
		}

		MePanelScript me = scripts.AddComponent<MePanelScript>();
		me.AwardsPanel = Obj("Awards Tab", selection.MePanel, false);
		me.awardPanelContentPanel = Rect("Awards Content", me.AwardsPanel);
		for (int i = 0; i < 3; i++) {
			Label("Award " + i, me.awardPanelContentPanel.gameObject);
		}
		me.CharactersPanel = Obj("Characters Tab", selection.MePanel);
		ScrollController scroll = scripts.AddComponent<ScrollController>();
		scroll.content = Rect("Character List", me.CharactersPanel);
		for (int i = 0; i < 2; i++) {
			Obj("Character Item " + i, scroll.content.gameObject).transform.localPosition = new Vector3(i * scroll.itemWidth, 0, 0);
		}

		MissionPanel missions = scripts.AddComponent<MissionPanel>();
		MissionRows(missions, Obj("Missions Panel", canvas, false));
		missions.PausePanel = missions.MissionsPanel;
		scripts.AddComponent<AndroidScript>();
	}

	static GameObject Runner (int index) {
		GameObject runner = Obj("Runner " + index, null, false);
		runner.transform.position = new Vector3(0, 0.42f, 2);
		PlayerScript player = runner.AddComponent<PlayerScript>();
		runner.AddComponent<CharacterController>();
		Box(runner, new Vector3(0, 1.5f, 0), new Vector3(2, 3, 2));
		runner.AddComponent<PlayerAnimationController>();
		runner.AddComponent<PlayerCollisionDetector>();
		runner.AddComponent<Animation>();
		runner.AddComponent<Renderer>();
		player.playerFBX = runner;
		player.Shield = Obj("Shield", runner, false);
		// The magnet pulls the coins in this box ahead of the runner.
		Box(Obj("Coin Collector", runner, true, "CoinCollector"), new Vector3(0, 1, 15), new Vector3(30, 4, 30));
		return runner;
	}

	static ObjectPooling Pool (string name, GameObject parent, GameObject template) {
		ObjectPooling pool = Obj(name, parent).AddComponent<ObjectPooling>();
		pool.objectToPool = Prefab(template);
		return pool;
	}

	// A pooled obstacle: a tagged collider child that returns it to its pool behind the camera.
	static GameObject Obstacle (string name, string tag, Vector3 center, Vector3 size, bool train) {
		GameObject obstacle = Obj(name);
		GameObject body = Obj("Body", obstacle, true, tag);
		Box(body, center, size);
		body.AddComponent<DestroyObstacle>();
		body.AddComponent<Renderer>();
		if (train) {
			Box(Obj("Left Side", obstacle, true, "Side Collider"), new Vector3(-3, 2.5f, 10), new Vector3(1, 5, 20));
			Box(Obj("Right Side", obstacle, true, "Side Collider"), new Vector3(3, 2.5f, 10), new Vector3(1, 5, 20));
		}
		return obstacle;
	}

	static GameObject Block (string name, ItemType[] left, ItemType[] center, ItemType[] right) {
		GameObject block = Prefab(Obj(name));
		BlockScript script = block.AddComponent<BlockScript>();
		script.leftLaneItem = left;
		script.centerLaneItem = center;
		script.rightLaneItem = right;
		block.AddComponent<GenerateCoinsInBlock>();
		return block;
	}

	static void GamePlay () {
		const ItemType N = ItemType.None, T = ItemType.Train, S = ItemType.SlantTrain, B = ItemType.Barigade;
		GameManager manager = Obj("Game Manager").AddComponent<GameManager>();
		manager.numberOfUpperCoins = 10;
		manager.lanePositions = new float[] { -7, 0, 7 };
		manager.Players = new[] { Runner(0), Runner(1) };

		GameObject camera = Obj("Main Camera", null, true, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollowScript>().target = manager.Players[0].transform;

		GameObject canvas = Obj("Canvas");
		GameObject stage = Obj("Stage");
		GamePlayGUI gui = canvas.AddComponent<GamePlayGUI>();
		gui.repeatRate = 0.1f;
		gui.totalFillBarOnCoinCount = 30;
		gui.TapToPlayUI = Obj("Tap To Play", canvas);
		gui.TotalScore = Label("Total Score", gui.TapToPlayUI);
		gui.totalCoins = Label("Total Coins", gui.TapToPlayUI);
		gui.GameplayUI = Obj("Gameplay UI", canvas, false);
		gui.scoreText = Label("Score", gui.GameplayUI, "0", false);
		gui.scoreMultiplier = Label("Multiplier", gui.GameplayUI);
		gui.coinText = Label("Coins", gui.GameplayUI, "0");
		gui.levelCoins = Label("Level Coins", gui.GameplayUI);
		gui.missionStatus = Label("Mission Status", gui.GameplayUI);
		gui.resumeCounter = Label("Resume Counter", gui.GameplayUI);
		gui.coinFillBar = Obj("Coin Bar", gui.GameplayUI).AddComponent<Image>();
		gui.coinFillBar.fillAmount = 0;
		gui.image1 = Obj("Bar Blink 1", gui.GameplayUI, false);
		gui.image2 = Obj("Bar Blink 2", gui.GameplayUI, false);
		gui.image2x = Obj("2x", gui.GameplayUI, false).AddComponent<Image>();
		gui.PauseButton = Obj("Pause Button", gui.GameplayUI).AddComponent<Button>();
		gui.gameovercam = Obj("Game Over Camera", stage, false);
		gui.player = new[] { Obj("Game Over Character 0", gui.gameovercam, false), Obj("Game Over Character 1", gui.gameovercam, false) };
		gui.gameoverpopo = Obj("Game Over Popup", canvas, false);
		gui.gameoverpopo.AddComponent<GameOverPopupScript>().scoreText = Label("Popup Score", gui.gameoverpopo);

		MissionPanel missions = canvas.AddComponent<MissionPanel>();
		MissionRows(missions, Obj("Pause Panel", canvas, false));
		missions.PausePanel = missions.MissionsPanel;

		Obj("Swipe Control").AddComponent<SwipeControl>();

		GameObject platform = Obj("Platform");
		platform.AddComponent<Renderer>();
		Obj("Spwan Point", platform).transform.localPosition = new Vector3(0, 0, 100);
		Obj("Destroy Point", platform).AddComponent<DestroyPointOnPlatform>().transform.localPosition = new Vector3(0, 0, 100);
		PlatformManager platforms = Obj("Platform Manager").AddComponent<PlatformManager>();
		platforms.platform = new[] { Prefab(platform) };

		BlockManager blocks = Obj("Block Manager").AddComponent<BlockManager>();
		blocks.testBlocks = new GameObject[0];
		blocks.firstBlock = Block("First Block", new[] { T, T, N, B }, new[] { N, N, N, N }, new[] { N, S, N, B });
		blocks.blockPrefabs = new[] {
			Block("Block A", new[] { T, T, N, N }, new[] { N, B, N, T }, new[] { S, N, B, N }),
			Block("Block B", new[] { B, N, T, T }, new[] { T, N, N, B }, new[] { N, B, S, N }),
		};

		GameObject pools = Obj("Object Pooling Manager");
		ObjectPoolingManager pooling = pools.AddComponent<ObjectPoolingManager>();
		GameObject coin = Obj("Coin", null, true, "Coin");
		Box(coin, new Vector3(0, 1, 0), new Vector3(2, 2, 2));
		CoinScript coinScript = coin.AddComponent<CoinScript>();
		coinScript.coinRenderer = Obj("Coin Renderer", coin);
		coinScript.coinRenderer.AddComponent<Renderer>();
		coinScript.coinRenderer2 = Obj("Double Coin Renderer", coin, false);
		coinScript.coinRenderer2.AddComponent<Renderer>();
		Obj("Destroy Point", coin).AddComponent<DestroyObstacle>();
		pooling.coinPool = Pool("Coin Pool", pools, coin);
		Vector3 trainCenter = new Vector3(0, 2.5f, 10), trainSize = new Vector3(5, 5, 20);
		pooling.redTrainPool = Pool("Red Train Pool", pools, Obstacle("Red Train", "Train", trainCenter, trainSize, true));
		pooling.greenTrainPool = Pool("Green Train Pool", pools, Obstacle("Green Train", "Train", trainCenter, trainSize, true));
		pooling.slantTrainPool = Pool("Slant Train Pool", pools, Obstacle("Slant Train", "Train", trainCenter, trainSize, true));
		pooling.smallBarigadePool = Pool("Small Barricade Pool", pools, Obstacle("Small Barricade", "SmallBarigade", new Vector3(0, 1, 0), new Vector3(5, 2, 1), false));
		pooling.largeBarigadePool = Pool("Large Barricade Pool", pools, Obstacle("Large Barricade", "LargeBarigade", new Vector3(0, 3, 0), new Vector3(5, 4, 1), false));

		PowerUpGenerator powerUps = Obj("Power Up Generator").AddComponent<PowerUpGenerator>();
		string[] powerTags = { "MagnetPower", "JatPackPower", "2xMultiplier", "Shield", "CoinDoubler" };
		powerUps.powerUps = new GameObject[powerTags.Length];
		for (int i = 0; i < powerTags.Length; i++) {
			GameObject power = Obj(powerTags[i], null, true, powerTags[i]);
			Box(power, new Vector3(0, 1, 0), new Vector3(2, 2, 2));
			power.AddComponent<Renderer>();
			Obj("Destroy Point", power).AddComponent<DestroyPowerUp>();
			powerUps.powerUps[i] = Prefab(power);
		}
		Obj("Player Power Manager").AddComponent<PlayerPowerManager>();

		GameObject sound = Obj("Sound");
		SoundFxManager sounds = sound.AddComponent<SoundFxManager>();
		sounds.gameMusic = Sound("Game Music", sound);
		sounds.coinCollectSound = Sound("Coin Sound", sound);
		Obj("Android").AddComponent<AndroidScript>();
	}
}
