/*
 * Runs one zombie as a finite state machine: it patrols in Trance, escalates through Annoyed and
 * Alert to Engage, where it chases the hero, and can also reach Attack, Stunned or Exploding. Wave
 * hits only bump counters and set check flags, and each state's update reads those flags and
 * raises Please or Molest once its threshold is met. Hero distance checks use the reference
 * received from OnHeroSentRef. In Trance, a private material copy is tinted as right beats build
 * up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Zombie : MonoBehaviour
{
	/// <summary>
	/// PathPoints with 0 or 1 entries leave the zombie standing still in Trance.
	/// </summary>
	const int MIN_PATH_POINTS = 2;
	public float PathPointCompletionDistance = 5f;
	public Transform[] PathPoints;
	/// <summary>
	/// Seconds to wait at each path point, read at the same index as PathPoints when that point is
	/// reached.
	/// </summary>
	public float[] StopDurations;
	public float TranceMoveSpeed = 1f;
	public float EngageMoveSpeed = 1f;
	public float TranceRotationSpeed = 3f;
	public float EngageRotationSpeed = 5f;
	public float AnnoyTimeLimit = 4f;
	public float ReachHeroTolerance = 5f;
	public float LightAnnoyedTime = 2f;
	public float OutOfEngageRange = 10f;
	/// <summary>
	/// Trance detonates at RightBeatsToDetonate, Annoyed calms at RightBeatsToPleaseAnnoyed and
	/// Engage at RightBeatsToPleaseEngaging; WrongBeatsToAnnoy escalates from both Trance and
	/// Annoyed.
	/// </summary>
	public int WrongBeatsToAnnoy = 2;
	public int RightBeatsToPleaseAnnoyed = 5;
	public int RightBeatsToPleaseEngaging = 10;
	public int RightBeatsToDetonate = 15;
	public float HeroBeatRange = 20f;
	public float SilentMaxTime = 3f;
	public float SilentMinTime = 1f;
	public float StunnedIconRotationSpeed = 1f;
	public float StunDuration = 4f;
	
	public Animation AnimationRef;
	public Transform CenterTransform;

	public float BiteSoundMinPitch = .8f;
	public float BiteSoundMaxPitch = 1.2f;

	public List<AudioClip> ExplodeSounds;
	public List<AudioClip> AnnoyedSounds;
	public List<AudioClip> AlertSounds;
	public List<AudioClip> EngageSounds;

	public GameObject AlertIcon;
	public GameObject AnnoyedIcon;
	public GameObject StunnedIcon;
	public GameObject RageParticles;
	public GameObject DanceParticles;

	public Renderer ZombieMainRenderer;

	public string IconsContainerName = "ZombieIconsContainer";

	/// <summary>
	/// The zombie owns this copy of the renderer's material: it is created in Awake, tinted in
	/// Trance and destroyed in OnDestroy.
	/// </summary>
	Material _zombieOwnMaterial;

	bool _isMovingOnPatrol;
	int _currentPathPointIndex;
	/// <summary>
	/// Shared timer that holds the patrol wait in Trance and the remaining stun time in Stunned;
	/// each state sets it before counting down.
	/// </summary>
	float _timeCounter;

	CharacterController _charController;
	Fsm _fsm;
	
	Hero _hero;
	bool _IsExposedToLight;
	float _lightCount;
	/// <summary>
	/// A right beat zeroes the wrong count and the reverse, so each threshold needs an unbroken run
	/// of one kind; the flags mark that a count changed since its last check.
	/// </summary>
	int _wrongBeatCount;
	int _rightBeatCount;
	bool _checkRightBeat;
	bool _checkWrongBeat;
	float _silentTimeCount;
	AudioClip _biteSound;


	public Vector3 Position { get { return transform.position; } set{ transform.position = value; } }
	public Vector3 Center { get { return CenterTransform.position;} }
	public ZombieStates State { get { return (ZombieStates)_fsm.CurrentStateKey; } }
	public bool MovesOnTrance { get { return PathPoints.Length >= MIN_PATH_POINTS; } }


	void Awake ()
	{
		// Connecting in Awake, before any Start runs, lets a reference sent from another object's
		// Start arrive.
		Events.OnHeroSentRef.Connect (this, OnHeroRefSent);

		_biteSound = Resources.Load ("Sounds/Zombie/Single/Zombie Bite") as AudioClip;
		_charController = GetComponent<CharacterController> ();

		createOwnMaterial ();
	}
	
	void Start ()
	{
		GameStats.LevelZombies++;

		initializeFSM ();
		handleIconsContainer ();

		// Check if the PathPoints and StopDurations have same length, otherwise signal the error  
		if (PathPoints.Length != StopDurations.Length) {
			Debug.LogError ("Your PathPoints do not math your StopDurations in quantity");
		}
	}
	
	void Update ()
	{
		handleEnergyOff ();
		handleDebugInputEvents ();
		
		_fsm.Update ();
	}

	void OnDestroy()
	{
		// The cloned material is not freed with the GameObject, so it is destroyed here.
		Destroy (_zombieOwnMaterial);
		_zombieOwnMaterial = null;

		Events.OnHeroSentRef.Disconnect (this);
	}

	// ** EVENTS CALLBACK SECTION ********************************
	public void OnHeroRefSent (object dispatcher, Hero heroRef)
	{
		_hero = heroRef;
	}

	// ** PUBLIC INTERFACE *************************************
	public void AddToMolest ()
	{
		_rightBeatCount = 0;
		_wrongBeatCount++;
		_checkWrongBeat = true;
	}

	public void AddToPlease ()
	{
		_wrongBeatCount = 0;
		_rightBeatCount++;
		_checkRightBeat = true;
	}

	/// <summary>
	/// Raises Molest without touching the counters; it annoys a zombie in Trance, alerts one in
	/// Annoyed and sends one in Alert to Engage.
	/// </summary>
	public void AdvertisementMolest (object dispatcher)
	{
		_fsm.HandleEvent (ZombieEvents.Molest);
		Events.OnScreenMessage.EmitParams (this, "Advertisement noise!", Color.red);
	}

	public void TuningMolest (object dispatcher)
	{
		_fsm.HandleEvent (ZombieEvents.Molest);
		Events.OnScreenMessage.EmitParams (this, "Tuning noise!", Color.red);
	}
	
	public void Stun ()
	{
		_fsm.HandleEvent (ZombieEvents.Stun);
	}
	
	public void EnteredLight ()
	{
		_IsExposedToLight = true;
		_lightCount = 0f;
	}
	
	public void ExitedLight ()
	{
		_IsExposedToLight = false;
	}

	// ** PRIVATE SECTION *****************************************
	#region State Logic

	void initializeFSM ()
	{
		_fsm = new Fsm ();
		
		_fsm.AddState (ZombieStates.Trance, tranceInit, tranceUpdate, tranceLeave);
		_fsm.AddState (ZombieStates.Annoyed, annoyInit, annoyUpdate, annoyLeave);
		_fsm.AddState (ZombieStates.Alert, alertInit, alertUpdate, alertLeave);
		_fsm.AddState (ZombieStates.Attack, attackInit, attackUpdate, attackLeave);
		_fsm.AddState (ZombieStates.Stunned, stunnedInit, stunnedUpdate, stunnedLeave);
		_fsm.AddState (ZombieStates.Engage, engageInit, engageUpdate, engageLeave);
		_fsm.AddState (ZombieStates.Exploding, explodingInit, explodingUpdate, explodingLeave);

		foreach (ZombieEvents ev in Enum.GetValues(typeof(ZombieEvents))) {
			_fsm.AddEvent (ev);
		}

		_fsm.SetRelation (ZombieStates.Trance, ZombieEvents.Molest, ZombieStates.Annoyed);
		_fsm.SetRelation (ZombieStates.Trance, ZombieEvents.Please, ZombieStates.Exploding);
		_fsm.SetRelation (ZombieStates.Trance, ZombieEvents.Reach, ZombieStates.Alert);
		_fsm.SetRelation (ZombieStates.Trance, ZombieEvents.Stun, ZombieStates.Stunned);
		_fsm.SetRelation (ZombieStates.Trance, ZombieEvents.EnergyOff, ZombieStates.Alert);

		_fsm.SetRelation (ZombieStates.Annoyed, ZombieEvents.Molest, ZombieStates.Alert);
		_fsm.SetRelation (ZombieStates.Annoyed, ZombieEvents.Please, ZombieStates.Trance);
		_fsm.SetRelation (ZombieStates.Annoyed, ZombieEvents.Reach, ZombieStates.Alert);
		_fsm.SetRelation (ZombieStates.Annoyed, ZombieEvents.Stun, ZombieStates.Stunned);
		_fsm.SetRelation (ZombieStates.Annoyed, ZombieEvents.EnergyOff, ZombieStates.Alert);

		_fsm.SetRelation (ZombieStates.Alert, ZombieEvents.Molest, ZombieStates.Engage);
		_fsm.SetRelation (ZombieStates.Alert, ZombieEvents.AnimationEnd, ZombieStates.Engage);
		_fsm.SetRelation (ZombieStates.Alert, ZombieEvents.Stun, ZombieStates.Stunned);
		
		_fsm.SetRelation (ZombieStates.Engage, ZombieEvents.Reach, ZombieStates.Attack);
		_fsm.SetRelation (ZombieStates.Engage, ZombieEvents.Please, ZombieStates.Annoyed);
		_fsm.SetRelation (ZombieStates.Engage, ZombieEvents.Stun, ZombieStates.Stunned);
		
		_fsm.SetRelation (ZombieStates.Stunned, ZombieEvents.Recover, ZombieStates.Engage);

		_fsm.Start (ZombieStates.Trance);
		
		GetComponent<FsmDisplay> ().Initialize (_fsm);
	}
	
	void tranceInit ()
	{
		// Every entry into Trance, a return from Annoyed included, restarts the patrol at point 0,
		// and skips to point 1 only when the zombie stands exactly on point 0.
		if (MovesOnTrance) {
			_isMovingOnPatrol = true;
			_currentPathPointIndex = 0;
			if ((PathPoints [_currentPathPointIndex].position - Position).magnitude == 0) {
				setNextPath ();
			}
		}

		DanceParticles.SetActive (true);

		AnimationRef.CrossFade ("idle");
	}
	
	void tranceUpdate ()
	{

		if (MovesOnTrance) {
			if (_isMovingOnPatrol) {
				Vector3 targetVector = PathPoints [_currentPathPointIndex].position;
				Vector3 vectorToTarget = targetVector - Position;
				// Steering ignores height, but arrival below uses 3D distance, so the height
				// difference counts toward PathPointCompletionDistance.
				vectorToTarget.y = 0;

				followTargetHorizontally (vectorToTarget, TranceMoveSpeed);
				rotateTowardsTargetHorizontally (vectorToTarget, TranceRotationSpeed);
				
				if (Vector3.Distance (Position, targetVector) < PathPointCompletionDistance) {
					_isMovingOnPatrol = false;
					_timeCounter = StopDurations [_currentPathPointIndex];
					
					setNextPath ();
				}
			} else {
				_timeCounter -= Time.smoothDeltaTime;
				if (_timeCounter <= 0) {
					_isMovingOnPatrol = true;
				}
			}
		}

		// Short-circuiting sets the priority: hero reach, then detonation count, then annoy count,
		// and the tint updates only if none raised an event. An extinguisher stun makes
		// handleHeroReach return false, so the beat checks still run that frame.
		if (!handleHeroReach () && !handleRightCount (RightBeatsToDetonate) && !handleWrongCount (WrongBeatsToAnnoy)) {
			handleExcitementLevels ();
		}

	}
	
	void tranceLeave ()
	{
		restoreMaterial ();

		DanceParticles.SetActive (false);
	
	
	}
	
	void annoyInit ()
	{

		// This counts only an arrival from Trance, not a zombie calming down from Engage.
		if ((ZombieStates)_fsm.PreviousStateKey == ZombieStates.Trance) {
			GameStats.ZombiesMolested++;		
		}

		SoundUtils.PlayRandomSoundFromList (audio, AnnoyedSounds, false);
		AnnoyedIcon.SetActive (true);

		AnimationRef.CrossFade ("annoy");

	}
	
	void annoyUpdate ()
	{
		playAfterTimedSilence (AnnoyedSounds);


		// With the default values, 5 unbroken right beats return to Trance and 2 wrong beats
		// escalate to Alert; the right check goes first.
		if (!handleRightCount (RightBeatsToPleaseAnnoyed)) {
			handleWrongCount (WrongBeatsToAnnoy);
		}
	}
	
	void annoyLeave ()
	{
		AnnoyedIcon.SetActive (false);
	
	
	}
	
	void alertInit ()
	{
		AnimationRef.CrossFade ("mad");

		SoundUtils.PlayRandomSoundFromList (audio, AlertSounds, true);
		AlertIcon.SetActive (true);

	}
	
	void alertUpdate ()
	{
		// Alert lasts while the mad clip plays, and once it stops, AnimationEnd leads to Engage.
		if (!AnimationRef.IsPlaying ("mad")) {
			_fsm.HandleEvent (ZombieEvents.AnimationEnd);
		}
	}
	
	void alertLeave ()
	{
		AlertIcon.SetActive (false);
	
	
	}
	
	void engageInit ()
	{
		SoundUtils.PlayRandomSoundFromList (audio, EngageSounds, false);
		RageParticles.SetActive (true);

		AnimationRef.CrossFade ("engage");
	
	}
	
	void engageUpdate ()
	{

		playAfterTimedSilence (EngageSounds);

		Vector3 vectorToTarget = _hero.transform.position - Position;
		followTargetHorizontally (vectorToTarget, EngageMoveSpeed);
		rotateTowardsTargetHorizontally (vectorToTarget, EngageRotationSpeed);
		
		// Reaching the hero leads to Attack; otherwise 10 unbroken right beats by default calm the
		// zombie to Annoyed. This state does not check wrong beats.
		if (!handleHeroReach ()) {
			handleRightCount (RightBeatsToPleaseEngaging);
		}


	}
	
	void engageLeave ()
	{
		RageParticles.SetActive (false);
	
	}
	
	void attackInit ()
	{
		// The first bite uses a fixed 0.5 to 1.5 pitch, and later bites use BiteSoundMinPitch to
		// BiteSoundMaxPitch; the pitch stays set on the source. Attack has no exit, so biting
		// repeats.
		audio.pitch = UnityEngine.Random.Range (.5f, 1.5f);
		audio.PlayOneShot (_biteSound);

		Events.OnInstantSfx.EmitParams (this, Center, InstantSfxNames.DeathBlood);

		AnimationRef.CrossFade ("bite");

		_hero.Attacked ();
	}
	
	void attackUpdate ()
	{
		playBiteSoundsAfterTimedSilence ();
	}
	
	void attackLeave ()
	{
	
	}
	
	void explodingInit ()
	{

		GameStats.ZombiesExploded++;
		Events.OnInstantSfx.EmitParams (this, Center, InstantSfxNames.ZombieExplosion);

		// Deactivating the GameObject stops Update, so the Exploding update callback is not
		// reached afterwards.
		gameObject.SetActive (false);
	
	}
	
	void explodingUpdate ()
	{

	
	
	}
	
	void explodingLeave ()
	{
	
	
	}
	
	void stunnedInit ()
	{
		StunnedIcon.SetActive (true);
		_timeCounter = StunDuration;
	}
	
	void stunnedUpdate ()
	{
		_timeCounter -= Time.deltaTime;
		if (_timeCounter <= 0) {
			_fsm.HandleEvent (ZombieEvents.Recover);
		}
	}
	
	void stunnedLeave ()
	{
		StunnedIcon.SetActive (false);
	}
	
	#endregion
	
	
	private void setNextPath ()
	{
		++_currentPathPointIndex;
		// Wraps after the last point so the patrol loops: with 3 points the order is 0, 1, 2, 0.
		if (_currentPathPointIndex > PathPoints.Length - 1) {
			_currentPathPointIndex = 0;
		}
	}

	private float GetDistanceFromHero ()
	{
		return Vector3.Distance (_hero.Position, Position);
	}
	
	private void followTargetHorizontally (Vector3 vectorToTarget, float speed)
	{
		// Direction times speed times frame time moves speed units per second; a zero offset
		// normalises to zero, so the zombie stays put.
		Vector3 velocity = vectorToTarget.normalized * speed * Time.deltaTime;
		velocity.y = 0;

		_charController.Move (velocity);
	}
	
	private void rotateTowardsTargetHorizontally (Vector3 vectorToTarget, float rotationSpeed)
	{

		vectorToTarget.y = 0;

		Quaternion rot = Quaternion.LookRotation (vectorToTarget);
		// Slerping by rotationSpeed × deltaTime covers a fraction of the remaining angle each
		// frame, e.g. 5 × 0.02 s turns 10% of the way, so turns ease out.
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, rotationSpeed * Time.deltaTime);
	}
	
	private bool handleRightCount (int limit)
	{
		
		bool emitted = false;
		
		// The flag clears whether or not the limit was met, so each beat is tested once, and
		// firing resets the count. Example: with limit 5, the fifth unbroken right beat raises
		// Please.
		if (_checkRightBeat) {
			if (_rightBeatCount >= limit) {
				_fsm.HandleEvent (ZombieEvents.Please);
				_rightBeatCount = 0;
				emitted = true;
			}
			_checkRightBeat = false;
		}
		
		return emitted;
	}

	private bool handleWrongCount (int limit)
	{
		bool emitted = false;

		if (_checkWrongBeat) {
			if (_wrongBeatCount >= limit) {
				_fsm.HandleEvent (ZombieEvents.Molest);
				_wrongBeatCount = 0;
				emitted = true;
			}
			_checkWrongBeat = false;
		}

		return emitted;
	}

	private bool handleHeroReach ()
	{

		bool emitted = false;

		if (!GameStats.GodMode) {
			if ((_hero.transform.position - Position).magnitude <= ReachHeroTolerance) {

				// Carrying an extinguisher turns contact into a stun plus SpreadExtinguisher, and
				// the method reports false so callers keep checking beats.
				if (_hero.ExtinguisherCarryRef.activeSelf) {
					Stun ();
					_hero.SpreadExtinguisher ();
				} else {
					_fsm.HandleEvent (ZombieEvents.Reach);
					emitted = true;
				}
			}
		}
		
		return emitted;
	}
	
	private void handleDebugInputEvents ()
	{

		// Up raises Please and Down raises Molest on every zombie, whatever its distance; Left
		// Shift only changes the message text.
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			if (Input.GetKey (KeyCode.LeftShift)) {
				_fsm.HandleEvent (ZombieEvents.Please);
				Events.OnScreenMessage.EmitParams (this, "Debug all zombies pleased", Color.green);
			} else {
				_fsm.HandleEvent (ZombieEvents.Please);
				Events.OnScreenMessage.EmitParams (this, "Debug close zombies pleased", Color.cyan);
			}

		} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			if (Input.GetKey (KeyCode.LeftShift)) {
				_fsm.HandleEvent (ZombieEvents.Molest);
				Events.OnScreenMessage.EmitParams (this, "Debug all zombies molested", Color.cyan);
			} else {
				_fsm.HandleEvent (ZombieEvents.Molest);
				Events.OnScreenMessage.EmitParams (this, "Debug close zombies molested", Color.cyan);
			}
		}
	}

	// SOUNDS ******************************************
	private void playAfterTimedSilence (List<AudioClip> soundListToPickAndPlay)
	{
		// The silence countdown runs only while the source is idle; when it expires, a random clip
		// plays and a new pause between SilentMinTime and SilentMaxTime is drawn.
		if (!audio.isPlaying) {
			_silentTimeCount -= Time.deltaTime;
			if (_silentTimeCount <= 0) {
				SoundUtils.PlayRandomSoundFromList (audio, soundListToPickAndPlay);
				_silentTimeCount = UnityEngine.Random.Range (SilentMinTime, SilentMaxTime);
			}
		}
	}
	
	private void playBiteSoundsAfterTimedSilence ()
	{
		
		if (!audio.isPlaying) {
			_silentTimeCount -= Time.deltaTime;
			if (_silentTimeCount <= 0) {
				audio.pitch = UnityEngine.Random.Range (BiteSoundMinPitch, BiteSoundMaxPitch);
				audio.PlayOneShot (_biteSound);
				_silentTimeCount = UnityEngine.Random.Range (SilentMinTime, SilentMaxTime);
	
			}
		}
	}
	
	private void handleIconsContainer ()
	{
		// All zombies share one container found by name, and the first zombie to find none creates
		// it; reparenting detaches the icons from the zombie's transform.
		GameObject go = GameObject.Find (IconsContainerName);

		if(go == null)
		{
			go = new GameObject(IconsContainerName);
		}

		Transform iconsContainer = go.transform;

		AlertIcon.transform.parent = iconsContainer;
		AnnoyedIcon.transform.parent = iconsContainer;
		StunnedIcon.transform.parent = iconsContainer;
	}

	private void createOwnMaterial ()
	{
		_zombieOwnMaterial = Instantiate (ZombieMainRenderer.material) as Material;
		ZombieMainRenderer.material = _zombieOwnMaterial;
	}

	private void restoreMaterial ()
	{
		_zombieOwnMaterial.SetColor ("_Color", Color.white);
		_zombieOwnMaterial.SetFloat ("Outline", .1f);
		_zombieOwnMaterial.SetColor ("_OutlineColor", Color.black);
	}

	private void handleExcitementLevels ()
	{

		// Right counts 1 to 4 step the tint toward red and thicken the outline; 0 or 5 and above
		// leave the material as it is, so with RightBeatsToDetonate 15, beats 5 to 14 keep the
		// level-4 look.
		if (_rightBeatCount == 1) {
			_zombieOwnMaterial.SetColor ("_Color", new Color (.65f, .25f, .25f));
			_zombieOwnMaterial.SetFloat ("Outline", .25f);
			_zombieOwnMaterial.SetColor ("_OutlineColor", Color.red);
		} else if (_rightBeatCount == 2) {
			_zombieOwnMaterial.SetColor ("_Color", new Color (.75f, .25f, .25f));
			_zombieOwnMaterial.SetFloat ("Outline", .5f);
		} else if (_rightBeatCount == 3) {
			_zombieOwnMaterial.SetColor ("_Color", new Color (.85f, .25f, .25f));
			_zombieOwnMaterial.SetFloat ("Outline", .75f);
		} else if (_rightBeatCount == 4) {
			_zombieOwnMaterial.SetColor ("_Color", new Color (.95f, .25f, .25f));
			_zombieOwnMaterial.SetFloat ("Outline", 1f);
		}
	
	}

	private void handleEnergyOff ()
	{
		// Only Trance and Annoyed react to zero energy; after the move to Alert the state test
		// fails, so later frames do not raise the event again.
		if (GameStats.Energy <= 0) {
			if (State == ZombieStates.Trance || State == ZombieStates.Annoyed) {
				restoreMaterial ();
				_fsm.HandleEvent (ZombieEvents.EnergyOff);
			}
		}

	}
}
