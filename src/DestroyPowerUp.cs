/*
 * Every second, destroys the parent power-up once it is behind the main camera and clears the
 * generator's on-screen flag.
 */
using UnityEngine;

public class DestroyPowerUp : MonoBehaviour {

	void Start () {
		InvokeRepeating("CheckForCameraPosition",1,1);
	}
	
	void CheckForCameraPosition () {
		if (transform.position.z < Camera.main.transform.position.z) {
			PowerUpGenerator.instance.isPowerOnScreen = false;
			Destroy(transform.parent.gameObject);
		}
	}
}
