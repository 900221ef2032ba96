using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin awards: coins collected over all runs, kept in PlayerPrefs, against each award's target.
/// </summary>
public class AwardsScripts : MonoBehaviour {
	public static AwardsScripts instance;
	public int[] coinAwards;
	internal bool isCoinsAwardsIncluded;
	internal RectTransform awardPanelContentObj;

	void Awake () {
		instance = this;
	}

	void Start () {
		UpdateCoinAwardCollectedCount(0);
	}

	internal void UpdateCoinAwardCollectedCount (int coins) {
		PlayerPrefs.SetInt("CoinAwardCollected", PlayerPrefs.GetInt("CoinAwardCollected") + coins);
		// Coins count until the last award is earned.
		isCoinsAwardsIncluded = PlayerPrefs.GetInt("CoinAwardCollected") < coinAwards[coinAwards.Length - 1];
	}

	/// <summary>
	/// While the awards tab is open, each row of its content shows one award's progress.
	/// </summary>
	void Update () {
		if (!awardPanelContentObj) {
			return;
		}
		int collected = PlayerPrefs.GetInt("CoinAwardCollected");
		for (int i = 0; i < coinAwards.Length && i < awardPanelContentObj.childCount; i++) {
			awardPanelContentObj.GetChild(i).GetComponent<Text>().text = "Collect " + coinAwards[i] + " coins: " + Mathf.Min(collected, coinAwards[i]) + "/" + coinAwards[i];
		}
	}
}
