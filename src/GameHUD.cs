/*
 * Draws the boombox HUD and owns the energy drain. Update rebuilds rectangles each frame: an
 * energy bar from GameStats.Energy, a noise bar from the BoomBox noise ratio while it is noisy,
 * and otherwise a spectrum bar that pulses with the current station's beat delay. OnGUI paints
 * them between the frame textures and the boombox overlay. OnGameBeat briefly swaps the frame for
 * a beat frame, OnTunerMove tweens an invisible dial object whose x places the dial texture, and
 * OnEnergyIncreased adds energy up to MaxEnergy.
 */
using UnityEngine;
using System.Collections;

public class GameHUD : MonoBehaviour
{
    /// <summary>
    /// Energy is clamped to this in IncreaseEnergy and divided by it for the energy bar ratio.
    /// </summary>
    public int MaxEnergy = 100;
    /// <summary>
    /// With these defaults 1 energy is lost every 5 seconds, so a full bar of 100 lasts about 500
    /// seconds.
    /// </summary>
    public float TimeToDecreaseEnergy = 5;
    public int EnergyAmountToDecrease = 1;
    
    public Rect EnergyBaseRect;
    public Texture GoodEnergyTexture;
    public Texture LowEnergyTexture;
    /// <summary>
    /// At or below this fraction of MaxEnergy the bar uses LowEnergyTexture, e.g. 25 of 100.
    /// </summary>
    public float LowEnergyRatio = 0.25f;
    
    public float ResultFrameDuration = 0.5f;
    
    public Texture Boombox;
    public Texture BoomboxOff;
    public Texture BoomboxSmall;
    public Texture BoomboxSmallOff;
    public Texture Dial;
    public Texture BlackRectangle;
    public Texture SpectrumImage;
    public Texture NoiseImage;
    public Texture Frame;
    public Texture BeatFrame;
    
    /// <summary>
    /// Index into _stationDialPositions below, so it must stay within 0..2.
    /// </summary>
    public int currentStationObjectIndex = 0;
    
    public Rect SoundBarBaseRect;
    public Rect SoundBarSmallBaseRect;
    private float[] _stationDialPositions;
    
    private int _counter = 0;
    /// <summary>
    /// 4 normally, 9 while a beat flash shows; OnGUI draws BeatFrame when it is 9.
    /// </summary>
    private int _counterMaxValue = 4;
    private float _timer = 0;
    private float _resultFrameTimeCount = 0;
    private Texture _currentResultFrame;
    private float _pitchTimer = 0;
    private int _randomLastR = -1;
    private int _randomLastL = -1;
    private float _frameTimer = 0;
    
    private Texture2D _blackBoxTexture;
    private GameObject _dialObject;
    
    private BoomBox _boomBoxRef;
    
    private Rect _spectrumBarRect;
    private Rect _noiseBarRect;
    private Rect _energyBarRect;
    private Texture _currentEnergyTexture;
    private float _energyTimeCount;

    #region Unity Cicles
    
    private void Awake()
    {
        // The BoomBox must sit on the same GameObject; its IsNoisy, NoiseTimeRatio and
        // CurrentStation drive the sound bars.
        _boomBoxRef = GetComponent<BoomBox>();
        Events.OnGameBeat.Connect(this, OnGameBeat);
        Events.OnTunerMove.Connect(this, OnNewRadioStation);
        Events.OnEnergyIncreased.Connect(this, IncreaseEnergy);
    }

    // Use this for initialization
	void Start ()
    {
        // Dial x positions for the three stations, to which OnGUI adds 62.
        _stationDialPositions = new float[3];
        
        _stationDialPositions[0] = 55;
        _stationDialPositions[1] = 115;
        _stationDialPositions[2] = 195;
        
        // Invisible GameObject whose position iTween animates; OnGUI reads its x each frame, so
        // the drawn dial follows the tween.
        _dialObject = new GameObject("DialGameObject", typeof(DialObject));
        _dialObject.transform.localPosition = new Vector3(55, 0, 0);
        
        _blackBoxTexture = new Texture2D(15, 7);
        Color blackColor = new Color(0, 0, 0);
        for(int k = 0; k < 15; k ++)
        {
            for(int y = 0; y < 7; y ++)
            {
                _blackBoxTexture.SetPixel(k, y, blackColor);   
            }
        }
        _blackBoxTexture.Apply();
        
        createEnergyBarRect();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // With no energy the radio bars freeze at their last values and the drain stops; the energy
        // bar and result frames still follow.
        if(GameStats.Energy <= 0)
        {
            createEnergyBarRect();
            handleResultFrames();
            return;
        }
        
        if(_boomBoxRef.IsNoisy)
        {   
            // While noisy the spectrum rect keeps its last value and only the noise bar is
            // rebuilt, e.g. 2 s into a 5 s limit fills 40% of the width.
            _noiseBarRect = new Rect(SoundBarBaseRect.x, SoundBarBaseRect.y, SoundBarBaseRect.width * _boomBoxRef.NoiseTimeRatio, SoundBarBaseRect.height);   
        }
        else
        {
            _timer += Time.deltaTime;
            
            _frameTimer += Time.deltaTime;
            if(_frameTimer > 1)
            {
                _frameTimer = 0;   
            }
            
            if(_timer >= 0.1f)
            {
                _timer = 0;
                _counter ++;
            }
            // A beat flash lasts about 0.2 s of non-noisy time, since _pitchTimer only advances
            // here; noise or zero energy keeps the flash showing.
            if(_counterMaxValue == 9)
            {
                _pitchTimer += Time.deltaTime;
                if(_randomLastR == -1)
                {
                    _randomLastR = Random.Range(0, 2);
                }
                if(_randomLastL == -1)
                {
                    _randomLastL = Random.Range(0, 2);
                }
            }
            if(_pitchTimer >= 0.2f)
            {
                _pitchTimer = 0;
                _counterMaxValue = 4;
                _randomLastR = -1;
                _randomLastL = -1;
            }
            
            float delay = _boomBoxRef.CurrentStation.CurrentBeatDelay;
            float timeCount = _boomBoxRef.CurrentStation.CurrentDelayTimeCount;
            
            float ratio = 0;
            float mid = delay * 0.5f;
            
            // V-shaped pulse over one beat delay: with a 1 s delay, timeCount 0 gives ratio 1,
            // 0.25 gives 0.5, 0.5 gives 0, 0.75 gives 0.5 and 1 gives 1, so the bar is fullest at
            // beat boundaries.
            if(timeCount > mid)
            {
                ratio = (timeCount - mid) / mid;   
            }
            else
            {
                ratio = 1 - (timeCount / mid);
            }
            
            _spectrumBarRect = new Rect(SoundBarBaseRect.x, SoundBarBaseRect.y, SoundBarBaseRect.width * (ratio), SoundBarBaseRect.height);
            
        }
        createEnergyBarRect();
        handleResultFrames();
        // Energy drain runs only past the zero-energy early return, so it stops once energy
        // reaches zero.
        HandleEnergyDecrease();
    }
    
    #endregion
    
    #region Draw
    
    private void OnGUI()
    {
        // Draw order sets layering: frame, result frame, black strip, sound bar, energy bar, then
        // boombox and dial, each later texture covering earlier ones.
        if(_counterMaxValue == 9)
        {
            GUI.DrawTexture (new Rect(0, 0, Config.SCREEN_DEFAULT_WIDTH, Config.SCREEN_DEFAULT_HEIGHT), BeatFrame, ScaleMode.StretchToFill, true, 100);
        }
        else
        {
            GUI.DrawTexture (new Rect(0, 0, Config.SCREEN_DEFAULT_WIDTH, Config.SCREEN_DEFAULT_HEIGHT), Frame, ScaleMode.StretchToFill, true, 100);
        }
        
        if(_currentResultFrame != null)
        {
            GUI.DrawTexture (new Rect(0, 0, Config.SCREEN_DEFAULT_WIDTH, Config.SCREEN_DEFAULT_HEIGHT), _currentResultFrame, ScaleMode.StretchToFill, true, 100);
        }
       
        GUI.DrawTexture (new Rect(0, 388, Config.SCREEN_DEFAULT_WIDTH, 92), BlackRectangle, ScaleMode.StretchToFill, true, 100);
        
        // With no energy no sound bar is drawn and the boombox uses its off texture.
        if(GameStats.Energy > 0)
        {
            if(_boomBoxRef.IsNoisy)
            {
                GUI.DrawTexture(_noiseBarRect, NoiseImage, ScaleMode.StretchToFill, true, 100);
            }
            else
            {
                GUI.DrawTexture(_spectrumBarRect, SpectrumImage, ScaleMode.StretchToFill, true, 100);
            }
        }
        
        GUI.DrawTexture(_energyBarRect, _currentEnergyTexture);
        
        GUI.DrawTexture (new Rect(0, 388, Config.SCREEN_DEFAULT_WIDTH, 92), (GameStats.Energy > 0)? Boombox : BoomboxOff, ScaleMode.StretchToFill, true, 100);
        // 62 offsets the tweened x: station 1 at 115 draws the dial at x 177.
        GUI.DrawTexture(new Rect(62 + _dialObject.transform.position.x, 418, 8, 62), Dial, ScaleMode.StretchToFill, true, 100);
    }
    
    #endregion
    
    #region Disconnect

    // Always clean events
    void OnDestroy()
    {
        Events.OnGameBeat.Disconnect(this);
        Events.OnTunerMove.Disconnect(this);
        Events.OnEnergyIncreased.Disconnect(this);
    }
    
    #endregion

    /// <summary>
    /// Tweens the dial to the station's x over one second; the index must be 0..2 or
    /// _stationDialPositions throws.
    /// </summary>
    public void OnNewRadioStation(object dispatcher, int stationIndex)
    {
        currentStationObjectIndex = stationIndex;
        
        //Moving Dial
        iTween.MoveTo(_dialObject, new Hashtable() 
        {
            {"x", _stationDialPositions[currentStationObjectIndex]},
            {"time", 1f},
            {"transition", "linear"},
            {"oncomplete", "OnRatioStationMoveComplete"}
        }
        );
    }
    
    
    
    public void OnGameBeat(object dispatcher)
    {
        handleGameBeat();
    }
    
    private void handleGameBeat()
    {
        // Starts a beat flash; Update sets 4 again after 0.2 s.
        _counterMaxValue = 9; 
    }
    
    private void handleResultFrames()
    {
        // Counts a shown result frame down and clears it at zero; nothing happens while the count
        // is zero or below.
        if(_resultFrameTimeCount > 0)
        {
            _resultFrameTimeCount -= Time.deltaTime;
            if(_resultFrameTimeCount <= 0)
            {
                _currentResultFrame = null;   
            }
        }
        
    }
    
    private void createEnergyBarRect()
    {
        // The float cast avoids integer division: 20 of 100 gives 0.2, at or below 0.25, so
        // LowEnergyTexture is used and the bar is 20% wide.
        float ratio = (float)GameStats.Energy / MaxEnergy;
        
        _currentEnergyTexture = (ratio <= LowEnergyRatio) ? LowEnergyTexture : GoodEnergyTexture;
        
        _energyBarRect = new Rect(EnergyBaseRect.x, EnergyBaseRect.y, EnergyBaseRect.width * ratio, EnergyBaseRect.height);
    }
    
    //
    // Methods
    //
    
    public void IncreaseEnergy(object dispatcher, int energy)
    {
        // Clamped to MaxEnergy: 95 plus 10 stores 100. Energy lives in GameStats, which BoomBox
        // and Hero also read.
        GameStats.Energy += energy;
        if(GameStats.Energy > MaxEnergy)
        {
            GameStats.Energy = MaxEnergy;
        }
    }
    
    private void HandleEnergyDecrease()
    {
        if(GameStats.Energy > 0)
        {
            // The timer only runs while energy is above zero and restarts after each deduction; a
            // deduction larger than what remains is clamped to zero.
            _energyTimeCount += Time.deltaTime;
            if(_energyTimeCount >= TimeToDecreaseEnergy)
            {
                GameStats.Energy -= EnergyAmountToDecrease;
                _energyTimeCount = 0;
            }
            
            if(GameStats.Energy < 0)
            {
                GameStats.Energy = 0;
            }
        }
    }
}
