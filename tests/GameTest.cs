using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, as the start program does, with its own PlayerPrefs file
/// and a fixed random seed.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest () {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		UnityEngine.Random.InitState(1);
		// What the game reads back when it starts, here from a new, empty PlayerPrefs file.
		Game.bestScore = PlayerPrefs.GetInt("BestScore");
		AdManager.instence = new AdManager();
		Host.Start();
	}

	public void Dispose () { File.Delete(PlayerPrefs.path); }

	protected static void Do (params string[] actions) {
		foreach (string action in actions) {
			Host.Do(action);
		}
	}

	protected static PlayerScript Runner { get { return PlayerScript.instance; } }
	protected static GamePlayGUI Gui { get { return GamePlayGUI.instance; } }
	protected static ObjectPoolingManager Pools { get { return ObjectPoolingManager.instance; } }
	protected static bool Shown (GameObject go) { return go.activeInHierarchy; }

	/// <summary>Loads Game Play, on a road whose blocks hold nothing unless asked, and taps to play.</summary>
	protected static void Play (bool emptyRoad = true) {
		Do("click MainMenuScreen.PlayButtonClicked");
		if (emptyRoad) {
			EmptyRoad();
		}
		Do("wait 0.5", "click GamePlayGUI.TapToPlay", "wait 0.2");
	}

	/// <summary>Right after Game Play loads: its blocks come from BlockManager's test blocks, here one empty block.</summary>
	protected static void EmptyRoad () {
		GameObject block = new GameObject("Empty Block");
		Engine.MakePrefab(block);
		BlockScript items = block.AddComponent<BlockScript>();
		items.leftLaneItem = items.centerLaneItem = items.rightLaneItem = new ItemType[0];
		BlockManager.instance.testBlocks = new[] { block };
	}

	/// <summary>Puts a pooled object in a lane, the given distance ahead of the runner.</summary>
	protected static GameObject Place (ObjectPooling pool, int lane, float ahead, float height = 0) {
		GameObject item = pool.GetObject();
		item.transform.position = new Vector3(GameManager.instance.lanePositions[lane], height, Runner.transform.position.z + ahead);
		item.SetActive(true);
		return item;
	}

	/// <summary>Puts a copy of one of the generator's power-ups ahead of the runner in its lane.</summary>
	protected static void PlacePowerUp (string tag, float ahead) {
		GameObject power = Array.Find(PowerUpGenerator.instance.powerUps, p => p.tag == tag);
		UnityEngine.Object.Instantiate(power, Runner.transform.position + new Vector3(0, 0, ahead), Quaternion.identity);
	}

	protected static void HitTrain () {
		Place(Pools.redTrainPool, Runner.currentLane, 10);
		Host.Wait(0.3f);
	}
}
