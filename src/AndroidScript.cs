/*
 * Quits the application on any frame the Escape key goes down.
 */
using UnityEngine;

public class AndroidScript : MonoBehaviour
{
	void Start ()
	{
	}


	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		
	}
	

}
