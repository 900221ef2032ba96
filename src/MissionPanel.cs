/*
 * Follows the first mission in Mission.instance that is not completed and writes each task's
 * target count to PlayerPrefs under keys such as "CoinsMission0Task1". The UpdateMission methods
 * add gameplay counts to matching "CollectedMission" keys. Each frame, Update compares collected
 * counts against targets and marks tasks complete. It mirrors those tasks into taskStatus and any
 * shown toggles. Once every task is done, it closes the mission, raises the stored score
 * multiplier and loads the next mission. The pause and mission buttons build task rows under
 * Content, and CancelButtonClicked removes them. Start needs Mission.instance and
 * AdManager.instence to be set already.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionPanel : MonoBehaviour
{
	/// <summary>
	/// Start sets this only while it is still null, so the first MissionPanel to start keeps it.
	/// </summary>
	public static MissionPanel instance;

	public GameObject PausePanel;
	public GameObject MissionsPanel;
	public RectTransform Content;
	public GameObject MissionToInstantiate;
	/// <summary>
	/// Index into Mission.instance.MissionsCount of the tracked mission; it is part of every
	/// PlayerPrefs key read or written here.
	/// </summary>
	private int missionIndex;
	private int numberofTasks;
	/// <summary>
	/// missionText, taskStatus and tasksInstantiated run parallel by task index; taskStatus is what
	/// Update uses to count each completion only once.
	/// </summary>
	List<string> missionText = new List<string> ();
	List<bool> taskStatus = new List<bool> ();
	List<GameObject> tasksInstantiated = new List<GameObject>();

	/// <summary>
	/// Each flag is true when any task of the current mission has that type; Update tests only
	/// flagged types.
	/// </summary>
	internal bool isCoinsIncluded = false;
	internal bool isMagnetIncluded = false;
	internal bool isJetpacksIncluded = false;
	internal bool isShieldsIncluded = false;
	internal bool isCoinDoublerIncluded = false;
	internal bool isScoreDoublerIncluded = false;
	internal bool isJumpsIncluded = false;
	internal bool isSwipeRightIncluded = false;
	internal bool isSwipeLeftIncluded = false;
	internal bool isSlidesIncluded = false;


	/// <summary>
	/// Number of the current mission's tasks counted as done; the mission closes once this reaches
	/// numberofTasks.
	/// </summary>
	private int taskCompletedCount = 0; 

	void Start ()
	{
		if (instance == null) {
			instance = this;
		}
       
		// Loading the mission here fills the lists and stores targets before the first Update
		// reads them.
		GetCurrentMission ();
        AdManager.instence.InitialAds();
    }

	/// <summary>
	/// Destroys the task rows, shrinks Content back, hides both panels and restores normal time scale.
	/// </summary>
	public void CancelButtonClicked ()
	{
		// Collects every object tagged "Task" in the scene, including rows left from repeated
		// openings, because each ShowCurrentMission call adds a new set.
		var items = GameObject.FindGameObjectsWithTag ("Task");
		foreach (GameObject item in items) {
			Destroy (item);
		}
		// Content gives back the height its rows added, so it does not grow with each opening.
		Content.sizeDelta -= new Vector2 (0, 100f * items.Length);
		PausePanel.SetActive (false);
		MissionsPanel.SetActive (false);
		// Outside the "Game Play" scene the SwipeControl and PlayerAnimationController singletons
		// are left untouched.
		if (SceneManager.GetActiveScene ().name == "Game Play") {
			SwipeControl.instance.startCount = true;
			PlayerAnimationController.instance.GetComponent<Animation> ().enabled = false;
		}
		// Undoes the zero time scale set by PauseBtnClicked.
		Time.timeScale = 1;
	}

	public void MainMenu ()
	{
		// Time scale carries across scene loads, so it is reset before leaving a game that may be
		// paused.
		Time.timeScale = 1;
		AdManager.instence.ShowInterstitial ();
		SceneManager.LoadScene ("Main Menu");
	}

	/// <summary>
	/// Called before a mission loads so that flags from the previous mission's task types do not
	/// carry over.
	/// </summary>
	void ClearAllBools ()
	{
		isCoinsIncluded = false;
		isMagnetIncluded = false;
		isJetpacksIncluded = false;
		isShieldsIncluded = false;
		isCoinDoublerIncluded = false;
		isScoreDoublerIncluded = false;
		isJumpsIncluded = false;
		isSwipeRightIncluded = false;
		isSwipeLeftIncluded = false;
		isSlidesIncluded = false;
	}

	/// <summary>
	/// Loads the first mission whose isCompleted is false: it clears per-mission state, copies each
	/// task's text and status, counts tasks already done and writes targets, and break stops at
	/// that mission. If every mission is complete, nothing is reset and the previous mission stays
	/// tracked.
	/// </summary>
	internal void GetCurrentMission ()
	{
		for (int i = 0; i < Mission.instance.MissionsCount.Count; i++) {
			if (!Mission.instance.MissionsCount [i].isCompleted) {
				ClearAllBools ();
				missionText.Clear ();
				taskStatus.Clear ();
				tasksInstantiated.Clear ();
				taskCompletedCount = 0;
				missionIndex = i;
				numberofTasks = Mission.instance.MissionsCount [i].TasksCount.Count;
				for (int j = 0; j < numberofTasks; j++) {
					missionText.Add (Mission.instance.MissionsCount [i].TasksCount [j].MissionStatement);
					taskStatus.Add (Mission.instance.MissionsCount [i].TasksCount [j].taskCompleted);
					// Tasks already complete when the mission loads count from the start.
					if (taskStatus [j]) {
						taskCompletedCount++;
					}
					// The string form of the task type picks the case in
					// AssignPowerUpInitialCount; the target is rewritten each time the mission
					// loads.
					string powerUp = Mission.instance.MissionsCount [i].TasksCount [j].Task.ToString ();
					int powerUpCount = Mission.instance.MissionsCount [i].TasksCount [j].toCollectCount;
					AssignPowerUpInitialCount (powerUp, powerUpCount, i, j);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Raises the flag for the named type and stores count as the target under
	/// "&lt;Type&gt;Mission&lt;m&gt;Task&lt;t&gt;"; for example, "Jumps", 7, 2, 0 stores 7 under
	/// "JumpsMission2Task0". A name that matches no case sets nothing, so Update's checks never
	/// complete that task.
	/// </summary>
	public void AssignPowerUpInitialCount (string powerup, int count, int playerPrefsMissionIndex, int playerPrefsTaskIndex)
	{
		switch (powerup) {
		case "Coins":
			isCoinsIncluded = true;
			PlayerPrefs.SetInt ("CoinsMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "Magnets":
			isMagnetIncluded = true;
			PlayerPrefs.SetInt ("MagnetsMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "Jetpacks":
			isJetpacksIncluded = true;
			PlayerPrefs.SetInt ("JetpacksMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "Shields":
			isShieldsIncluded = true;
			PlayerPrefs.SetInt ("ShieldsMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "CoinDoublers":
			isCoinDoublerIncluded = true;
			PlayerPrefs.SetInt ("CoinDoublersMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "ScoreDoublers":
			isScoreDoublerIncluded = true;
			PlayerPrefs.SetInt ("ScoreDoublersMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "Jumps":
			isJumpsIncluded = true;
			PlayerPrefs.SetInt ("JumpsMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "Slides":
			isSlidesIncluded = true;
			PlayerPrefs.SetInt ("SlidesMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "SwipeRight":
			isSwipeRightIncluded = true;
			PlayerPrefs.SetInt ("SwipeRightMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		case "SwipeLeft":
			isSwipeLeftIncluded = true;
			PlayerPrefs.SetInt ("SwipeLeftMission" + playerPrefsMissionIndex + "Task" + playerPrefsTaskIndex, count);
			break;
		}
	}

	/// <summary>
	/// Adds one row per task under Content, placed 110 units apart starting at y -80 (-80, -190,
	/// -300 for three tasks), while Content grows by 100 per row. Rows from an earlier call drop
	/// out of the list but stay in the scene until CancelButtonClicked.
	/// </summary>
	private void ShowCurrentMission ()
	{
		tasksInstantiated.Clear ();
		for (int i = 0; i < numberofTasks; i++) {
			var missionStatement = Instantiate (MissionToInstantiate);
			missionStatement.transform.SetParent (Content);
			missionStatement.transform.localPosition = new Vector3 (300, -80 - i * 110, 0);
			missionStatement.GetComponentInChildren<Toggle> ().isOn = taskStatus [i];
			missionStatement.transform.GetChild (0).GetComponent<Text> ().text = missionText [i];
			// The tag is how CancelButtonClicked finds these rows to destroy.
			missionStatement.tag = "Task";
			// SetParent keeps the world transform by default, so the scale is reset to match the
			// panel.
			missionStatement.transform.localScale = Vector3.one;
			tasksInstantiated.Add (missionStatement);
			Content.sizeDelta += new Vector2 (0, 100f);
		}
	}

	/// <summary>
	/// Runs three passes each frame: mirror new completions, close a finished mission, then test
	/// collected counts against targets. A completion found in the third pass is counted by the
	/// first pass on the next frame.
	/// </summary>
	void Update ()
	{
		for (int i = 0; i < numberofTasks; i++) {			
			if (Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted && !taskStatus [i]) {
				taskStatus [i] = true;
				// The list is empty before any panel has opened, and entries for destroyed rows
				// test false as destroyed Unity objects, so only live toggles are updated.
				if (tasksInstantiated.Count > 0 && tasksInstantiated [i]) {
					tasksInstantiated [i].GetComponentInChildren<Toggle> ().isOn = true;
				}
				taskCompletedCount++;
			}
		}

		// The mission closes only once, because isCompleted is set before GetCurrentMission moves
		// on.
		if (taskCompletedCount >= numberofTasks && !Mission.instance.MissionsCount [missionIndex].isCompleted) {
			Mission.instance.MissionsCount [missionIndex].isCompleted = true;
			taskCompletedCount = 0;				
			if (GamePlayGUI.instance) {
				// The multiplier gains 2 when it starts at 0 and 1 after that: 0 becomes 2, then
				// 3, then 4. It changes only when a GamePlayGUI instance exists.
				if (PlayerPrefs.GetInt ("CurrentScoreMultiplier") > 0) {
					PlayerPrefs.SetInt ("CurrentScoreMultiplier", PlayerPrefs.GetInt ("CurrentScoreMultiplier") + 1);
				} else {
					PlayerPrefs.SetInt ("CurrentScoreMultiplier", PlayerPrefs.GetInt ("CurrentScoreMultiplier") + 2);
				}
				GamePlayGUI.instance.currentScoreMultiplier = PlayerPrefs.GetInt ("CurrentScoreMultiplier");
			}
			// Loads the next mission that is not completed, which rebuilds the lists and
			// taskCompletedCount from the Mission data.
			GetCurrentMission ();
		}
		// Flags are per mission, so every flagged type is tested for every task.
		// AssignPowerUpInitialCount writes only the assigned type's target key, so other types
		// read GetInt's default 0, and the zero check skips them.
		for (int i = 0; i < numberofTasks; i++) {
			if (isCoinsIncluded) {
				// A task completes when the collected count reaches its target, also when it jumps
				// past it; a target of zero never completes.
				if (PlayerPrefs.GetInt ("CoinsCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("CoinsMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("CoinsMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isMagnetIncluded) {
				// Both the target and collected keys here must match what
				// AssignPowerUpInitialCount and UpdateMissionMagnetsCollected write, including the
				// "MagnetCollected" prefix.
				if (PlayerPrefs.GetInt ("MagnetCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("MagnetsMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("MagnetsMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isJetpacksIncluded) {
				if (PlayerPrefs.GetInt ("JetpacksCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("JetpacksMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("JetpacksMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isShieldsIncluded) {
				if (PlayerPrefs.GetInt ("ShieldsCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("ShieldsMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("ShieldsMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isCoinDoublerIncluded) {
				if (PlayerPrefs.GetInt ("CoinDoublersCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("CoinDoublersMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("CoinDoublersMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isScoreDoublerIncluded) {
				if (PlayerPrefs.GetInt ("ScoreDoublersCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("ScoreDoublersMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("ScoreDoublersMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isJumpsIncluded) {
				if (PlayerPrefs.GetInt ("JumpsCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("JumpsMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("JumpsMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isSlidesIncluded) {
				if (PlayerPrefs.GetInt ("SlidesCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("SlidesMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("SlidesMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isSwipeRightIncluded) {
				if (PlayerPrefs.GetInt ("SwipeRightCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("SwipeRightMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("SwipeRightMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
			if (isSwipeLeftIncluded) {
				if (PlayerPrefs.GetInt ("SwipeLeftCollectedMission" + missionIndex + "Task" + i) >= PlayerPrefs.GetInt ("SwipeLeftMission" + missionIndex + "Task" + i) && PlayerPrefs.GetInt ("SwipeLeftMission" + missionIndex + "Task" + i) != 0) {
					Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted = true;
				}
			}
		}
	}

	/// <summary>
	/// Builds rows, sets the game state to Pause and freezes time; CancelButtonClicked removes the
	/// rows and restores the time scale.
	/// </summary>
	public void PauseBtnClicked ()
	{
		ShowCurrentMission ();
		PausePanel.SetActive (true);
		Game.gameState = Game.GameState.Pause;
		Time.timeScale = 0;
	}

	/// <summary>
	/// Shows the same rows as the pause button without stopping time.
	/// </summary>
	public void MissionButtonClicked ()
	{
		ShowCurrentMission ();
		MissionsPanel.SetActive (true);
	}

	/// <summary>
	/// Adds coins to the collected counter of every task not yet complete, whatever its type; only
	/// a task with a Coins target ever reads that counter. For example, 5 coins with tasks 0 and 1
	/// open raise both "CoinsCollectedMission&lt;m&gt;Task0" and
	/// "CoinsCollectedMission&lt;m&gt;Task1" by 5. The counts live in PlayerPrefs, so they survive
	/// scene loads.
	/// </summary>
	public void UpdateMissionCoinsCollected (int coins)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("CoinsCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("CoinsCollectedMission" + missionIndex + "Task" + i) + coins);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, under the "MagnetCollected" prefix that Update reads.
	/// </summary>
	public void UpdateMissionMagnetsCollected (int magnetsCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("MagnetCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("MagnetCollectedMission" + missionIndex + "Task" + i) + magnetsCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "JetpacksCollected".
	/// </summary>
	public void UpdateMissionJetpcaksCollected (int jetPacksCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("JetpacksCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("JetpacksCollectedMission" + missionIndex + "Task" + i) + jetPacksCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "ShieldsCollected".
	/// </summary>
	public void UpdateMissionShieldsCollected (int shieldsCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("ShieldsCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("ShieldsCollectedMission" + missionIndex + "Task" + i) + shieldsCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "CoinDoublersCollected".
	/// </summary>
	public void UpdateMissionCoinDoublersCollected (int coinDoublersCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("CoinDoublersCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("CoinDoublersCollectedMission" + missionIndex + "Task" + i) + coinDoublersCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "ScoreDoublersCollected".
	/// </summary>
	public void UpdateMissionScoreDoublersCollected (int scoreDoublersCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("ScoreDoublersCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("ScoreDoublersCollectedMission" + missionIndex + "Task" + i) + scoreDoublersCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "JumpsCollected".
	/// </summary>
	public void UpdateMissionJumpsCollected (int jumpsCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("JumpsCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("JumpsCollectedMission" + missionIndex + "Task" + i) + jumpsCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "SlidesCollected".
	/// </summary>
	public void UpdateMissionSlidesCollected (int slidesCollected)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("SlidesCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("SlidesCollectedMission" + missionIndex + "Task" + i) + slidesCollected);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "SwipeRightCollected".
	/// </summary>
	public void UpdateMissionSwipeRightCollected (int swipesRight)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("SwipeRightCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("SwipeRightCollectedMission" + missionIndex + "Task" + i) + swipesRight);
			}
		}
	}

	/// <summary>
	/// Same scheme as coins, keyed "SwipeLeftCollected"; completed tasks stop gaining counts.
	/// </summary>
	public void UpdateMissionSwipeLeftCollected (int swipesLeft)
	{
		for (int i = 0; i < numberofTasks; i++) {
			if (!Mission.instance.MissionsCount [missionIndex].TasksCount [i].taskCompleted) {
				PlayerPrefs.SetInt ("SwipeLeftCollectedMission" + missionIndex + "Task" + i, PlayerPrefs.GetInt ("SwipeLeftCollectedMission" + missionIndex + "Task" + i) + swipesLeft);
			}
		}
	}
}
