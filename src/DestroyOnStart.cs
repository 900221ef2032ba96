/*
 * Destroys the GameObject it sits on as soon as it wakes.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour
{
	void Awake ()
	{
		Destroy (this.gameObject);
	}
}
