using UnityEngine;

public class SoundFxManager : MonoBehaviour {
	public static SoundFxManager instance;
	public AudioSource gameMusic;
	public AudioSource coinCollectSound;

	void Awake () {
		instance = this;
	}

	void Start () {
		// The music plays until GameManager stops it at game over.
		gameMusic.Play();
	}
}
