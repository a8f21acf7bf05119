/*
 * Quits the application on any frame where Escape is held down.
 */
using UnityEngine;

public class InstantQuit : MonoBehaviour
{
	
	void Update ()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
