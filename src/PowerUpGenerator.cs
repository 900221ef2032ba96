using UnityEngine;

/// <summary>
/// Places one power-up at a time, in a random lane where a platform ends.
/// </summary>
public class PowerUpGenerator : MonoBehaviour {
	public static PowerUpGenerator instance;
	public GameObject[] powerUps;
	internal bool isPowerOnScreen;
	GameObject currentPowerUp;

	void Awake () {
		instance = this;
	}

	internal void GenerateRandomPower (Vector3 pos) {
		// A power-up that was picked up is destroyed, which also lets the next one come.
		if (isPowerOnScreen && currentPowerUp) {
			return;
		}
		pos.x = GameManager.instance.lanePositions[Random.Range(0, GameManager.instance.lanePositions.Length)];
		currentPowerUp = Instantiate(powerUps[Random.Range(0, powerUps.Length)], pos, Quaternion.identity);
		isPowerOnScreen = true;
	}
}
