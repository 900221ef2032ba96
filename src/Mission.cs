using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The missions in order, each a list of tasks. The object is kept through scene loads, so progress
/// holds for the whole run of the game.
/// </summary>
public class Mission : MonoBehaviour {
	public static Mission instance;
	public List<MissionDetail> MissionsCount = new List<MissionDetail>();

	void Awake () {
		instance = this;
	}
}

[System.Serializable]
public class MissionDetail {
	public bool isCompleted;
	public List<TaskDetail> TasksCount = new List<TaskDetail>();
}

[System.Serializable]
public class TaskDetail {
	public string MissionStatement;
	// MissionPanel switches on its name: Coins, Magnets, Jetpacks, ...
	public TaskType Task;
	public int toCollectCount;
	public bool taskCompleted;
}

public enum TaskType { Coins, Magnets, Jetpacks, Shields, CoinDoublers, ScoreDoublers, Jumps, Slides, SwipeRight, SwipeLeft }
