using UnityEngine;

public class DoNotDistroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive through scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
