using UnityEngine;

/// <summary>
/// The state of the run and the best score, read back from PlayerPrefs when the game starts.
/// </summary>
public static class Game {
	public enum GameState { Start, Playing, Pause, GameOver }

	public static GameState gameState;
	public static int bestScore = PlayerPrefs.GetInt("BestScore");

	public static void SaveGameSettings () {
		PlayerPrefs.SetInt("BestScore", bestScore);
	}
}
