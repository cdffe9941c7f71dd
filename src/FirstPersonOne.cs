/*
 * Drives a first-person player body through a Rigidbody and capsule, and runs the level flow
 * around it. FixedUpdate turns keyboard axes into clamped velocity changes, a jump and its own
 * gravity, while the collision callbacks decide from contact points whether the body stands on
 * ground and whether the slope is walkable, which feeds the next physics step. OnTriggerEnter
 * matches the entered collider's name to teleport the player to hard-coded respawn points, close
 * finished rooms, count progress, mark checkpoint switches and track the current floor. Teleports
 * lock control through the shared static g_isLockedControl until OnCollisionStay releases it.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class FirstPersonOne : MonoBehaviour
{
    /// <summary>
    /// A respawn point: a world position plus the rotation written to the transform's localRotation
    /// on arrival.
    /// </summary>
    public struct RespawnPosition{
		public Vector3 position;
		public Quaternion orientationLookAt;
	}
	/// <summary>
	/// Tuning values: walk speed in units per second, the per-step cap on each horizontal velocity
	/// change, jump apex height, the downward acceleration applied by hand, and the fraction of
	/// input applied as velocity change while airborne.
	/// </summary>
	private float walkSpeed = 6.0f;
	private float maxVelocityChange = 10.0f;
	private float jumpHeight = 2.0f;
	private float gravity = 10.0f;
	private float inAirControl = 0.2f;
	/// <summary>
	/// Seconds since the last jump. With m_bIsJumping it blocks a new jump until 0.5 s have passed
	/// and a contact has been recorded.
	/// </summary>
	private float m_fCptJump=0;
	private bool m_bIsJumping=false;
	private bool _canJump=true;
	private bool m_bJumpPressed=false;
	/// <summary>
	/// Shared lock: while true, FixedUpdate skips keyboard movement. Every teleport in this class
	/// sets it, and OnCollisionStay clears it.
	/// </summary>
	public static bool g_isLockedControl = false;
	/// <summary>
	/// Makes OnCollisionStay skip one unlock after a teleport, so control returns only on a later
	/// contact step.
	/// </summary>
	private bool _isPassedTriggerExit=false;
	
	private Vector3 targetVelocity = Vector3.zero;
	/// <summary>
	/// Velocity of the rigidbody under the feet, added to the walk target so the player moves along
	/// with it; zero on static ground.
	/// </summary>
	private Vector3 groundVelocity = Vector3.zero;
	[HideInInspector]
	public bool isGrounded = false;
	[HideInInspector]
	public string m_sContactWith = string.Empty;
	private int _numCollisionContact = 0;
	/// <summary>
	/// False when the last contact examined leans 35 degrees or more from up; walking input is then
	/// not scaled by walkSpeed.
	/// </summary>
	private bool canWalk = true;
	private CapsuleCollider capsule;
	/// <summary>
	/// Names of the ground collider under the player and the one before it, tracked only once
	/// m_bIsInLevel6 is set.
	/// </summary>
	private string m_sActualCollider="Hallway6";
	private string m_sPreviousCollider="Hallway6";
	/// <summary>
	/// The floor target triggers set these so that exactly one floor flag is true; it picks the
	/// spawn used by UltraPhatDeathZone.
	/// </summary>
	private bool m_bIsInLevel6 = false;
	private bool m_bIsInFloor1 = true;
	private bool m_bIsInFloor2 = false;
	private bool m_bIsInFloor3 = false;
	/// <summary>
	/// Count of floor-1 rooms completed; the third completion opens the way to floor 2.
	/// </summary>
	private int numRoomSucceed = 0;
	
	private RespawnPosition respawnFloor1;
	private RespawnPosition lastRespawnFloor1;
	private RespawnPosition respawnFloor2;
	private RespawnPosition respawnFloor3;
	private RespawnPosition respawnDeathPlayPause;
	private RespawnPosition respawnDeathForward;
	private RespawnPosition respawnDeathRewind;
	private RespawnPosition respawnDeathLevel4;
	private RespawnPosition respawnDeathLevel4Switch1;
	private RespawnPosition respawnDeathLevel4Switch2;
	private RespawnPosition respawnDeathLevel5;
	private RespawnPosition respawnDeathLevel5Switch1;
	private RespawnPosition respawnDeathLevel5Switch2;
	private RespawnPosition respawnDeathLevel6;
	private RespawnPosition respawnDeathLevel6Cyl2;
	/// <summary>
	/// Static values shared with other classes; this class sets g_blurSpread once in Awake and
	/// g_RotationXAfterRespawn with every respawn.
	/// </summary>
	public static float g_blurSpread;
	
	public static float g_RotationXAfterRespawn;
	
	public static bool g_isActivatedSwitch4L5;
	
	/// <summary>
	/// Checkpoint flags: 1 and 2 for level 4, 3 and 4 for level 5. Within each pair at most one is
	/// true, since the second switch clears the first and the first fires only while both are
	/// false, so the respawn checks can test them in any order.
	/// </summary>
	private bool _isCheckPointSwitch1Activated = false;
	private bool _isCheckPointSwitch2Activated = false;
	private bool _isCheckPointSwitch3Activated = false;
	private bool _isCheckPointSwitch4Activated = false;
	
	//Variables to change element type 
	private bool _cyl2Reached = false;
	/// <summary>
	/// Which sound element transitionElementXtoElementY fades: 1 on arrival at floor 2, 2 after
	/// level 4 or 5 is finished.
	/// </summary>
	private int _numElement = 1;
	/// <summary>
	/// Crossfade timers in seconds: 2 s fade out, 1 s silence, 2 s counted for the fade in;
	/// restored when a transition ends.
	/// </summary>
	private float _timeToDecreaseVolumeElement = 2f;
	private float _timePauseBetweenElement = 1f;
	private bool _transitionElement = false;
	private bool _isPlayingElement3 = false;
	private float _timeToIncreaseVolumeElement = 0f;
	
	//GUI
	private Texture _sightHUD;
	/// <summary>
	/// Fixed pixel position of the sight texture's top-left corner, not adjusted to screen size.
	/// </summary>
	private Vector2 _posSight;
	private Texture _texGUITutoPlayPause;
	private Texture _texGUITutoForward;
	private Texture _texGUITutoRewind;
	private int xLabel;
	private int yLabel;
	/// <summary>
	/// Static tutorial flags drawn by OnGUI; the room exits and DisableGuiTuto clear them.
	/// </summary>
	public static bool _guiTutoPlayPause = false;
	public static bool _guiTutoForward = false;
	public static bool _guiTutoRewind = false;
	
	//Texture of all DarkSwitch
	private Texture _texDarkSwitch;
	/// <summary>
	/// Triangle platform textures: the platform from floor 1 to floor 2 shows texture 2 after one
	/// floor-1 room and texture 3 after two.
	/// </summary>
	private Texture _texTrianglePlatform_2;
	[HideInInspector]
	public Texture _texTrianglePlatform_3;
	private GameObject m_goTrianglePlatform;
	
	private Texture blackBox;
	private GameObject L4PlatformPontonProjection;
	
	private GameObject _goMainCamera;
	public AudioClip clipForward;
	public AudioClip clipRewind;
	public AudioClip clipPlay;
	public AudioClip clipPause;
	public AudioClip clipJump;
	public AudioClip clipRespawn;
	public AudioClip clipSwitch;
	public AudioClip clipTeleportation;
	public AudioClip clipAmbiance1;
	public AudioClip clipAmbiance2;
	public AudioClip clipAmbiance3;
	public AudioClip clipOnde;
	
	/// <summary>
	/// Seconds since the ambience clip was last started; compared with its length to replay it.
	/// </summary>
	private float m_fCptAmbiance=0;
	public static float g_fTotalTime;
	
	/// <summary>
	/// Sibling components on this GameObject, fetched in Awake and called from the trigger
	/// handlers.
	/// </summary>
	DestroyManager m_destroyManager;
	SwitchTextures m_switchTextures;
	ActivateMeshRenderer m_activateMeshRenderer;
	TimeMasterKeyboard m_timeMasterKeyboard;
	
    void Awake()
    {
		// Hides the cursor and locks it to the screen for first-person control.
		Screen.showCursor = false;
		Screen.lockCursor = true;
		

        // Physics no longer rotates the body, so contacts and forces cannot tip the capsule over.
        rigidbody.freezeRotation = true;
        capsule = GetComponent<CapsuleCollider>();
        
        // Start pose: near the floor-1 spawn and facing the same way as it.
        transform.position = new Vector3(-1.868721f, -1.0f, 19.0135f);
		transform.localRotation = new Quaternion(0,-0.9999f,0,0.005f);
		respawnFloor1.position = new Vector3(-1.34787f,-1.4649f,19.6553f);
		respawnFloor1.orientationLookAt = new Quaternion(0,-0.9999f,0,0.005f);
		
		lastRespawnFloor1.position = new Vector3(-1.45507f,-1.4649f,-14.46f);
		lastRespawnFloor1.orientationLookAt = new Quaternion(0,0.03118f,0,0.9995f);
		
		respawnFloor2.position = new Vector3(0.0f,16.02f,18.7f);
		respawnFloor2.orientationLookAt = new Quaternion(0,-0.9999f,0,0.005f);
		
		respawnFloor3.position = new Vector3(-0.78f,39.55f,-3.1f);
		respawnFloor3.orientationLookAt = new Quaternion(0,-0.9999f,0,0.005f);
		
        groundVelocity = Vector3.zero;
		_numCollisionContact = 0;
		isGrounded = false;
		canWalk = true;
		
		//RESPAWN INFO
		respawnDeathPlayPause.position = new Vector3(-39.348f,-1.46f,-1.1388f);
		respawnDeathPlayPause.orientationLookAt = new Quaternion(0,-0.7022f,0,0.712f);
		
		respawnDeathForward.position = new Vector3(1.4359f,-1.46f,-38.3762f);
		respawnDeathForward.orientationLookAt = new Quaternion(0,-0.99f,0,0.005f);
		
		respawnDeathRewind.position = new Vector3(38.6224f,-1.46f,4.7939f);
		respawnDeathRewind.orientationLookAt = new Quaternion(0,-0.7028f,0,-0.7114f);
		
		respawnDeathLevel4.position = new Vector3(54.6771f,16.08f,-2.361f);
		respawnDeathLevel4.orientationLookAt = new Quaternion(0,-0.6807f,0,-0.7326f);
		
		respawnDeathLevel4Switch1.position = new Vector3(100.16f,16.33f,9.11f);
		respawnDeathLevel4Switch1.orientationLookAt = new Quaternion(0,-0.01427f,0,-0.9998f);
		
		respawnDeathLevel4Switch2.position = new Vector3(147.3775f,17.1f,13.045f);
		respawnDeathLevel4Switch2.orientationLookAt = new Quaternion(0,0.4202f,0,-0.9074f);
		
		respawnDeathLevel5.position = new Vector3(-55.66202f,16.029f,-1.389277f);
		respawnDeathLevel5.orientationLookAt = new Quaternion(0,-0.7084f,0,0.7058f);
		
		respawnDeathLevel5Switch1.position = new Vector3(-109.7494f,36.5f,21.27196f);
		respawnDeathLevel5Switch1.orientationLookAt = new Quaternion(0,-0.9130255f,0,-0.4079026f);
		
		respawnDeathLevel5Switch2.position = new Vector3(-78.9279f,52.66f,-1.747f);
		respawnDeathLevel5Switch2.orientationLookAt = new Quaternion(0,-0.6884f,0,0.7252f);
		
		respawnDeathLevel6.position = new Vector3(0.9048218f,39f,-67.84f);
		respawnDeathLevel6.orientationLookAt = new Quaternion(0,-0.999f,0,0.01311572f);
		
		respawnDeathLevel6Cyl2.position = new Vector3(-13.87768f,47.82713f,-112.3823f);
		respawnDeathLevel6Cyl2.orientationLookAt = new Quaternion(0,-0.9517624f,0,-0.3068362f);
		
		//GUI Sight
		_sightHUD = Resources.Load("NewSight") as Texture;
		_posSight.x = 476;
		_posSight.y = 298;
		
		_texDarkSwitch = Resources.Load("SwitchInverse") as Texture;
		//Using for triangle platform L1 to L2
		_texTrianglePlatform_2 = Resources.Load("wPlateformeL1toL2_1")as Texture ;
		_texTrianglePlatform_3 = Resources.Load("wPlateformeL1toL2_2")as Texture ;
		//Tex for GUI Tuto
		_texGUITutoPlayPause = Resources.Load("PlayPause")as Texture ;
		_texGUITutoForward = Resources.Load("Forward")as Texture ;
		_texGUITutoRewind = Resources.Load("Rewind")as Texture ;
		xLabel = Screen.width / 2 -512;
		yLabel = Screen.height-350;
		
		blackBox = Resources.Load("BPlateforme_Standard")as Texture;
		L4PlatformPontonProjection = GameObject.Find("LVL4_PlateformePontonProjection");
		
		g_blurSpread = 0.6f;
		
		g_RotationXAfterRespawn =0.0f;
		
		//SOUND
		_goMainCamera = GameObject.Find("Main Camera");
		_goMainCamera.audio.clip = clipOnde;
		_goMainCamera.audio.volume = 1f;
		_goMainCamera.audio.loop = true;
		_goMainCamera.audio.Play();
		_goMainCamera.audio.PlayOneShot(clipAmbiance1);
		
		//Platform L1 to L2
		m_goTrianglePlatform = GameObject.Find("PlatformL1toL2");
		
		//Scripts
		m_destroyManager = GetComponent<DestroyManager>();
		m_switchTextures = GetComponent<SwitchTextures>();
		m_activateMeshRenderer = GetComponent<ActivateMeshRenderer>();
		m_timeMasterKeyboard = GetComponent<TimeMasterKeyboard>();
    }
    /// <summary>
    /// Runs once per physics step: movement first, then the ambience timer, then the jump press is
    /// dropped so that one press leads to at most one jump attempt.
    /// </summary>
    void FixedUpdate()
    {
		if(!g_isLockedControl)
		{
			ControlWithKeyboard();
		}
		// Inside FixedUpdate Time.deltaTime is the fixed timestep, so this counts physics time
		// even while control is locked; any overshoot past the clip length is dropped on reset.
		m_fCptAmbiance += Time.deltaTime;
		if(m_fCptAmbiance >= clipAmbiance1.length)
		{
			_goMainCamera.audio.PlayOneShot(clipAmbiance1);
			m_fCptAmbiance = 0;
		}
		m_bJumpPressed = false;
    }
    /// <summary>
    /// Reads input every rendered frame; jump presses while timeScale is 0 are ignored.
    /// </summary>
    void Update()
    {
		// A press is kept for the next physics step, which a frame may not have.
		if(Input.GetButtonDown("Jump") && Time.timeScale > 0)
			m_bJumpPressed = true;
    }
    /// <summary>
    /// Applies one physics step of player motion. Grounded, it steers the horizontal velocity
    /// toward the input target and may jump; airborne, it adds a fraction of the input directly. It
    /// reads the isGrounded left by the previous step's contact callbacks and clears it at the end.
    /// </summary>
    void ControlWithKeyboard()
	{
		// A jump stays in progress until 0.5 s have passed and some collider is in contact; until
		// then no new jump starts even when grounded.
		if(m_bIsJumping)
		{
			m_fCptJump += Time.deltaTime;
			if(m_fCptJump >=0.5f && m_sContactWith != string.Empty)
			{
				m_bIsJumping=false;
				m_fCptJump=0f;
			}
		}
        // Calculate how fast we should be moving
        if (isGrounded)
        {
			
        	// Raw axes are in local space; TransformDirection turns them into world space along
        	// the player's facing.
        	targetVelocity= new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));	
            targetVelocity = transform.TransformDirection(targetVelocity);
            // On a steep slope the target keeps the raw input scale instead of being multiplied by
            // walkSpeed 6, so the player only creeps.
            if (canWalk)
            {
                targetVelocity.x *= walkSpeed;
                targetVelocity.z *= walkSpeed;
            }
            Vector3 velocity = rigidbody.velocity;
            // Difference needed to reach the target, plus the ground's velocity. Example: a target
            // x of 6 while moving at -6 gives 12, clamped to 10, so a full reversal takes two
            // steps. y is zeroed so walking never fights gravity or the jump.
            Vector3 velocityChange = (targetVelocity - velocity + groundVelocity);
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
            velocityChange.y = 0;
            rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
            // Jump
            if ( m_bJumpPressed && ! m_bIsJumping)
            {
				m_bIsJumping=true;
				
				// Vertical speed is set outright to reach jumpHeight while horizontal speed keeps
				// 80%. isGrounded is cleared so the rest of this step treats the body as airborne.
				rigidbody.velocity = new Vector3(velocity.x *0.8f, CalculateJumpVerticalSpeed(), velocity.z *0.8f);
				isGrounded = false;
				
				_goMainCamera.audio.PlayOneShot(clipJump);
            }
        }
        else
        { 
			// In the air each step adds input times inAirControl as a velocity change, with no
			// clamp: full input held for 10 steps adds about 2 units per second.
			targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));	
			targetVelocity = transform.TransformDirection(targetVelocity) * inAirControl;
			
			rigidbody.AddForce(targetVelocity, ForceMode.VelocityChange);
			
			isGrounded = false;
		}
		// We apply gravity manually for more tuning control
        rigidbody.AddForce(new Vector3 (0, -gravity * rigidbody.mass, 0));
		// Only a contact callback of this step sets it again.
		isGrounded = false;
	}
    /// <summary>
    /// From v² = 2gh: with jumpHeight 2 and gravity 10 this gives √40, about 6.32 units per second,
    /// enough to rise 2 units under the gravity applied in ControlWithKeyboard.
    /// </summary>
    float CalculateJumpVerticalSpeed ()
    {
        return Mathf.Sqrt(2 * jumpHeight * gravity);
    }
    /// <summary>
    /// Marks the player grounded if any contact point lies below the centre of the capsule's bottom
    /// hemisphere, and records what it stands on. Called from OnCollisionEnter and OnCollisionStay.
    /// </summary>
    private void TrackGrounded(Collision collision)
    {
		float maxGroundContactY;
        Bounds bounds = capsule.bounds;
        // The bottom of the bounds plus the radius is the height of the lower sphere's centre, so
        // a contact below it is under the feet rather than at the side. Example: bounds from 0 to
        // 2 with radius 0.5 put the limit at 0.5.
        maxGroundContactY=bounds.min.y + capsule.radius;
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.point.y < maxGroundContactY)
            {
                // Standing on another rigidbody takes its velocity, so walking keeps pace with a
                // moving platform.
                if (collision.rigidbody)
                    groundVelocity = collision.rigidbody.velocity;
                else
                    groundVelocity = Vector3.zero;
                isGrounded = true;
                
                // Only in level 6, a change of ground collider moves the old name into
                // m_sPreviousCollider; staying on one collider leaves both names unchanged.
                if(m_bIsInLevel6 == true && m_sActualCollider != contact.otherCollider.name )
				{
					m_sPreviousCollider=m_sActualCollider;
					m_sActualCollider = contact.otherCollider.name;
				}
            }
            // Set for every contact, ground or not, so it ends as the last contact's collider
            // name; the jump reset only checks that it is non-empty.
            m_sContactWith = contact.otherCollider.name;
        }
    }
    
    /// <summary>
    /// Leaving the object the player is parented to drops the parent. Clearing m_sContactWith holds
    /// back the end of a jump until a new contact sets it again.
    /// </summary>
    void OnCollisionExit(Collision collision)
	{
		if (collision.transform == transform.parent)
            transform.parent = null;
        _numCollisionContact = collision.contacts.Length;
        m_sContactWith = string.Empty;
	}
	/// <summary>
	/// Every physics step with contact: refreshes ground state, decides walkability from the
	/// contact normals and releases the teleport lock.
	/// </summary>
	void OnCollisionStay(Collision collision)
    {
        TrackGrounded(collision);
        float averageNormalY = 0;
        foreach (ContactPoint contact in collision.contacts)
        {
			// Angle between the contact normal and up; 35 degrees or more is too steep. canWalk is
			// reset for each contact, so the last contact decides.
			float angle = Vector3.Angle(Vector3.up,Vector3.Normalize(contact.normal));
			canWalk = true;
			if(angle >= 35f)
			{
				canWalk=false;
			}
			// Once the player has come from the collider named Level6, steep contacts in level 6
			// stay walkable.
			if( m_bIsInLevel6== true && m_sPreviousCollider == "Level6" && !canWalk)
			{
				canWalk = true;
			}
				
            averageNormalY += contact.normal.y;
        }
        _numCollisionContact = collision.contacts.Length;
        averageNormalY /= _numCollisionContact;
        _canJump=true;
        if(_numCollisionContact > 1)
		{
			_canJump=false;
		}
        // An average normal y above 0.8 means the touched surfaces lean less than about 37 degrees
        // from flat on average.
        if (averageNormalY > 0.8)
		{
            _canJump=true;
		}else  {
			_canJump=false;
		}
		// A teleport that sets _isPassedTriggerExit makes the first contact step after it only
		// clear the flag, so the lock is released on the next one. Teleports that leave the flag
		// unset unlock on the first contact step.
		if(_isPassedTriggerExit==true)
		{
			_isPassedTriggerExit=false;
		}
		else
		{
			g_isLockedControl=false;
		}
    }
    /// <summary>
    /// Records ground at first touch. In level 6, after coming from the Level6 collider, the stay
    /// logic runs at once so walkability and the control lock update without waiting a step.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        TrackGrounded(collision);
        if(m_bIsInLevel6 == true && m_sPreviousCollider == "Level6" )
		{
			OnCollisionStay(collision);
		}
    }
    /// <summary>
    /// Handles every named trigger the player enters. The tests are separate ifs on the collider
    /// name, but each name matches only one branch.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
		String col = collider.name;
		// Generic fall zone: returns the player to the spawn of the current floor. It does not set
		// _isPassedTriggerExit, so the first contact step unlocks control.
		if(col == "UltraPhatDeathZone")
		{
			if(m_bIsInFloor1 == true)
			{
				rigidbody.velocity = Vector3.zero;
				g_isLockedControl = true;
				transform.position = respawnFloor1.position;
				transform.localRotation = respawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 0.0f;
			}
			if(m_bIsInFloor2 == true)
			{
				rigidbody.velocity = Vector3.zero;
				g_isLockedControl = true;
				transform.position = respawnFloor2.position;
				transform.localRotation = respawnFloor2.orientationLookAt;
				g_RotationXAfterRespawn = 0.0f;
			}
			if(m_bIsInFloor3 == true)
			{
				rigidbody.velocity = Vector3.zero;
				g_isLockedControl = true;
				transform.position = respawnFloor3.position;
				transform.localRotation = respawnFloor3.orientationLookAt;
				g_RotationXAfterRespawn = 0.0f;
			}
		}
		//LEVEL 1
		if(col == "TriggerExitLevel1")
		{
			_isPassedTriggerExit=true;
			
			_guiTutoPlayPause = false;
			_guiTutoRewind = false;
			
			m_destroyManager.DestroyLevel1();
			// The three floor-1 rooms can be finished in any order; the count, not the room, picks
			// the outcome. On the third the player goes to the last floor-1 spawn and the platform
			// to floor 2 is activated; before that the triangle platform texture advances and the
			// player returns to the floor-1 spawn.
			numRoomSucceed++;
			m_switchTextures.SetNewTextures(numRoomSucceed);
			
			rigidbody.velocity = Vector3.zero;
			g_isLockedControl = true;
			if(numRoomSucceed==3)
			{
				m_timeMasterKeyboard.activePlatformL1toL2();
				_guiTutoForward = true;//ENABLED TUTOS FOR BEGIN LEVELS
				transform.position = lastRespawnFloor1.position;
				transform.localRotation = lastRespawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 183.0f;
				
			}else {
				
				SwitchTexturesTrianglePlatform();
				transform.position = respawnFloor1.position;
				transform.localRotation = respawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 0.0f;
			}
						
			// The room's door is shown and made solid by turning its MeshCollider from trigger
			// into collider, closing the finished room.
			GameObject.Find("Porte1").renderer.enabled = true;
			MeshCollider doorCollider = GameObject.Find("Porte1").GetComponent<MeshCollider>();
			doorCollider.isTrigger =false;
			_goMainCamera.audio.PlayOneShot(clipTeleportation);
					
		}
		
		// Same flow as the level 1 exit; only the order of the destroy and texture calls differs.
		if(col =="TriggerExitLevel2")
		{
			_isPassedTriggerExit=true;
			
			_guiTutoPlayPause = false;
			_guiTutoRewind = false;
			
			numRoomSucceed++;
			rigidbody.velocity = Vector3.zero;
			g_isLockedControl = true;
			if(numRoomSucceed==3)
			{
				m_timeMasterKeyboard.activePlatformL1toL2();
				_guiTutoForward = true;//ENABLED TUTOS FOR BEGIN LEVELS
				transform.position = lastRespawnFloor1.position;
				transform.localRotation = lastRespawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 183.0f;
			}else {
				
				SwitchTexturesTrianglePlatform();
				transform.position = respawnFloor1.position;
				transform.localRotation = respawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 0.0f;
			}
			
			m_destroyManager.DestroyLevel2();
			m_switchTextures.SetNewTextures(numRoomSucceed);
			
			GameObject.Find("Porte2").renderer.enabled = true;
			MeshCollider doorCollider = GameObject.Find("Porte2").GetComponent<MeshCollider>();
			doorCollider.isTrigger =false;
			_goMainCamera.audio.PlayOneShot(clipTeleportation);
		}
		// Same flow again for the third floor-1 room.
		if(col =="TriggerExitLevel3")
		{
			_isPassedTriggerExit=true;
			_guiTutoPlayPause = false;
			_guiTutoRewind = false;
			
			numRoomSucceed++;
			rigidbody.velocity = Vector3.zero;
			g_isLockedControl = true;
			if(numRoomSucceed==3)
			{
				m_timeMasterKeyboard.activePlatformL1toL2();
				_guiTutoForward = true;//ENABLED TUTOS FOR BEGIN LEVELS
				transform.position = lastRespawnFloor1.position;
				transform.localRotation = lastRespawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 183.0f;
			}else
			{
				
				SwitchTexturesTrianglePlatform();
				transform.position = respawnFloor1.position;
				transform.localRotation = respawnFloor1.orientationLookAt;
				g_RotationXAfterRespawn = 0.0f;
			}
			m_switchTextures.SetNewTextures(numRoomSucceed);
			m_destroyManager.DestroyLevel3();
			
			GameObject.Find("Porte3").renderer.enabled = true;
			MeshCollider doorCollider = GameObject.Find("Porte3").GetComponent<MeshCollider>();
			doorCollider.isTrigger =false;
			_goMainCamera.audio.PlayOneShot(clipTeleportation);
		}
		
		//LEVEL 4
		if(col =="TriggerExitLevel4")
		{
			// Level 4 and 5 exits return the player to the floor-2 spawn and add to both room
			// counters; activePlatformL2toL3 is called on each exit, and _numElement 2 selects the
			// second sound element.
			rigidbody.velocity = Vector3.zero;
			transform.position = respawnFloor2.position;
			transform.localRotation = respawnFloor2.orientationLookAt;
			g_RotationXAfterRespawn = 0.0f;
			g_isLockedControl = true;
			_isPassedTriggerExit=true;
			
			m_destroyManager.DestroyLevel4();
			
			++SwitchTextures.g_nbRoomAchieved;
			
			GameObject.Find("Porte4").renderer.enabled = true;
			MeshCollider doorCollider = GameObject.Find("Porte4").GetComponent<MeshCollider>();
			doorCollider.isTrigger =false;
			_goMainCamera.audio.PlayOneShot(clipTeleportation);
			
			_numElement=2;
			m_timeMasterKeyboard._levelCompletedOnFloor2++;
			m_timeMasterKeyboard.activePlatformL2toL3();
		}
		
		//LEVEL 5
		if(col =="TriggerExitLevel5")
		{
			rigidbody.velocity = Vector3.zero;
			transform.position = respawnFloor2.position;
			transform.localRotation = respawnFloor2.orientationLookAt;
			g_RotationXAfterRespawn = 0.0f;
			g_isLockedControl = true;
			_isPassedTriggerExit=true;
			
			
			GameObject.Find("Porte5").renderer.enabled = true;
			MeshCollider doorCollider = GameObject.Find("Porte5").GetComponent<MeshCollider>();
			doorCollider.isTrigger =false;
			_goMainCamera.audio.PlayOneShot(clipTeleportation);
			
			m_destroyManager.DestroyLevel5();
			
			++SwitchTextures.g_nbRoomAchieved;
			_numElement=2;
			m_timeMasterKeyboard._levelCompletedOnFloor2++;
			m_timeMasterKeyboard.activePlatformL2toL3();
		}
		//LEVEL 6
		if(col =="TriggerExitLevel6")
		{
			// Final exit: teleports to the floor-3 spawn, shows the credit billboards, then
			// destroys this component and the rigidbody.
			GameObject.Find("Porte6").renderer.enabled = true;
			MeshCollider doorCollider = GameObject.Find("Porte6").GetComponent<MeshCollider>();
			doorCollider.isTrigger =false;
			m_destroyManager.DestroyLevel6();
			
			transform.position = respawnFloor3.position;
			transform.localRotation = respawnFloor3.orientationLookAt;
			g_RotationXAfterRespawn = 0.0f;
			g_isLockedControl = true;
			_goMainCamera.audio.PlayOneShot(clipTeleportation);
			
			//ADD BILLBOARD CREDITS
			GameObject.Find("BillboardCreditsErgo").renderer.enabled = true;
			GameObject.Find("BillboardCreditsGD").renderer.enabled = true;
			GameObject.Find("BillboardCreditsSeldador").renderer.enabled = true;
			GameObject.Find("BillboardCreditsPA").renderer.enabled = true;
			GameObject.Find("BillboardCreditsPribeza").renderer.enabled = true;
			GameObject.Find("BillboardCreditsSon").renderer.enabled = true;
			
			//BUG DE DEPLACEMENT
			rigidbody.velocity = Vector3.zero;
			// Destroy takes effect at the end of the frame, so the rest of this call still runs.
			// Afterwards no rigidbody physics moves the player and this class no longer releases
			// g_isLockedControl.
			Destroy(this);
			Destroy(rigidbody);
		}
		
		//ACTIVATE_DESACTIVATE FLOOR2
		if(col =="TriggerInLevel4")
		{
			m_activateMeshRenderer.ActivateMeshRendererL4();
		}
		if(col == "TriggerInLevel5")
		{
			m_activateMeshRenderer.ActivateMeshRendererL5();
		}
		if(col =="TriggerInLevel6")
		{
			m_activateMeshRenderer.ActivateMeshRendererL6();
			// Turns on the level-6 collider tracking in TrackGrounded and the slope exception in
			// OnCollisionStay; nothing in this class sets it back.
			m_bIsInLevel6=true;
		}
		
		//RESPAWN POSITION
		if(col =="DeathZonePlayPause")
		{
			// Death-zone respawns zero the velocity first so the fall speed is not carried to the
			// new spot, then set the pose, lock control and play the respawn sound.
			rigidbody.velocity = Vector3.zero;
			transform.position = respawnDeathPlayPause.position;
			transform.localRotation = respawnDeathPlayPause.orientationLookAt;
			g_isLockedControl = true;
			g_RotationXAfterRespawn = 90.22053f;
			_isPassedTriggerExit=true;
			_goMainCamera.audio.PlayOneShot(clipRespawn);
		}
		if(col =="DeathZoneForward")
		{
			rigidbody.velocity = Vector3.zero;
			transform.position = respawnDeathForward.position;
			transform.localRotation = respawnDeathForward.orientationLookAt;
			g_RotationXAfterRespawn = 0.0f;
			g_isLockedControl = true;
			_isPassedTriggerExit=true;
			_goMainCamera.audio.PlayOneShot(clipRespawn);
		}
		if(col =="DeathZoneRewind")
		{
			rigidbody.velocity = Vector3.zero;
			transform.position = respawnDeathRewind.position;
			transform.localRotation = respawnDeathRewind.orientationLookAt;
			g_RotationXAfterRespawn = -91.2768f;
			
			g_isLockedControl = true;
			_isPassedTriggerExit=true;
			_goMainCamera.audio.PlayOneShot(clipRespawn);
		}
		
		// Entering this trigger is handled the same as DeathZoneLevel4: the active level-4
		// checkpoint, else the level start.
		if(col =="TriggerTopCafetiere")
		{
			if(_isCheckPointSwitch1Activated == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel4Switch1.position;
				transform.localRotation = respawnDeathLevel4Switch1.orientationLookAt;
				g_RotationXAfterRespawn = -178.9375f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}else if (_isCheckPointSwitch2Activated == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel4Switch2.position;
				transform.localRotation = respawnDeathLevel4Switch2.orientationLookAt;
				g_RotationXAfterRespawn = -230.2741f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}else {
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel4.position;
				transform.localRotation = respawnDeathLevel4.orientationLookAt;
				g_RotationXAfterRespawn = -94.78172f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}
		}
		if(col =="DeathZoneLevel4")
		{
			if(_isCheckPointSwitch1Activated == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel4Switch1.position;
				transform.localRotation = respawnDeathLevel4Switch1.orientationLookAt;
				g_RotationXAfterRespawn = -178.9375f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}else if (_isCheckPointSwitch2Activated == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel4Switch2.position;
				transform.localRotation = respawnDeathLevel4Switch2.orientationLookAt;
				g_RotationXAfterRespawn = -230.2741f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}
			else {
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel4.position;
				transform.localRotation = respawnDeathLevel4.orientationLookAt;
				g_RotationXAfterRespawn = -94.78172f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}
		}
		if(col =="DeathZoneLevel5")
		{
			// The level-5 respawn uses whichever of its two checkpoint switches is active, else
			// the level start.
			if(_isCheckPointSwitch3Activated == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel5Switch1.position;
				transform.localRotation = respawnDeathLevel5Switch1.orientationLookAt;
				g_RotationXAfterRespawn = -48.7193f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			} else if (_isCheckPointSwitch4Activated == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel5Switch2.position;
				transform.localRotation = respawnDeathLevel5Switch2.orientationLookAt;
				g_RotationXAfterRespawn = 92.40637f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}
			else {
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel5.position;
				transform.localRotation = respawnDeathLevel5.orientationLookAt;
				g_RotationXAfterRespawn = 89.22142f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}
		}
		if(col =="DeathZoneLevel6")
		{
			// Once RespawnCyl2Level6 has been entered, the level-6 respawn moves to the second
			// point for the rest of the run.
			if(_cyl2Reached == true)
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel6Cyl2.position;
				transform.localRotation = respawnDeathLevel6Cyl2.orientationLookAt;
				g_RotationXAfterRespawn = -36.31034f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}else
			{
				rigidbody.velocity = Vector3.zero;
				transform.position = respawnDeathLevel6.position;
				transform.localRotation = respawnDeathLevel6.orientationLookAt;
				g_RotationXAfterRespawn = 0.92f;
				g_isLockedControl = true;
				_isPassedTriggerExit=true;
				_goMainCamera.audio.PlayOneShot(clipRespawn);
			}
		}
		if(col =="RespawnCyl2Level6")
		{
			_cyl2Reached=true;
		}
		
		//SWITCH LEVEL 4 AND LEVEL 5
		
		//SWITCH LEVEL 4
		if(col =="CapsuleJesus1")
		{
			// Each switch fires only once. Hitting it again, or after the next switch, neither
			// changes its texture nor plays the sound.
			if(_isCheckPointSwitch1Activated == false && _isCheckPointSwitch2Activated == false)
			{
				GameObject.Find("CapsuleJesus1").renderer.material.mainTexture = _texDarkSwitch;
				_isCheckPointSwitch1Activated = true;
				// Besides setting the checkpoint, switch 1 turns the fast platform's box collider
				// into a trigger, so the player passes through where it blocked before.
				BoxCollider fastPlatformCollider = GameObject.Find("BoxCollisionL4PlateformeRapide").GetComponent<BoxCollider>();
				fastPlatformCollider.isTrigger=true;
				_goMainCamera.audio.PlayOneShot(clipSwitch);
			}
		}
		if(col =="CapsuleJesus2")
		{
			if(_isCheckPointSwitch2Activated == false)
			{
				// Switch 2 replaces switch 1 as the level-4 checkpoint.
				_isCheckPointSwitch1Activated = false;
				_isCheckPointSwitch2Activated = true;
				GameObject.Find("CapsuleJesus2").renderer.material.mainTexture = _texDarkSwitch;
				_goMainCamera.audio.PlayOneShot(clipSwitch);
			}
		}
		
		//SWITCH LEVEL 5
		if(col =="CapsuleJesus3")
		{
			if(_isCheckPointSwitch3Activated == false && _isCheckPointSwitch4Activated == false)
			{
				GameObject.Find("CapsuleJesus3").renderer.material.mainTexture = _texDarkSwitch;
				_isCheckPointSwitch3Activated = true;
				_goMainCamera.audio.PlayOneShot(clipSwitch);
			}
		}
		if(col =="CapsuleJesus4")
		{
			if(_isCheckPointSwitch4Activated == false)
			{
				GameObject.Find("CapsuleJesus4").renderer.material.mainTexture = _texDarkSwitch;
				_isCheckPointSwitch3Activated = false;
				_isCheckPointSwitch4Activated = true;
				// Static flag read outside this class; nothing here resets it.
				g_isActivatedSwitch4L5 = true;
				_goMainCamera.audio.PlayOneShot(clipSwitch);
			}
		}
		
		//CHANGE FLOOR
		if(col == "TriggerTargetFloor2")
		{
			// Arriving on floor 2 frees floor 1 and selects sound element 1.
			_numElement=1;
			
			m_destroyManager.DestroyFloor1();
			m_bIsInFloor1 = false;
			m_bIsInFloor2 = true;
			m_bIsInFloor3 = false;
		}
		if(col == "TriggerTargetFloor3")
		{
			m_bIsInFloor1 = false;
			m_bIsInFloor2 = false;
			m_bIsInFloor3 = true;
		}
		
		//DISALBE GUI TUTO PLAY PAUSE
		if(col=="DisableGuiTuto")
		{
			_guiTutoPlayPause=false;
			_guiTutoForward=false;
			_guiTutoRewind=false;
			// Besides hiding the tutorials, sets the time master's FactorSpeed to 1.9.
			m_timeMasterKeyboard.FactorSpeed = 1.9f;
		}
    }
    
    /// <summary>
    /// Shows progress on the triangle platform: one room done gives texture 2, two give texture 3;
    /// any other count leaves the texture as it is.
    /// </summary>
    void SwitchTexturesTrianglePlatform()
    {
		if(numRoomSucceed == 1)
		{
			m_goTrianglePlatform.renderer.material.mainTexture = _texTrianglePlatform_2;
		}
		if(numRoomSucceed == 2)
		{
			m_goTrianglePlatform.renderer.material.mainTexture = _texTrianglePlatform_3;
		}
    }
    
    /// <summary>
    /// Draws nothing while MenuPause.g_bPauseGame is set. The tutorial images share one fixed
    /// rectangle, so with several flags on, the later one is drawn over the earlier.
    /// </summary>
    void OnGUI()
    {
		if(!MenuPause.g_bPauseGame)
		{
			GUI.Label(new Rect(_posSight.x,_posSight.y,_sightHUD.width,_sightHUD.height),_sightHUD);
			
			if(_guiTutoPlayPause == true)
			{
				GUI.Label(new Rect(276.5f,450,400,100),_texGUITutoPlayPause);
			}
			if(_guiTutoForward == true)
			{
				GUI.Label(new Rect(276.5f,450,400,100),_texGUITutoForward);
			}
			if(_guiTutoRewind == true)
			{
				GUI.Label(new Rect(276.5f,450,400,100),_texGUITutoRewind);
			}
		}
		
	}

	
	/// <summary>
	/// Fades the current sound element out over 2 s, waits 1 s, then counts 2 s before ending the
	/// transition and resetting its timers. Each call advances it by one frame's Time.deltaTime.
	/// The volume passed is the remaining fade time over 2, so 2 s left gives 1 and 1 s left gives
	/// 0.5. The fade-in time is only counted here.
	/// </summary>
	void transitionElementXtoElementY()
	{
		// The fade timer counts down on every call, whichever branch runs.
		_timeToDecreaseVolumeElement -= Time.deltaTime;
		if(_numElement==1)
		{
			if(_timeToDecreaseVolumeElement > 0)
			{
				SoundManager.DecreaseVolumeElement1(_timeToDecreaseVolumeElement/2);
			}else {
				_timePauseBetweenElement -= Time.deltaTime;
				
				if(_timePauseBetweenElement < 0)
				{
					_timeToIncreaseVolumeElement += Time.deltaTime;
					if(_timeToIncreaseVolumeElement > 2 )
					{
						
						_transitionElement=false;
						
						_timePauseBetweenElement = 1f;
						_timeToDecreaseVolumeElement = 2f;
						_timeToIncreaseVolumeElement = 0;
					}
					
				}
			}
		}else {
			// For element 2 the sequence runs once: at its end _isPlayingElement3 is set, and the
			// pause timer is not restored.
			if(!_isPlayingElement3)
			{
				if(_timeToDecreaseVolumeElement > 0)
				{
					SoundManager.DecreaseVolumeElement2(_timeToDecreaseVolumeElement/2);
				}else {
					_timePauseBetweenElement -= Time.deltaTime;
					
					if(_timePauseBetweenElement < 0)
					{
						_timeToIncreaseVolumeElement += Time.deltaTime;
						if(_timeToIncreaseVolumeElement > 2 )
						{
							
							_transitionElement=false;
							
							_timeToDecreaseVolumeElement = 2f;
							_timeToIncreaseVolumeElement = 0;
							_isPlayingElement3 = true;
						}
						
					}
				}
			}
		}
		
	}
}
