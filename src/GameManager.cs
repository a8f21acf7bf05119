using UnityEngine;

public class GameManager : MonoBehaviour
{
	// Use this for initialization
	void Awake () 
	{
		// Survives scene loads, so the G toggle works in every level.
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.G))
		{
			// Each G press flips invulnerability.
			GameStats.GodMode = !GameStats.GodMode;
		}
	}
}
