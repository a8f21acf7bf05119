/*
 * Pools wave objects for five kinds of hero beat result and launches one from the hero's position
 * whenever the matching hero event fires. Start fills each pool with inactive copies under a new
 * container object. Update grows every active wave in X and Z and deactivates it past the size
 * limit, which makes it free again. If every wave of a kind is already active, that event shows
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    public GameObject ExcellentWavePrefab;
    public GameObject GoodWavePrefab;
    public GameObject BadWavePrefab;
    public GameObject SilentWavePrefab;
    public GameObject NoiseWavePrefab;
    /// <summary>
    /// Pool size per kind, which caps how many waves of one kind can be visible at once.
    /// </summary>
    public int WaveTypeInstancesAmount = 2;
    public float WaveGrowthScale = 1;
    public float WaveScaleLimit = 5;
    public string WaveInstancesContainerName = "WavesContainer";

    List<GameObject> _excellentWaves = new List<GameObject>();
    List<GameObject> _goodWaves = new List<GameObject>();
    List<GameObject> _badWaves = new List<GameObject>();
    List<GameObject> _silentWaves = new List<GameObject>();
    List<GameObject> _noiseWaves = new List<GameObject>();
    /// <summary>
    /// Every instance of every kind, so Update can grow them all in one loop.
    /// </summary>
    List<GameObject> _allWaves = new List<GameObject>();

    Hero _heroRef = null;

    #region MONO

	// Use this for initialization
	void Awake ()
    {
        // An object tagged Hero with a Hero component must already exist when this wakes.
        _heroRef = GameObject.FindGameObjectWithTag("Hero").GetComponent<Hero>();
        Events.OnHeroExcellentBeat.Connect(this, OnHeroExcellentBeat);
        Events.OnHeroGoodBeat.Connect(this, OnHeroGoodBeat);
        Events.OnHeroBadBeat.Connect(this, OnHeroBadBeat);
        Events.OnHeroSilentBeat.Connect(this, OnHeroSilentBeat);
        Events.OnHeroNoise.Connect(this, OnHeroNoise);
	}

    // Use this for initialization
    void Start ()
    {
        initializeWaves();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    foreach(var wave in _allWaves)
        {
            if (wave.activeSelf)
            {
                Vector3 scale = wave.transform.localScale;
                // Growth is linear in X and Z only, and Y keeps the prefab's height.
                float scaleInc = WaveGrowthScale * Time.deltaTime;
                wave.transform.localScale = new Vector3(scale.x + scaleInc, scale.y, scale.z + scaleInc);

                // The limit compares the whole scale vector's length, Y included. With Y at 1,
                // limit 5 and growth 1, a wave hides once X and Z pass about 3.46, roughly 3.5
                // seconds after launch.
                if (wave.transform.localScale.magnitude > WaveScaleLimit)
                {
                    wave.SetActive(false);
                }
            }
        }
	}

    void OnDestroy()
    {
        // Unhooks every handler so the events no longer reach this destroyed component.
        Events.OnHeroExcellentBeat.Disconnect(this);
        Events.OnHeroGoodBeat.Disconnect(this);
        Events.OnHeroBadBeat.Disconnect(this);
        Events.OnHeroSilentBeat.Disconnect(this);
        Events.OnHeroNoise.Disconnect(this);
    }

    #endregion MONO

    #region EVENT HANDLERS

    public void OnHeroExcellentBeat(object dispatcher)
    {
        shootWave(_excellentWaves);
    }

    public void OnHeroGoodBeat(object dispatcher)
    {
        shootWave(_goodWaves);
    }

    public void OnHeroBadBeat(object dispatcher)
    {
        shootWave(_badWaves);
    }

    public void OnHeroSilentBeat(object dispatcher)
    {
        shootWave(_silentWaves);
    }

    public void OnHeroNoise(object dispatcher)
    {
        shootWave(_noiseWaves);
    }

    #endregion EVENT HANDLERS


    #region HELPER METHODS

    void initializeWaves()
    {
        GameObject container = new GameObject(WaveInstancesContainerName);
        Transform containerTransform = container.transform;

        // Fills the pools one of each kind per pass, so amount 2 makes ten waves in total.
        for (int index = 0; index < WaveTypeInstancesAmount; ++index)
        {
            _excellentWaves.Add(createWaveInstance(ExcellentWavePrefab, containerTransform));
            _goodWaves.Add(createWaveInstance(GoodWavePrefab, containerTransform));
            _badWaves.Add(createWaveInstance(BadWavePrefab, containerTransform));
            _silentWaves.Add(createWaveInstance(SilentWavePrefab, containerTransform));
            _noiseWaves.Add(createWaveInstance(NoiseWavePrefab, containerTransform));
        }
    }

    GameObject createWaveInstance(GameObject prefab, Transform container)
    {
        GameObject wave = (GameObject)Instantiate(prefab);
        // Keeps the prefab's name instead of the "(Clone)" suffix Instantiate adds.
        wave.name = prefab.name;
        wave.transform.parent = container;
        // An inactive wave is what shootWave treats as free.
        wave.SetActive(false);
        _allWaves.Add(wave);
        return wave;
    }

    void shootWave(List<GameObject> waveList)
    {
        foreach (var wave in waveList)
        {
            if (!wave.activeSelf)
            {
                // Reset to zero width so the wave grows outward from the hero, keeping its current
                // Y.
                wave.transform.localScale = new Vector3(0, wave.transform.localScale.y, 0);
                wave.transform.position = _heroRef.transform.position;
                wave.SetActive(true);
                // Launches only the first free wave found.
                break;
            }
        }
    }

    #endregion HELPER METHODS
}
