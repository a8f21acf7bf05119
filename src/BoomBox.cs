/*
 * Runs a radio made of several stations, lets the player switch between them with A and D, and
 * scores Space presses against the current station's beats. Start builds every station with the
 * same clip arrays and timing limits, its own AudioSource and checkBeatPerformance as its
 * callback. Each Update, while energy is above zero, steps all stations, then the noise meter,
 * then a two-state Fsm. Switching fires Tune to enter Tuning, which loops a tuning sound until
 * OnTunerReady fires Sound and returns to Tuned. Time spent tuning or on an advertisement fills a
 * noise meter that emits OnHeroNoise at its limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomBox : MonoBehaviour
{
    //
    // External References
    //
    public List<AudioClip> VoiceBeatClips;

    //
    // Unity Setup
    //
    public int RadioStationsAmount = 3;
    /// <summary>
    /// Seconds of accumulated noise that trigger OnHeroNoise; also the divisor of NoiseTimeRatio,
    /// so it must not be zero.
    /// </summary>
    public float NoiseTimeLimit = 5;

    public int MinBeatCountToCheckInput = 2;

    /// <summary>
    /// Hit windows in seconds either side of a beat: within 0.1 is Excellent, within 0.3 Good,
    /// beyond that Fail; the excellent window must not exceed the good one or Good can never be
    /// given.
    /// </summary>
    public float ExcelentInputDifference = 0.1f;
    /// <summary>
    /// Also how long after a beat an absent press is reported as a miss.
    /// </summary>
    public float GoodInputDifference = 0.3f;

    public float MinSongDuration = 6;
    public float MaxSongDuration = 15;

    public float MinMixingDuration = 3;
    public float MaxMixingDuration = 6;

    public int minSongBetweenComercial = 3;
    public int maxSongBetweenComercial = 6;

    /// <summary>
    /// Beat, delay and song arrays are parallel, and each station is handed the same array
    /// references; Awake checks that their lengths match.
    /// </summary>
    public AudioClip[] BeatAudioClips;
    public float[] BeatSoundsVolumeScales;
    public float[] BeatDelays;

    public AudioClip[] MixingAudioClips;
    public float[] MixingClipsVolumeScales;

    public AudioClip[] SongsAudioClips;
    public float[] SongsVolumeScales;
    public float[] SongOffsets;

    public AudioClip[] AdvertisementAudioClips;
    public float[] AdvertisementVolumeScales;

    public AudioClip[] TuningSounds;

    public float StationsVolume = 0.5f;
    /// <summary>
    /// Seconds after a processed Space press during which further presses are ignored.
    /// </summary>
    public float InputPermissionDelay = 0.3f;

    //
    // Private Setup
    //
    private float _inputPermissionCount;

    /// <summary>
    /// Beat time of the last Good or Excellent hit and of the last beat reported missed;
    /// checkBeatMiss compares them with the station's beat times so each beat is reported once.
    /// </summary>
    private float _lastNiceBeatTime;
    private float _lastSilentBeatTime;

    private RadioStation[] _stations;
    /// <summary>
    /// Index of the station being listened to, kept in 0..RadioStationsAmount-1 by
    /// checkTuningInput.
    /// </summary>
    private int _currentStationIndex;

    /// <summary>
    /// Seconds of noise accumulated; rises while IsNoisy and drains at the same rate otherwise.
    /// </summary>
    private float _noiseTimeCount;
    
    private Fsm _fsm;

    //
    // Properties
    //


    public bool IsNoisy
    {
        get
        {
            // True while switching stations or while the current station plays an advertisement.
            return State == BoomBoxStates.Tuning || CurrentStation.State == RadioStationStates.Advertising;
        }
    }

    public float NoiseTimeRatio
    {
        get
        {
            // Stays in [0, 1) after each updateNoiseTime, because the count is reset on reaching
            // the limit; GameHUD scales the noise bar width by it.
            return _noiseTimeCount / NoiseTimeLimit;
        }
    }

    public RadioStation CurrentStation
    {
        get
        {
            return _stations[_currentStationIndex];
        }
    }

    public BoomBoxStates State
    {
        get
        {
            return (BoomBoxStates)_fsm.CurrentStateKey;
        }
    }

    private float _time
    {
        get
        {
            // Beat times are compared on this clock, which restarts at each level load.
            return Time.timeSinceLevelLoad;
        }
    }

    #region Unity Cicles

    void Awake()
    {
        Events.OnTunerReady.Connect(this, OnTunerReady);
        Events.OnHeroDeath.Connect(this, OnHeroDeath);

        // The component's own AudioSource plays the looping tuning sound and the voice one-shots;
        // stations use the sources added in Start.
        audio.loop = true;

        // Groups of parallel arrays must share a length; each call checks one group under the
        // given message.
        GeneralUtils.CheckArraysSameSize("Beat and song arrays need to be of the same length", false, 
                                            BeatAudioClips, 
                                            BeatDelays, 
                                            BeatSoundsVolumeScales,
                                            SongsAudioClips, 
                                            SongsVolumeScales, 
                                            SongOffsets);

        GeneralUtils.CheckArraysSameSize("Beat and song arrays need to be of the same length", false, BeatDelays, SongsAudioClips, SongsVolumeScales, SongOffsets);
        GeneralUtils.CheckArraysSameSize("Mixing arrays need to be of the same length", false, MixingAudioClips, MixingClipsVolumeScales);
        GeneralUtils.CheckArraysSameSize("Song arrays need to be of the same length", false, SongsAudioClips, SongsVolumeScales, SongOffsets);
        GeneralUtils.CheckArraysSameSize("Advertisement arrays need to be of the same length", false, AdvertisementAudioClips, AdvertisementVolumeScales);
    }


    // Use this for initialization
    void Start()
    {
        // Each station gets the same settings and shared clip arrays but its own AudioSource.
        _stations = new RadioStation[RadioStationsAmount];

        for(int k = 0; k < RadioStationsAmount; k++)
        {
            _stations[k] = new RadioStation();
            _stations[k].MinBeatCountToCheckInput = MinBeatCountToCheckInput;
            _stations[k].ExcelentInputDifference = ExcelentInputDifference;
            _stations[k].GoodInputDifference = GoodInputDifference;
            _stations[k].MinSongDuration = MinSongDuration;
            _stations[k].MaxSongDuration = MaxSongDuration;
            _stations[k].MinMixingDuration = MinMixingDuration;
            _stations[k].MaxMixingDuration = MaxMixingDuration;
            _stations[k].minSongBetweenComercial = minSongBetweenComercial;
            _stations[k].maxSongBetweenComercial = maxSongBetweenComercial;

            _stations[k].BeatAudioClips = BeatAudioClips;
            _stations[k].BeatSoundsVolumeScales = BeatSoundsVolumeScales;
            _stations[k].BeatDelays = BeatDelays;
            _stations[k].MixingAudioClips = MixingAudioClips;
            _stations[k].MixingClipsVolumeScales = MixingClipsVolumeScales;
            _stations[k].SongsAudioClips = SongsAudioClips;
            _stations[k].SongsVolumeScales = SongsVolumeScales;
            _stations[k].SongOffsets = SongOffsets;
            _stations[k].AdvertisementAudioClips = AdvertisementAudioClips;
            _stations[k].AdvertisementVolumeScales = AdvertisementVolumeScales;

            _stations[k].Audio = createStationAudioSource();

            // Whichever station invokes this callback, scoring reads CurrentStation's beats.
            _stations[k].CheckPerformanceDelegate = checkBeatPerformance;

            _stations[k].Initialize();
        }

        _currentStationIndex = 0;

        // initializeFsm starts in Tuned, whose state callbacks touch _stations, so the stations
        // must exist first.
        initializeFsm();
    }

    // Update is called once per frame
    void Update()
    {
        // With no energy the current station is switched off and nothing else is updated, so
        // beats, noise and tuning freeze until energy returns.
        if(GameStats.Energy <= 0)
        {
            if(CurrentStation.Active)
            {
                CurrentStation.Active = false;   
            }
            return;
        }
        
        // Re-enables the station once energy returns, but not during a tune, where tunedLeave has
        // switched stations off.
        if(!CurrentStation.Active && State != BoomBoxStates.Tuning)
        {
            CurrentStation.Active = true;   
        }
        
        foreach(RadioStation station in _stations)
        {
            station.Update();
        }

        updateNoiseTime();

        _fsm.Update();
    }

    #endregion

    #region Disconnect

    // Always clean events
    void OnDestroy()
    {
        Events.OnTunerReady.Disconnect(this);
        Events.OnHeroDeath.Disconnect(this);
    }

    #endregion

	#region Events
	
    public void OnTunerReady(object dispatcher)
    {
        // Ends a tuning sweep: Sound moves Tuning to Tuned; no relation is set for Sound in Tuned.
        _fsm.HandleEvent(BoomBoxEvents.Sound);
    }
	
	public void OnHeroDeath(object dispatcher)
	{
		// Disabling stops Update, so stations, noise and the Fsm stop advancing.
		this.enabled = false;
	}

    #endregion

    #region Fsm

    private void initializeFsm()
    {
        _fsm = new Fsm();
        _fsm.AddState(BoomBoxStates.Tuning, tuningInit, tuningUpdate, tuningLeave);
        _fsm.AddState(BoomBoxStates.Tuned, tunedInit, tunedUpdate, tunedLeave);

        _fsm.AddEvent(BoomBoxEvents.Tune);
        _fsm.AddEvent(BoomBoxEvents.Sound);

        // Only two transitions exist: Tuned to Tuning on Tune, and Tuning back to Tuned on Sound.
        _fsm.SetRelation(BoomBoxStates.Tuned, BoomBoxEvents.Tune, BoomBoxStates.Tuning);

        _fsm.SetRelation(BoomBoxStates.Tuning, BoomBoxEvents.Sound, BoomBoxStates.Tuned);

        _fsm.Start(BoomBoxStates.Tuned);
    }

    private void tunedInit()
    {
        // Entering Tuned turns on just the selected station and turns the others off.
        for(int k = 0; k < RadioStationsAmount; k ++)
        {
            if(k == _currentStationIndex)
            {
                _stations[k].Active = true;
            }
            else
            {
                _stations[k].Active = false;
            }
        }
    }

    private void tunedUpdate()
    {

        checkTuningInput();
    }

    private void tunedLeave()
    {
        // Leaving Tuned switches every station off for the duration of the sweep.
        foreach(RadioStation station in _stations)
        {
            station.Active = false;   
        }
    }

    private void tuningInit()
    {
        // Picks any tuning sound at random, since the int overload of Range excludes its upper
        // bound; at least one sound is required, and it loops because Awake set loop.
        audio.clip = TuningSounds[Random.Range(0, TuningSounds.Length)];
        audio.Play();
    }

    private void tuningUpdate()
    {

    }

    private void tuningLeave()
    {
        audio.Stop();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Creates the audio source used by a radio station
    /// </summary>
    /// <returns>The audio source</returns>
    private AudioSource createStationAudioSource()
    {
        // Each call adds another AudioSource to this GameObject, one per station.
        AudioSource source = gameObject.AddComponent<AudioSource>();

        source.playOnAwake = false;
        source.volume = StationsVolume;

        return source;
    }

    private void checkTuningInput()
    {
        // A and D step one station left or right; at either end the index is clamped back and
        // nothing is emitted, e.g. with three stations D at index 2 gives 3, clamped to 2, with no
        // Tune.
        if(Input.GetKeyDown(KeyCode.A))
        {
            _currentStationIndex --;
            if(_currentStationIndex < 0)
            {
                _currentStationIndex = 0;
            }
            else
            {
                // Listeners such as the HUD dial learn the new index before the Fsm enters Tuning.
                Events.OnTunerMove.Emit(this, _currentStationIndex);

                _fsm.HandleEvent(BoomBoxEvents.Tune);
            }
        }
        else if(Input.GetKeyDown(KeyCode.D))
        {
            _currentStationIndex ++;
            if(_currentStationIndex > RadioStationsAmount - 1)
            {
                _currentStationIndex = RadioStationsAmount - 1;
            }
            else
            {
                Events.OnTunerMove.Emit(this, _currentStationIndex);
                _fsm.HandleEvent(BoomBoxEvents.Tune);
            }
        }
    }

    private void checkBeatPerformance()
    {
        // Input is scored before misses so a press landing this frame marks the beat as hit before
        // it could be reported missed.
        checkBeatInput();
        checkBeatMiss();
    }

    private void checkBeatInput()
    {

        // While the cooldown runs the key is not read, so presses during it are neither scored nor
        // penalised.
        if(_inputPermissionCount > 0)
        {
            _inputPermissionCount -= Time.deltaTime;
            return;
        }
        
        if(Input.GetKeyDown(KeyCode.Space))
        {
            // Tries the beat just passed, then the coming one: with beats at 10.0 and 11.0, a
            // press at 10.25 is Good on 10.0, and one at 10.8 fails 10.0 but is Good on 11.0.
            BeatResult result = checkAgainstTime(CurrentStation.PreviousBeat);
            if(result == BeatResult.Fail)
            {
                result = checkAgainstTime(CurrentStation.NextBeat);
            }
            
            switch(result)
            {
                case BeatResult.Excellent:
                    GameStats.ExcelentBeats++;
                    Events.OnHeroExcellentBeat.Emit(this);
                    Events.OnScreenMessage.EmitParams(this, "Excellent!!", Color.green);
                    break;
                case BeatResult.Good:
                    Events.OnHeroGoodBeat.Emit(this);
                    Events.OnScreenMessage.EmitParams(this, "Good!", Color.green);
                    break;
                case BeatResult.Fail:
                    Events.OnHeroBadBeat.Emit(this);
                    break;
            }


            // Only Good and Excellent presses count toward LevelBeats here and play a voice clip;
            // a Fail still starts the cooldown.
            if(result != BeatResult.Fail)
            {
                GameStats.LevelBeats++;
                SoundUtils.PlayOneShotRandomSoundFromList(audio, VoiceBeatClips, Config.SpeechVolumeRatio);
                Events.OnHeroRightBeat.Emit(this);
            }
            
            _inputPermissionCount = InputPermissionDelay;
        }
    }
    
    private void checkBeatMiss()
    {        
        // A beat is reported missed once more than GoodInputDifference seconds have passed with no
        // hit on it or on the next beat, and only if not already reported; with a 0.3 window and a
        // beat at 10.0 it fires on the first call after 10.3.
        if(_time - CurrentStation.PreviousBeat > GoodInputDifference
            && _lastNiceBeatTime != CurrentStation.PreviousBeat
            && _lastNiceBeatTime != CurrentStation.NextBeat
            && _lastSilentBeatTime != CurrentStation.PreviousBeat)
        {
            _lastSilentBeatTime = CurrentStation.PreviousBeat;
            GameStats.LevelBeats++;
            Events.OnHeroSilentBeat.Emit(this);
            Events.OnScreenMessage.EmitParams(this, "Missed!", Color.red);
        }
    }

    /// <summary>
    /// Checks the player input against the given beat time
    /// using the absolute difference to the time since load
    /// and remembers the beat when the result is not a fail
    /// </summary>
    /// <param name="targetTime">Beat time since load.</param>
    private BeatResult checkAgainstTime(float targetTime)
    {
        // Absolute difference, so early and late presses are graded alike.
        float difference = Mathf.Abs(_time - targetTime);

        BeatResult result = BeatResult.Fail;

        if (difference <= ExcelentInputDifference)
        {
            result = BeatResult.Excellent;
        }
        else if (difference <= GoodInputDifference)
        {
            result = BeatResult.Good;
        }

        if (result != BeatResult.Fail)
        {
            // Remembering the hit beat keeps checkBeatMiss from later reporting it as missed.
            _lastNiceBeatTime = targetTime;
        }

        return result;
    }

    /// <summary>
    /// Update the noise amount by comparing the bool isnoise vs delta time
    /// if its noise, increase the counter and check the limit
    /// if the noise has passed, decrease the count
    /// </summary>
    private void updateNoiseTime()
    {
        if (IsNoisy)
        {
            _noiseTimeCount += Time.deltaTime;

            // With a 5 s limit and continuous noise the event fires at 5 s and the count restarts
            // from zero, so it repeats every 5 s.
            if (_noiseTimeCount >= NoiseTimeLimit)
            {
                Events.OnHeroNoise.Emit(this);
                Events.OnScreenMessage.EmitParams(this, "Too much noise!", Color.red);
                _noiseTimeCount = 0;
            }
        }
        else
        {
            // Quiet time drains the meter at the rate it fills: 3 s of noise then 1 s of quiet
            // leaves 2 s.
            _noiseTimeCount -= Time.deltaTime;
            if (_noiseTimeCount < 0)
            {
                _noiseTimeCount = 0;
            }
        }
    }
    
    #endregion

}
