/*
 * Runs one radio station as a state machine. It cycles through a looped song with a beat clock, a
 * one-shot mixing clip and one-shot adverts. Initialize must run before Update, and the owner must
 * supply Audio and CheckPerformanceDelegate and call Update every frame. One random index picks
 * the beat delay, beat clip, song clip, volume and offset together, so those arrays run parallel
 * to BeatDelays. Only the active, unmuted station shows messages, emits beats or checks input,
 * while inactive stations keep cycling silently.
 */
using UnityEngine;

public class RadioStation
{

    #region FIELDS

    public AudioClip[] BeatAudioClips = null;
    public float[] BeatSoundsVolumeScales = null;
    public float[] BeatDelays = null;

    public AudioClip[] MixingAudioClips = null;
    public float[] MixingClipsVolumeScales = null;

    public AudioClip[] SongsAudioClips = null;
    public float[] SongsVolumeScales = null;
    public float[] SongOffsets = null;

    public AudioClip[] AdvertisementAudioClips = null;
    public float[] AdvertisementVolumeScales = null;

    /// <summary>
    /// Beats counted down on screen before player input is judged.
    /// </summary>
    public int MinBeatCountToCheckInput = 0;
    // Beat tolerance for Excelent beat input
    public float ExcelentInputDifference = 0;
    // Beat tolerance for Good beat input
    public float GoodInputDifference = 0;

    public float MinSongDuration = 0;
    public float MaxSongDuration = 0;

    public float MinMixingDuration = 0;
    public float MaxMixingDuration = 0;

    /// <summary>
    /// Bounds for the number of songs played before an advert. Integer Random.Range excludes the
    /// maximum, so 2 and 4 give 2 or 3.
    /// </summary>
    public int minSongBetweenComercial;
    public int maxSongBetweenComercial;

    public AudioSource Audio = null;
    public SimpleCallback CheckPerformanceDelegate = null;

    public float PreviousBeat = 0;
    public float NextBeat = 0;

    #endregion FIELDS

    #region PROPERTIES

    public bool Active
    {
        // Active simply means the shared AudioSource is not muted.
        get { return ! Audio.mute; }
        set
        {
            this.Audio.mute = !value;
            if (value)
            {
                // Switching a station on resets its beat count, so it replays the countdown before
                // input is judged.
                _beatCount = 0;
            }
        }
    }

    public RadioStationStates State { get { return (RadioStationStates)_fsm.CurrentStateKey; } }
    /// <summary>
    /// Seconds since the last beat. This is negative while a song's offset holds back the grid.
    /// </summary>
    public float CurrentDelayTimeCount { get { return _currentTime - PreviousBeat; } }

    #endregion PROPERTIES


    #region GET/SET HELPERS

    /// <summary>
    /// Time since level load is the clock behind every beat time.
    /// </summary>
    float _currentTime { get { return Time.timeSinceLevelLoad; } }

    public float CurrentBeatDelay { get { return BeatDelays[_currentBeatIndex]; } }

    AudioClip _currentBeatClip { get { return BeatAudioClips[_currentBeatIndex]; } }
    float _currentBeatVolumeScale { get { return BeatSoundsVolumeScales[_currentBeatIndex]; } }

    AudioClip _currentSong { get { return SongsAudioClips[_currentBeatIndex]; } }
    float _currentSongVolumeScale { get { return SongsVolumeScales[_currentBeatIndex]; } }

    float _currentOffset { get { return SongOffsets[_currentBeatIndex]; } }

    AudioClip _currentMixingclip { get { return MixingAudioClips[_currentMixingClipIndex]; } }
    float _currentMixingSoundVolumeScale { get { return MixingClipsVolumeScales[_currentMixingClipIndex]; } }

    AudioClip _currentAdvertisementClip { get { return AdvertisementAudioClips[_currentAdvertisingIndex]; } }
    float _currentAdvertisementVolumeScale { get { return AdvertisementVolumeScales[_currentAdvertisingIndex]; } }

    #endregion GET/SET HELPERS

    #region PUBLIC METHODS

    public void Initialize()
    {
        // The station starts muted, and the advert quota is drawn before the first song counts
        // toward it.
        this.Active = false;
        resetSongsWithoutAdvertising();
        initializeFsm();
    }

    public void Update()
    {
        _fsm.Update();
    }

    #endregion PUBLIC METHODS


    #region MEMBERS

    int _currentBeatIndex = 0;
    int _currentMixingClipIndex = 0;

    float _currentAudioDuration = 0;
    float _audioDurationCount = 0;

    int _currentAdvertisingIndex = 0;
    int _currentSongsWithoutAdvertising = 0;
    float _songsWithoutAdvertisingCount = 0;

    int _beatCount = 0;

    Fsm _fsm;

    #endregion MEMBERS

    #region FSM METHODS

    void initializeFsm()
    {
        _fsm = new Fsm();

        _fsm.AddState(RadioStationStates.Playing, playingInit, playingUpdate, playingLeave);
        _fsm.AddState(RadioStationStates.Mixing, mixingInit, mixingUpdate, mixingLeave);
        _fsm.AddState(RadioStationStates.Advertising, advertisingInit, advertisingUpdate, advertisingLeave);

        _fsm.AddEvent(BeatEvents.Play);
        _fsm.AddEvent(BeatEvents.Mix);
        _fsm.AddEvent(BeatEvents.Advertise);

        // Playing can go to Mixing or Advertising. Both of those return only to Playing on the
        // Play event, and Advertising can also re-enter itself.
        _fsm.SetRelation(RadioStationStates.Playing, BeatEvents.Mix, RadioStationStates.Mixing);
        _fsm.SetRelation(RadioStationStates.Playing, BeatEvents.Advertise, RadioStationStates.Advertising);

        _fsm.SetRelation(RadioStationStates.Mixing, BeatEvents.Play, RadioStationStates.Playing);

        _fsm.SetRelation(RadioStationStates.Advertising, BeatEvents.Advertise, RadioStationStates.Advertising);
        _fsm.SetRelation(RadioStationStates.Advertising, BeatEvents.Play, RadioStationStates.Playing);

        _fsm.Start(RadioStationStates.Playing);
    }

    #region PLAYING STATE FSM METHODS

    void playingInit()
    {
        // Each song resets the song timer and beat count and counts toward the advert quota. With
        // a quota of 3, the third song's end leads to an advert instead of mixing.
        _audioDurationCount = 0;
        _beatCount = 0;
        _songsWithoutAdvertisingCount++;

        // Song length is a random time rather than the clip length. The song loops, so it fills
        // any duration.
        _currentAudioDuration = Random.Range(MinSongDuration, MaxSongDuration);

        pickRandomBeat();
        initializeBeat();
        playCurrentSong();
    }

    void playingUpdate()
    {
        updateBeatTimes();

        // Input is checked every frame, but only on the active station and only after the
        // countdown beats.
        if (Active && _beatCount > MinBeatCountToCheckInput)
        {
            CheckPerformanceDelegate();
        }

        // When the song time is up, moves to Mixing, or to Advertising once the quota is met.
        handleAudioChange(BeatEvents.Mix);
    }

    void playingLeave()
    {
    }

    #endregion PLAYING STATE FSM METHODS

    #region MIXING STATE FSM METHODS

    void mixingInit()
    {
        if (Active)
        {
            Events.OnScreenMessage.EmitParams(this, "Mixing time!", Color.cyan);
        }

        playRandomMixingAudio();
    }

    void mixingUpdate()
    {
        // The one-shot clip is over when the source stops playing. That returns to Playing, which
        // starts a new song.
        if ( ! Audio.isPlaying)
        {
            _fsm.HandleEvent(BeatEvents.Play);
        }
    }

    void mixingLeave()
    {
    }

    #endregion MIXING STATE FSM METHODS

    #region ADVERTISING STATE FSM METHODS

    void advertisingInit()
    {
        if (Active)
        {
            Events.OnScreenMessage.EmitParams(this, "Noisy Ads!", Color.yellow);
        }

        // The quota is redrawn when an advert starts, so counting restarts with the next song.
        resetSongsWithoutAdvertising();
        playRandomAdvertising();
    }

    void advertisingUpdate()
    {
        if ( ! Audio.isPlaying)
        {
            _fsm.HandleEvent(BeatEvents.Play);
        }
    }

    void advertisingLeave()
    {
    }

    #endregion ADVERTISING STATE FSM METHODS

    #endregion FSM METHODS

    #region HELPER METHODS

    void initializeBeat()
    {
        // PreviousBeat lands offset seconds from now and NextBeat one delay later. For example, at
        // 10 s with offset 0.5 and delay 0.6, the first counted beat fires at 11.1 s.
        this.PreviousBeat = _currentTime + _currentOffset;
        this.NextBeat = this.PreviousBeat + this.CurrentBeatDelay;
    }

    void updateBeatTimes()
    {
        // At most one beat advances per frame. NextBeat steps from the scheduled time rather than
        // the current time, so frame timing does not shift the grid.
        if (_currentTime - NextBeat >= 0)
        {
            _beatCount++;

            if (Active)
            {
                Events.OnGameBeat.Emit(this);

                // With MinBeatCountToCheckInput 3, the active station shows 2, 1 and then GO!! on
                // beats 1 to 3, and input is checked from beat 4.
                if (_beatCount <= MinBeatCountToCheckInput)
                {
                    string message = string.Empty;
                    Color color = Color.white;

                    if (_beatCount == MinBeatCountToCheckInput)
                    {
                        message = "GO!!";
                        color = Color.green;
                    }
                    else
                    {
                        message = (MinBeatCountToCheckInput - _beatCount).ToString();
                        color = Color.yellow;
                    }

                    Events.OnScreenMessage.EmitParams(this, message, color);
                }
            }

            PreviousBeat = NextBeat;
            NextBeat = PreviousBeat + this.CurrentBeatDelay;
        }
    }

    void resetSongsWithoutAdvertising()
    {
        _songsWithoutAdvertisingCount = 0;
        _currentSongsWithoutAdvertising = Random.Range(minSongBetweenComercial, maxSongBetweenComercial);
    }

    void handleAudioChange(BeatEvents beatEventOnCountEnd)
    {
        _audioDurationCount += Time.deltaTime;
        if (_audioDurationCount >= _currentAudioDuration)
        {
            if (_songsWithoutAdvertisingCount >= _currentSongsWithoutAdvertising)
            {
                _fsm.HandleEvent(BeatEvents.Advertise);
            }
            else
            {
                _fsm.HandleEvent(beatEventOnCountEnd);
            }
        }
    }

    void pickRandomBeat()
    {
        // Integer Random.Range excludes the upper bound, so any valid index of BeatDelays can come
        // up.
        _currentBeatIndex  = Random.Range(0, BeatDelays.Length);
    }

    void playCurrentSong()
    {
        PlayClip(_currentSong, true);
    }

    void playRandomMixingAudio()
    {
        _currentMixingClipIndex  = Random.Range(0, MixingAudioClips.Length);

        PlayClip(_currentMixingclip, false);
    }

    void playRandomAdvertising()
    {
        _currentAdvertisingIndex = Random.Range(0, AdvertisementAudioClips.Length);

        PlayClip(_currentAdvertisementClip, false);
    }
    
    void PlayClip(AudioClip clip, bool loop)
    {
        // Stopping first cuts off the previous clip before the new one starts.
        this.Audio.Stop();
        this.Audio.clip = clip;
        this.Audio.loop = loop;
        this.Audio.Play();
    }

    #endregion HELPER METHODS
}
