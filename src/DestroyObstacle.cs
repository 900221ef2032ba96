/*
 * Every second after enabling, deactivates the parent object once it is behind the main camera.
 */
using UnityEngine;

public class DestroyObstacle : MonoBehaviour {

	void OnEnable () {
		InvokeRepeating("CheckForCameraPosition",1,1);
	}
	
	void CheckForCameraPosition () {
		if (transform.position.z < Camera.main.transform.position.z) {
			transform.parent.gameObject.SetActive(false);
		}
	}
}
