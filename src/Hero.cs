/*
 * Controls the player character through a three-state Fsm: Idle and Walk read the mouse, turning
 * toward the cursor on the ground plane and moving while the left button is held. Attacked sends
 * either living state to Death, which emits OnHeroDeath and loads LevelSelection after
 * DeathTimeDelay. Boost, called by EnergyDrink, tints per-instance material copies yellow and
 * raises speed until a countdown restores them. The lantern lights follow whether energy is above
 * zero.
 */
using UnityEngine;

public class Hero : MonoBehaviour
{
    // External references
	public GameCamera GameCameraRef;
    public GameObject ExtinguisherCarryRef;
    public Renderer BodyRenderer;
    public Renderer HairRenderer;
    
    // Unity Setup
	public float rotationSpeed;
	public float MoveSpeed;
    public float BoostMoveSpeed = 10;
    public float DeathTimeDelay;
    public float EnergyDrinkDuration = 4;
	
    public Animation AnimationRef;
    public Light LanternSpotLight;
    public Light LanternPointLight;
    
    private Vector3 vectorToTarget = Vector3.zero; // Store the vector to target after a rotation
	
    private CharacterController _charController;
    private Fsm _fsm;
    private float _deathTimeCount;
    private bool _hasBoost;
    /// <summary>
    /// Per-hero copies made in Awake so recolouring does not change the shared materials.
    /// </summary>
    private Material _bodyMaterialCopy;
    private Material _hairMaterialCopy;
    /// <summary>
    /// Read before the copies are made; hair is restored to this when a boost ends.
    /// </summary>
    private Color _originalHairColor;
    private float _energyDrinkTimeCount;
    /// <summary>
    /// MoveSpeed normally, BoostMoveSpeed during a boost.
    /// </summary>
    private float _currentMoveSpeed;

    #region Properties
    
    public Vector3 Position
    {
        get
        {
            return transform.position;   
        }
    }
    
    /// <summary>
    /// Last normalized move direction; set only while the mouse button moves the hero.
    /// </summary>
    public Vector3 Direction
    {
        get;
        protected set;
    }
    
    #endregion
	
	#region Unity Cicles
    
    void Awake()
    {
        _charController = GetComponent<CharacterController>();
        _originalHairColor = HairRenderer.material.color;
        
        createMaterialCopies();
    }
    
	// Use this for initialization
	void Start () 
    {
        _currentMoveSpeed = MoveSpeed;
        initializeFsm();
        Events.OnHeroSentRef.Emit(this, this);
    }
    
    // Update is called once per frame
    void Update () 
	{	
        // The boost timer and lanterns update in every state, including Death.
        _fsm.Update();   
        
        handleEnergyDrink();
        handleLanternLight();
	}
    
    #endregion
    
	//
	// Methods
	//
    
    private void handleMovementInput()
    {
		// Turning happens on every call; movement only while the left button is held.
		vectorToTarget = RotateByInput ();
        
        if(Input.GetMouseButton(0))
        {
			Direction = vectorToTarget.normalized;
			// If the cursor ray misses the plane the vector is zero, so the hero does not move.
			_charController.Move (Direction * _currentMoveSpeed * Time.deltaTime);
            
            // Sent every frame while moving; from Idle it enters Walk, and Walk has no relation
            // for it.
            _fsm.HandleEvent(HeroEvents.Advance);
        }
        else
        {
            _fsm.HandleEvent(HeroEvents.Stop);
        }
    }
    
    public Vector3 RotateByInput()
	{
        // Create a imaginary plane from the camera and find the position of the mouse click
        Plane playerPlane = new Plane(Vector3.up, transform.position);
        
        // Create a raycat based on the click position
        Ray ray = GameCameraRef.camera.ScreenPointToRay(Input.mousePosition);
        
        // Create a float to store the distance of the position
        float hitdist = 0.0f;
        
		// Zero vector default
		Vector3 targetPosition = Vector3.zero;
		
        // Get position
        if (playerPlane.Raycast (ray, out hitdist)) 
        {
			// Get the line of the point ray - camera pos
            Vector3 targetPoint = ray.GetPoint(hitdist);
            // Vector from the hero to the cursor's point on the horizontal plane through the hero,
            // so it has no vertical part.
            targetPosition = targetPoint - transform.position;
            
            // Look rotation
            Quaternion targetRotation = Quaternion.LookRotation(targetPosition);
            // Turns a fraction of the way each frame: rotationSpeed 5 at 0.02 s per frame closes
            // 10% of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
			
        }

		// Zero when the ray is parallel to or points away from the plane.
		return targetPosition;
    }
    
    public void SpreadExtinguisher()
    {
        Events.OnInstantSfx.EmitParams(this, ExtinguisherCarryRef.transform.position, InstantSfxNames.ExtinguisherSpread);
        // Hides the carried extinguisher after playing the spread effect at its position.
        ExtinguisherCarryRef.SetActive(false);
    }
    
    public void Boost()
    {
        _hasBoost = true;
        _bodyMaterialCopy.SetColor("_Color", Color.yellow);
        _bodyMaterialCopy.SetFloat("Outline", 1);
        _bodyMaterialCopy.SetColor("_OutlineColor", Color.yellow);
        _hairMaterialCopy.SetColor("_Color", Color.yellow);
        _hairMaterialCopy.SetFloat("Outline", 1);
        _hairMaterialCopy.SetColor("_OutlineColor", Color.yellow);
        // Another drink restarts the countdown at the full duration rather than adding to it.
        _energyDrinkTimeCount = EnergyDrinkDuration;
        _currentMoveSpeed = BoostMoveSpeed;
    }
    
    public void Attacked()
    {
        // From Idle or Walk this leads to Death; Death has no outgoing relation, so it is final.
        _fsm.HandleEvent(HeroEvents.Attacked);   
    }
    
    #region Fsm
    
    private void initializeFsm()
    {
        _fsm = new Fsm();
        _fsm.AddState(HeroStates.Idle, idleInit, idleUpdate, idleLeave);
        _fsm.AddState(HeroStates.Walk, walkInit, walkUpdate, walkLeave);
        _fsm.AddState(HeroStates.Death, deathInit, deathUpdate, deathLeave);
        
        _fsm.AddEvent(HeroEvents.Advance);
        _fsm.AddEvent(HeroEvents.Stop);
        _fsm.AddEvent(HeroEvents.Attacked);
        
        // Idle and Walk swap on Advance and Stop; both go to Death on Attacked.
        _fsm.SetRelation(HeroStates.Idle, HeroEvents.Advance, HeroStates.Walk);
        
        _fsm.SetRelation(HeroStates.Idle, HeroEvents.Attacked, HeroStates.Death);
        _fsm.SetRelation(HeroStates.Walk, HeroEvents.Stop, HeroStates.Idle);
        
        _fsm.SetRelation(HeroStates.Walk, HeroEvents.Attacked, HeroStates.Death);
        
        _fsm.Start (HeroStates.Idle);
        
        // This is for debug only
        GetComponent<FsmDisplay>().Initialize(_fsm);
    }
    
    private void idleInit()
    {
        AnimationRef.CrossFade("Idle");
        
        // The camera is updated once on entering Idle; Walk updates it every frame.
        GameCameraRef.UpdateByPlayerPos(transform.position);
    }
    
    private void idleUpdate()
    {
        handleMovementInput();
    }
    
    private void idleLeave(){}    

    private void walkInit()
    {
        AnimationRef.CrossFade("Walk");
    }
    
    private void walkUpdate()
    {
        handleMovementInput();
        GameCameraRef.UpdateByPlayerPos(transform.position);
    }
    
    private void walkLeave(){}  
    
    private void deathInit()
    {
        _deathTimeCount = 0;
        AnimationRef.CrossFade("Death");
        // BoomBox disables itself on this event.
        Events.OnHeroDeath.Emit(this);
    }
    
    private void deathUpdate()
    {
        _deathTimeCount += Time.deltaTime;
        // Once DeathTimeDelay seconds pass the level selection scene is loaded.
        if(_deathTimeCount >= DeathTimeDelay)
        {
            Application.LoadLevel("LevelSelection");   
        }
    }
    
    private void deathLeave(){} 

    #endregion
    
    private void createMaterialCopies()
    {
        // Instantiate makes a copy that is assigned back, so later SetColor and SetFloat calls
        // affect only this hero.
        _bodyMaterialCopy = (Material) Instantiate(BodyRenderer.material);
        BodyRenderer.material = _bodyMaterialCopy;
        
        _hairMaterialCopy = (Material) Instantiate(HairRenderer.material);
        HairRenderer.material = _hairMaterialCopy;
    }
    
    private void handleEnergyDrink()
    {
        if(_hasBoost)
        {
            _energyDrinkTimeCount -= Time.deltaTime;
            // Restore uses fixed values: white body, black outline of 0.1, and the hair colour
            // saved in Awake.
            if(_energyDrinkTimeCount <= 0)
            {
                _hasBoost = false;
                _bodyMaterialCopy.SetColor("_Color", Color.white);
                _bodyMaterialCopy.SetFloat("Outline", 0.1f);
                _bodyMaterialCopy.SetColor("_OutlineColor", Color.black);
                _hairMaterialCopy.SetColor("_Color", _originalHairColor);
                _hairMaterialCopy.SetFloat("Outline", 0.1f);
                _hairMaterialCopy.SetColor("_OutlineColor", Color.black);
                _currentMoveSpeed = MoveSpeed;
            }
        }
    }
    
    private void handleLanternLight()
    {
        if(GameStats.Energy > 0)
        {
            // Only the point light's state is checked; both lights are toggled together when
            // energy crosses zero.
            if(!LanternPointLight.enabled)
            {
                LanternPointLight.enabled = true;
                LanternSpotLight.enabled = true;
            }
        }
        else
        {
            if(LanternPointLight.enabled)
            {
                LanternPointLight.enabled = false;
                LanternSpotLight.enabled = false;
            }
        }
    }
}
