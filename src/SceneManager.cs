/*
 * Per-level setup. Creates a GameManager from the prefab when no object named GameManager is
 * found. On Start, it seeds GameStats with this level's starting energy, energy award and scene
 * name.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	public GameObject	GameManagerPrefab;
    public float LevelMaxTime = 600;
    public float LevelQuickTime = 300;

    public int LevelStartingEnergy = 50;
    public int LevelEnergyArward = 60;

	GameManager	_gameManager;

	void Awake()
	{
		// The lookup is by object name, so the new instance is renamed to match the name being
		// searched for.
		GameObject gameManagerGo = GameObject.Find("GameManager");
		if (gameManagerGo == null)
		{
			gameManagerGo = (GameObject)Instantiate(GameManagerPrefab);
			gameManagerGo.name = "GameManager";
            _gameManager = gameManagerGo.GetComponent<GameManager>();
		}
	}

	// Use this for initialization
	void Start ()
	{
        GameStats.Energy = LevelStartingEnergy;
        GameStats.LevelEnergyAward = LevelEnergyArward;
        GameStats.CurrentLevelName = Application.loadedLevelName;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
}
