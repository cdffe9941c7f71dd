/*
 * Drives the game's time control from the PlayPause, Rewind and Forward buttons: each frame Update
 * turns button state into one signed speed, g_fTimeControl, and applies it to every collected
 * AnimationState, so scene animations run forward, backward, faster or not at all. Awake sorts the
 * scene's animation states into an always-driven list and a trigger list that stays disabled until
 * OnTriggerEnter enables entries by name through saveIndexAnimTrigger. Trigger volumes also set
 * per-level speed factors and arm one-shot switch sequences, which Update then polls each frame
 * through the CaseSwitch methods until each finishes. OnGUI draws a time dial rotated by an angle
 * that Update advances from the current speed.
 */
using UnityEngine;
using System.Collections;

public class TimeMasterKeyboard : MonoBehaviour {
	/// <summary>
	/// Cap for the rewind and forward hold counters; dividing a counter by it gives the 0..1
	/// trigger depth passed to the motion blur.
	/// </summary>
	private float TimeMax = 1.5f;
	private float m_fTotalTime;
	/// <summary>
	/// Static so it is reachable without an instance; it is the per-frame animation speed, where 1
	/// or _defaultVelocityTime is normal, 0 is paused and a negative value plays backward.
	/// </summary>
	public static float g_fTimeControl;

	private enum DefaultState
	{
		PLAY,
		PAUSE,
		REWIND,
		FORWARD};
	
	private DefaultState defaultState;
	/// <summary>
	/// Tracks whether the last speed came from a rewind or forward hold, so Update can ease the
	/// speed back to normal after the button is released.
	/// </summary>
	private DefaultState previousState;
	
	private bool m_bPreviousMousePPDown;
	
	[HideInInspector]
	public float FactorSpeed = 1.9f;
	
	/// <summary>
	/// Added on each frame to the forward counter while m_bIntoTriggerUp is set, so forward speed
	/// climbs almost at once on projection platforms.
	/// </summary>
	private float m_fOffsetSpeed = 1.2f;
	
	
	private DefaultState saveStateBeforeRewindForward = new DefaultState();
	private bool m_bPreviousMouseRewindDown;
	private bool m_bPreviousMouseForwardDown;
	
	private float m_fTimeRewindDown;
	private float m_fTimeForwardDown;
	
	/// <summary>
	/// Speed that PLAY runs at and that easing returns to; TriggerInLevel6 lowers it to 0.4.
	/// </summary>
	private float _defaultVelocityTime = 1.0f;
	
	/// <summary>
	/// Hold counters grow at this rate per second, so from 0 they reach TimeMax 1.5 after about
	/// 0.75 s.
	/// </summary>
	private float m_fIncreaseTime = 2.0f;
	
	/// <summary>
	/// Set when PlayPause is pressed during a rewind hold; it blocks rewind until the Rewind button
	/// is released, so pause wins over the still-held button.
	/// </summary>
	private bool m_bPauseIsPriorityOnRewind;
	private bool m_bPauseIsPriorityOnForward;

	private float m_fCptClipForward;
	private bool m_bPlayClipForward;
	private float m_fCptClipRewind;
	private bool m_bPlayClipRewind;

	//Tableaux d'animation
	public System.Collections.Generic.List<AnimationState> animationsState;
	public System.Collections.Generic.List<AnimationState> animationsTriggerState;
	
	/// <summary>
	/// Maps a trigger clip name to its index in animationsTriggerState, filled in Awake so triggers
	/// can enable clips by name.
	/// </summary>
	private System.Collections.Hashtable saveIndexAnimTrigger;

	//Nos game objects
	private GameObject _goMainCamera ;
	private GameObject _pontRewindDalleBlanche1;
	private GameObject _pontRewindDalleBlanche2;
	private GameObject _goPrisme;
	private GameObject _goMainPlatformL4;

	private Texture blackBox; 
	
	private Texture _blackPlateformeL1toL2;
	private Texture _whitePlateformePrisme;

	
	private bool _onceJesus1 = false;
	private bool _onceJesus2 = false;
	private bool _onceJesus3 = false;
	private bool _onceJesus4 = false;
	
	public int _levelCompletedOnFloor2 = 0;
	
	private bool m_bInLevel6 = false;
	
	private bool m_bInLevel2 = false;
	//A t-il appuyé sur une gachette d'accélération?
	private bool m_bIntoTriggerUp = false;
	
	private Texture _timeHUD;
	private Vector2 _posHUD;
	private Vector2 _posCenterHUD;
	
	private float _fAngleHUD;
	
	private float _fNormalSpeedTimeHUD;
	
	private bool _activateAnimationAfterSwitch1 = false;
	private bool _activateAnimationAfterSwitch2 = false;
	private bool _activateAnimationAfterSwitch3 = false;
	private bool _activateAnimationAfterSwitch4 = false;
	private bool _activateAnimWhiteToBlackSwitch1 = false;
	private bool _activateAnimWhiteToBlackSwitch2 = false;
	private bool _activateAnimWhiteToBlackSwitch3 = false;
	private bool _activateAnimWhiteToBlackSwitch4 = false;

	//Level4 Game Objects
	private GameObject _goPlateformeL4Projection;
	private GameObject _goPlateformeL4TopDAE = null;
	private GameObject _goPlateformeL4BottomDAE = null;
	private GameObject _goPlateformeL4RightDAE = null;
	private GameObject _goPlateformeL4LeftDAE = null;
	private GameObject _goPlateformeL4FrontDAE = null;
	private GameObject _goPlateformeL4PontonProjectionWhiteToBlack = null;
	private GameObject _goPlateformeL4S1Back = null;
	private GameObject _goPlateformeL4S1Front = null;
	private GameObject _goPlateforme3L4 = null;
	private GameObject _goPlateformeDAESwitch1 = null;

	//Level5 GameObjects
	private GameObject _goPlateformeL5TopDAE;
	private GameObject _goPlateformeL5BottomDAE;
	private GameObject _goPlateformeL5RightDAE;
	private GameObject _goPlateformeL5LeftDAE;
	private GameObject _goPlateformeL5FrontDAE;
	private GameObject _goPlateformeL5BackDAE;
	private GameObject _goMasterWhiteToBlackJesus3;
	private GameObject _goPlateformeL5Up3;
	
	private Material matPontonBlack = null;
	private Material matPontonBlack2 = null;
	private Material matPontonBlack3 = null;
	
	private System.Collections.Generic.List<GameObject> m_listPontonWBL5;
	private float m_fCptToBlack = 0f;
	private int m_iNumPontonBlack = 0;
	
	//Script First Person
	private FirstPersonOne m_firstPerson = null;
	
	//Script Noise Effect
	private NoiseEffect m_noiseEffect = null;
	
	//Script Motion Blur
	private MotionBlur m_motionBlur = null;
	
	//Script StreamTexturesL5
	private StreamTexturesL5 m_StreamTexturesPlatform1 = null;
	private StreamTexturesL5 m_StreamTexturesPlatform2 = null;
	
	private bool m_bDisplayScores = false;
	public GUIStyle m_guistyle;
	
	
	void Awake()
	{
		//Get Objects game	
		_goMainCamera = GameObject.Find("Main Camera");
		
		_pontRewindDalleBlanche1 = GameObject.Find("BoxWhite1Rewind");	
		_pontRewindDalleBlanche2 = GameObject.Find("BoxWhite2Rewind");
		
		_goPrisme = GameObject.Find("PlatformL1toL2");


		_goMainPlatformL4 = GameObject.Find("LVL4_Plateforme1");
		
		
		//Define Time HUD and textures
		_timeHUD = Resources.Load("TimeHUD") as Texture;
		
		//Center HUD 
		_posHUD.x = (953 - _timeHUD.width) + 65;
		_posHUD.y = (597 - _timeHUD.height) + 60;
		 
		_posCenterHUD.x = _posHUD.x + (_timeHUD.width / 2f);
		_posCenterHUD.y = _posHUD.y + (_timeHUD.height / 2f);
		
		_fAngleHUD = 0.0f;
		
		_fNormalSpeedTimeHUD = 35.0f;
		
		blackBox = Resources.Load("BPlateforme_Standard") as Texture;
		
		_blackPlateformeL1toL2 = Resources.Load("PlateformeL1toL2") as Texture;
		_whitePlateformePrisme = Resources.Load("wPlateformeL1toL2") as Texture;

		SearchGameObjectLevel4();
		SearchGameObjectLevel5();		
		
		GameObject []listGo = (GameObject[])GameObject.FindSceneObjectsOfType(typeof(GameObject));
		
		//Create state and entry animation; 
		animationsState = new System.Collections.Generic.List<AnimationState>();
		animationsTriggerState = new System.Collections.Generic.List<AnimationState>();
		// Both lists and the map must exist before the loop below, because each trigger clip's
		// index is read back from the list count just after it is added.
		saveIndexAnimTrigger = new System.Collections.Hashtable();
		
		
		int itMaxGo = listGo.Length;

		for (int itGo = 0; itGo < itMaxGo ; itGo++)
		{
			
			
			if(listGo[itGo].animation){
				foreach(AnimationState	state in listGo[itGo].animation 	){
					// Names not starting with '_' are driven every frame, except those starting
					// with 'w' and "defaultAnim", which are left to their own Play calls.
					if(state.name.Length > 0 && state.name[0] != '_')
					{
						
						if (state.name[0] != 'w' && state.name != "defaultAnim")
						{
							animationsState.Add(state);
						}
						
						if (  state.name == "wAnimBridgeForwardWhiteBox" || state.name == "wAnimBridgeForwardWhiteBox2")
						{
							// These two bridge clips start disabled at 5 s; TriggerInLevel3 plays
							// them later on the white slabs.
							state.enabled = false;
							state.time = 5.0f;
						}
							
						
					}
					else{
													
						// Every underscore clip starts disabled and is added to the trigger list;
						// Update only sets the speed of trigger clips that are enabled.
						state.enabled = false;
						animationsTriggerState.Add(state);
						
						 
						int idx = animationsTriggerState.Count ; 
						  
						
						// The index stored is Count-1, the slot just filled; Hashtable.Add throws
						// if two clips share a name.
						saveIndexAnimTrigger.Add(animationsTriggerState[idx-1].name,idx-1);

						
						if ( state.name == "_AnimBridgeRewind")
						{
							
							state.time = 5.0f;
						}
							
							
					}
				}	
			}
			
			
		}
		

		// Fetched after the scan because Update needs these references from its first frame;
		// noise, blur and both texture streams start disabled until gameplay switches them on.
		m_firstPerson = gameObject.GetComponent<FirstPersonOne>();
		m_noiseEffect = _goMainCamera.GetComponent<NoiseEffect>();
		m_noiseEffect.enabled = false;
		m_motionBlur = _goMainCamera.GetComponent<MotionBlur>();
		m_motionBlur.enabled = false;
		m_StreamTexturesPlatform1 = GameObject.Find("Level5_NewInterrupteur1").GetComponent<StreamTexturesL5>();
		m_StreamTexturesPlatform1.enabled = false;
		m_StreamTexturesPlatform2 = GameObject.Find("Level5_NezPlatformInterrupteur2").GetComponent<StreamTexturesL5>();
		m_StreamTexturesPlatform2.enabled = false;
		
		matPontonBlack = Resources.Load("matPontonBlack") as Material;
		matPontonBlack2 = Resources.Load("matPontonBlack2") as Material;
		matPontonBlack3 = Resources.Load("matPontonBlack3") as Material;
		
		// Eleven pontons in fixed order; CaseSwitch4L5 darkens them one by one by index into this
		// list.
		m_listPontonWBL5 = new System.Collections.Generic.List<GameObject>(11);
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object57"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object56"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object55"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object54"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object53"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object52"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object51"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object50"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object49"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object48"));
		m_listPontonWBL5.Add(GameObject.Find("Object01_Object47"));
	}
	
	void Update()
	{
		// Once scores show, the last Time.time stays frozen in m_fTotalTime, so OnGUI displays the
		// time at which TriggerExitLevel6 fired.
		if (!m_bDisplayScores)
		{
			m_fTotalTime = Time.time;
		}
		
		//Continue transitionnal time
		if(previousState == DefaultState.FORWARD)
		{
			// After a forward hold ends, speed drops by 2 per second until it reaches normal; for
			// example from 2.85 to 1.0 takes about 0.93 s. While Forward is still held, the
			// forward block below overwrites this value in the same frame.
			g_fTimeControl -= Time.deltaTime * 2.0f;
			
			if(g_fTimeControl <= _defaultVelocityTime)
			{
				g_fTimeControl = _defaultVelocityTime;
				previousState = DefaultState.PLAY;
			}
		}
		
		if(previousState == DefaultState.REWIND)
		{
			// Rewind recovery rises by 3 per second; from -2.85 back to 1.0 takes about 1.28 s.
			g_fTimeControl += Time.deltaTime * 3.0f;
			
			if(g_fTimeControl >= _defaultVelocityTime)
			{
				g_fTimeControl = _defaultVelocityTime;
				previousState = DefaultState.PLAY;
			}
		}
		
		// Only once easing has finished does the plain state decide the speed, so PLAY does not
		// snap the speed back mid-transition.
		if(previousState != DefaultState.FORWARD && previousState != DefaultState.REWIND)
		{		
			if(defaultState == DefaultState.PLAY)
			{
				g_fTimeControl = _defaultVelocityTime;
				// In normal play the dial turns 35*4 = 140 degrees per second (200 in level 6
				// after _fNormalSpeedTimeHUD becomes 50).
				_fAngleHUD += _fNormalSpeedTimeHUD * Time.deltaTime * 4;
			}
			if(defaultState == DefaultState.PAUSE)
				g_fTimeControl = 0.0f;
		}
		
		// The pause lock lasts only while the button stays down; releasing Rewind or Forward
		// clears it so the next press works again.
		if(m_bPauseIsPriorityOnRewind && !Input.GetButton("Rewind"))
			m_bPauseIsPriorityOnRewind = false;
		if(m_bPauseIsPriorityOnForward && !Input.GetButton("Forward"))
			m_bPauseIsPriorityOnForward = false;
		
		
		if(Input.GetButton("PlayPause"))  
		{
			// Edge detection: the toggle runs only on the first frame of a press, not on every
			// frame the button stays down.
			if(!m_bPreviousMousePPDown)
			{
				if( defaultState  == DefaultState.PLAY )
				{
					
					defaultState = DefaultState.PAUSE; 
					previousState = DefaultState.PAUSE;
					g_fTimeControl = 0.0f;	
					
					m_noiseEffect.enabled = true;
					
					FirstPersonOne._guiTutoPlayPause = false;
					_goMainCamera.audio.PlayOneShot(m_firstPerson.clipPause);
				}
				else
				{
				
					defaultState = DefaultState.PLAY; 
					previousState = DefaultState.PLAY;
					g_fTimeControl =  _defaultVelocityTime;	
						
					m_noiseEffect.enabled = false;
					
					_goMainCamera.audio.PlayOneShot(m_firstPerson.clipPlay);
				}
				
				m_bPreviousMousePPDown = true;
			}
		}
		else
		{
			m_bPreviousMousePPDown = false;
			
		}
		
		
		//rewind
		if(Input.GetButton("Rewind") && !m_bPauseIsPriorityOnRewind)
		{
			
			// The clip plays on the first held frame; the flag is cleared only while the button is
			// held, once the counter passes 1.2 s on a frame where previousState is not REWIND,
			// and the clip plays again on the next held frame.
			if(!m_bPlayClipRewind)
			{
				m_bPlayClipRewind = true;
				_goMainCamera.audio.PlayOneShot(m_firstPerson.clipRewind);
			}
			else
			{
				m_fCptClipRewind += Time.deltaTime;
				
				if(m_fCptClipRewind >= 1.2f && previousState != DefaultState.REWIND)
				{
					m_bPlayClipRewind = false;
					m_fCptClipRewind = 0.0f;
					
				}
			}
			
			
			// Holding PlayPause during a rewind forces pause every frame and sets the lock that
			// blocks further rewind.
			if(Input.GetButton("PlayPause"))
			{
				g_fTimeControl = 0.0f;
				defaultState = DefaultState.PAUSE;
				previousState = DefaultState.PAUSE;
				m_bPauseIsPriorityOnRewind = true;
				m_fTimeRewindDown = 0.0f;
				
				m_noiseEffect.enabled = true;
				
				_goMainCamera.audio.PlayOneShot(m_firstPerson.clipPause);
			}
			else
			{
				// The counter can overshoot TimeMax by one frame's step, since the check happens
				// before the add.
				if(m_fTimeRewindDown < TimeMax)
					m_fTimeRewindDown += Time.deltaTime * m_fIncreaseTime;
				// Negative speed plays animations backward; after 0.5 s held the counter is 1.0,
				// so with FactorSpeed 1.9 the speed is -1.9, reaching about -2.85 at the cap.
				g_fTimeControl =(m_fTimeRewindDown*-1.0f) * FactorSpeed;
				
				// A negative speed turns the dial backward, scaled by 11 instead of forward's 7.
				_fAngleHUD += (g_fTimeControl * 11) * _fNormalSpeedTimeHUD * Time.deltaTime;
				
				m_bPreviousMouseRewindDown = false;
				FirstPersonOne._guiTutoRewind = false;
				
				defaultState = DefaultState.PLAY;
				// PLAY plus previousState REWIND lets the easing branch restore normal speed once
				// the button is released.
				previousState = DefaultState.REWIND;
				
				
				m_noiseEffect.enabled = false;
				
				// The counter is never negative here, so this gives 0..1 (slightly above 1 on an
				// overshoot frame).
				m_motionBlur._enfoncementGachette = Mathf.Abs(m_fTimeRewindDown)/TimeMax;
			}
		}
		else
		{
			m_fTimeRewindDown = 0.0f;
			m_bPreviousMouseRewindDown = false;
		}
		
		//forward
		if(Input.GetButton("Forward") && !m_bPauseIsPriorityOnForward)
		{
			
			if(!m_bPlayClipForward)
			{
				m_bPlayClipForward = true;
				_goMainCamera.audio.PlayOneShot(m_firstPerson.clipForward);
			}
			else
			{
				m_fCptClipForward += Time.deltaTime;
				
				// Forward waits for the full length of its clip, not a fixed 1.2 s, before
				// allowing a replay.
				if(m_fCptClipForward >= m_firstPerson.clipForward.length && previousState != DefaultState.FORWARD)
				{
					m_bPlayClipForward = false;
					m_fCptClipForward = 0.0f;
					
				}
			}
			
			if(Input.GetButton("PlayPause"))
			{
				g_fTimeControl = 0.0f;
				defaultState = DefaultState.PAUSE;
				previousState = DefaultState.PAUSE;
				m_bPauseIsPriorityOnForward = true;
				// Pausing during forward leaves the counter at 0.8, so the next forward hold
				// starts from that value instead of zero.
				m_fTimeForwardDown = 0.8f;
				
				m_noiseEffect.enabled = true;
				
				_goMainCamera.audio.PlayOneShot(m_firstPerson.clipPause);
			}
			else
			{
				if(m_fTimeForwardDown < TimeMax)
				{
					if(!m_bIntoTriggerUp)
					{
						m_fTimeForwardDown += Time.deltaTime * m_fIncreaseTime;
					}
					else
					{				
						// On projection platforms each frame adds a flat 1.2 on top of the normal
						// step, so one frame takes the counter from 0 past TimeMax.
						m_fTimeForwardDown += Time.deltaTime * m_fIncreaseTime + m_fOffsetSpeed;
					}
				}		
				
				// For example at the cap 1.5 with FactorSpeed 1.9 this gives 2.85; in level 2 with
				// FactorSpeed 3.0 it gives 4.5, which the clamp below lowers to 4.0.
				g_fTimeControl = m_fTimeForwardDown * FactorSpeed;
				
				
				_fAngleHUD += (g_fTimeControl * 7) * _fNormalSpeedTimeHUD * Time.deltaTime;
				
				m_bPreviousMouseForwardDown = true;
				defaultState = DefaultState.PLAY;
				previousState = DefaultState.FORWARD;
				FirstPersonOne._guiTutoForward = false;
				
				m_noiseEffect.enabled = false;
				
				m_motionBlur._enfoncementGachette = m_fTimeForwardDown / TimeMax; 
			}
		}
		else
		{
			// On projection platforms the forward counter is kept after release, so the next press
			// resumes at full speed.
			if(!m_bIntoTriggerUp)
			{
				m_fTimeForwardDown = 0.0f;
			}
			m_bPreviousMouseForwardDown = false;
		}
		
		// Only the top is clamped; rewind values stay below zero and are not limited here.
		if(g_fTimeControl > 4.0f)
			g_fTimeControl = 4.0f;
		
		//Case speed time on translatable foot        
		if( m_firstPerson.m_sContactWith != string.Empty)
		{
			// Standing on one of these named moving platforms boosts forward speed; with an empty
			// contact name the previous factor and trigger flag are kept.
			if( m_firstPerson.m_sContactWith == "PlatformL1toL2" || m_firstPerson.m_sContactWith ==  "LVL4_PlateformePontonProjection" || m_firstPerson.m_sContactWith == "Level5_PlatformProjection" 
			   || m_firstPerson.m_sContactWith == "LVL4_PlateformeCafetiere")
			{
				FactorSpeed = 1.8f;
				m_bIntoTriggerUp = true;	
			}
			else if( m_firstPerson.m_sContactWith == "LVL6_Cylindre2Projection" )
			{
				FactorSpeed = 0.9f;
				m_bIntoTriggerUp = true;	
			}
	        else
			{
				FactorSpeed = 1.9f;	
				
				// Level flags override the default factor; if both flags were set, level 2's 3.0
				// would win because it is checked last.
				if(m_bInLevel6)	
					FactorSpeed = 0.6f;
				
				if(m_bInLevel2)
					FactorSpeed = 3.0f;
				
	            m_bIntoTriggerUp = false;	
			}
		}
		
		//Acceleration of state animation
		for(int increment = 0; increment < animationsState.Count; increment++)
		{
			// Every driven clip gets the same signed speed; "defaultAnim" only enters this list
			// through CaseSwitch4L5, which is why its extra 1.8 factor applies only after that
			// sequence.
			animationsState[increment].speed = g_fTimeControl;
		if (animationsState[increment].name == "defaultAnim" )
		   animationsState[increment].speed *= 1.8f;
			
		}	
		
		for(int increment = 0; increment < animationsTriggerState.Count; increment++)
		{
			// Disabled trigger clips keep their old speed until a trigger enables them.
			if(animationsTriggerState[increment].enabled)
				animationsTriggerState[increment].speed = g_fTimeControl;
			
		}	

	
		// Blur is on at any speed other than exactly 0 or exactly the normal speed. The speeds in
		// between during easing keep it on.
		if(g_fTimeControl < 0)
		{
			m_motionBlur.enabled = true;
		}
		
		if(g_fTimeControl > 0)
		{
		   m_motionBlur.enabled = true;
		}
		
		if(g_fTimeControl == 0)
		{
			m_motionBlur.enabled = false;	
		}
		
		if(g_fTimeControl == _defaultVelocityTime)
		{
			m_motionBlur.enabled = false;		
		}
		
		
		// Each flag is armed once by a capsule trigger and cleared by its own method when its
		// sequence ends, so these calls poll a sequence frame by frame.
		if(_activateAnimationAfterSwitch1)
		{
			CaseSwitch1L4();
		}
		if(_activateAnimationAfterSwitch2)
		{
			CaseSwitch2L4();
		}
		if(_activateAnimationAfterSwitch3)
		{
			CaseSwitch3L5();
		}
		if(_activateAnimationAfterSwitch4)
		{
			CaseSwitch4L5();
		}	
		
			
	}
    
	void OnTriggerEnter(Collider collider)
	{
		// Behaviour is chosen only by the collider's name; unknown names do nothing.
		string sCollid = collider.name;
		MeshCollider platformCollider;
		
		switch(sCollid)
		{
			case "TriggerInLevel1":
				
					FirstPersonOne._guiTutoPlayPause = true;
										
				break;
			
			case "TriggerInLevel2":
					FirstPersonOne._guiTutoForward = true;
					
					// The cast to int needs the clip name to have been registered in Awake; a
					// missing name makes the lookup return null and the unboxing throw.
					animationsTriggerState[(int)	saveIndexAnimTrigger["_AnimPontonForward"]	].enabled =   true;
					FactorSpeed = 3.0f;
					
					m_bInLevel2 = true;
					
					
				break;
			
			case "TriggerInLevel3":
					FirstPersonOne._guiTutoRewind = true;
					animationsTriggerState[(int)	saveIndexAnimTrigger["_AnimBridgeRewind"]	].enabled =   true;
					// The white slabs' Animation components are enabled before their 'w' clips are
					// played, since those clips are not driven by the speed loop.
					_pontRewindDalleBlanche1.animation.enabled = true;
					_pontRewindDalleBlanche1.animation.Play("wAnimBridgeForwardWhiteBox2");
					
					_pontRewindDalleBlanche2.animation.enabled = true;
					_pontRewindDalleBlanche2.animation.Play("wAnimBridgeForwardWhiteBox");
					
				break;
				
			case "InLevel4":
					
					// Enables the level 4 platform clip and thirteen ponton clips by name, so from
					// here on they follow the time control.
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPlateform1Level4"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton1"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton2"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton3"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton4"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton5"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton6"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton7"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton8"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton9"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton10"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton11"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton12"]].enabled =   true;
					animationsTriggerState[(int)saveIndexAnimTrigger["_AnimPonton13"]].enabled =   true;
						
				break;
			
			case "TriggerInLevel5":
				
				m_StreamTexturesPlatform1.enabled = true;
				break;
			
			case "TriggerExitLevel1":
				
				// Leaving a level forces PLAY and clears the noise; previousState is left as it
				// is, so any running easing still completes.
				defaultState = DefaultState.PLAY;
				
				m_noiseEffect.enabled = false;
				break;
			
			case "TriggerExitLevel2":
				
				
					defaultState = DefaultState.PLAY;
					m_noiseEffect.enabled = false;
					FactorSpeed = 1.9f;
					m_bInLevel2 = false;
				break;
			
			case "TriggerExitLevel3":
				defaultState = DefaultState.PLAY;
				
				m_noiseEffect.enabled = false;
				break;
			
			case "TriggerExitLevel6":
				// Freezes m_fTotalTime in Update and makes OnGUI show the final time.
				m_bDisplayScores = true;
				break;
			
			case "TriggerTargetFloor2":
	
				activePlatformL2toL3();
				
				NoiseEffect.grainSize = 2.0f;
				
				break;
			
			
			//Level6			
			case "TriggerInLevel6":
				m_bInLevel6 = true;
				// Lowers normal speed to 0.4 and the hold factor to 0.6 for level 6, so both play
				// and easing target the slower speed.
				_defaultVelocityTime = 0.4f;
				FactorSpeed = 0.6f;
				_fNormalSpeedTimeHUD = 50.0f;
				
			break;
			
			case "CapsuleJesus1":
				
				//Activate once
				if(!_onceJesus1){
				// The once flag keeps a second touch from restarting the switch sequence after it
				// has finished.
				_activateAnimationAfterSwitch1 = true;
				_onceJesus1 = true;
				}
			
			break;
			
			case "CapsuleJesus2":
				//Activate once
				if(!_onceJesus2){
					_activateAnimationAfterSwitch2 = true;
					_onceJesus2 = true;
				}
			break;
			
			case "CapsuleJesus3":
				//Activate once
				if(!_onceJesus3){				
						_activateAnimationAfterSwitch3 = true;
						_onceJesus3 = true;
				}
					
				// Hands the texture stream from the first level 5 platform to the second;
				// CapsuleJesus4 then turns both off.
				m_StreamTexturesPlatform1.enabled = false;
				m_StreamTexturesPlatform2.enabled = true;

			break;
			
			case "CapsuleJesus4":
				//Activate once
				if(!_onceJesus4)
				{				
					_activateAnimationAfterSwitch4 = true;
					_onceJesus4 = true;
				}
				m_StreamTexturesPlatform1.enabled = false;
				m_StreamTexturesPlatform2.enabled = false;
			break;
			
			// Ciment cafetiere sur level 4
			case "CimentCafetiereDown":
			
				// Hiding the platform and making its collider a trigger lets the player fall
				// through; CimentCafetiereUp restores both.
				_goMainPlatformL4.renderer.enabled = false;
				platformCollider = _goMainPlatformL4.GetComponent<MeshCollider>();
				platformCollider.isTrigger = true;
			
			break;
			
			case "CimentCafetiereUp":
				
				_goMainPlatformL4.renderer.enabled = true;
				platformCollider = _goMainPlatformL4.GetComponent<MeshCollider>();
				platformCollider.isTrigger = false;
			
			break;	
			
		}
	}    
	
	void OnGUI()
	{        
				
		// The rotation is applied to GUI.matrix, so the old matrix is saved and restored to keep
		// the score text unrotated.
		Matrix4x4 oldMatrix = GUI.matrix;
		
		//Rotation
		GUIUtility.RotateAroundPivot(_fAngleHUD,_posCenterHUD);
		
		//Icone Time
		if (!MenuPause.g_bPauseGame)
		{
			// The dial is hidden while the pause menu flag is set, but the angle keeps its value.
			GUI.DrawTexture(new Rect(_posHUD.x,_posHUD.y,_timeHUD.width,_timeHUD.height),_timeHUD);
		}
		
		GUI.matrix = oldMatrix;
		
		if (m_bDisplayScores)
		{
			GUI.TextArea(new Rect(316.5f, 470, 320f, 106), ComputeTime.GetTime(m_fTotalTime),m_guistyle);
		}        
		
	}

	void SearchGameObjectLevel4()
	{
		//Get game object in level4S
		_goPlateformeL4Projection = GameObject.Find("LVL4_PlateformePontonProjection");
		_goPlateformeL4BottomDAE = GameObject.Find("LVL4_PlateformePontonProjectionBottom");
		// The five projection shell pieces start hidden; CaseSwitch2L4 shows them only for its
		// white-to-black transition.
		_goPlateformeL4BottomDAE.renderer.enabled = false;
		_goPlateformeL4RightDAE = GameObject.Find("LVL4_PlateformePontonProjectionRight");
		_goPlateformeL4RightDAE.renderer.enabled = false;
		_goPlateformeL4LeftDAE = GameObject.Find("LVL4_PlateformePontonProjectionLeft");
		_goPlateformeL4LeftDAE.renderer.enabled = false;
		_goPlateformeL4FrontDAE = GameObject.Find("LVL4_PlateformePontonProjectionFront");
		_goPlateformeL4FrontDAE.renderer.enabled = false;
		_goPlateformeL4TopDAE = GameObject.Find("LVL4_PlateformePontonProjectionTop");
		_goPlateformeL4TopDAE.renderer.enabled = false;
		
		_goPlateformeL4PontonProjectionWhiteToBlack = GameObject.Find("Level4_PlateformePontonProjectionWhiteToBlack");
		// Stops the transition clip at load so it only runs when CaseSwitch2L4 plays it.
		GameObject.Find("Level4_PlateformePontonProjectionWhiteToBlack").animation.Stop("wAnimTest");
		
		_goPlateformeL4S1Back = GameObject.Find("LVL4_PlateformeBqck");
		_goPlateformeL4S1Front = GameObject.Find("LVL4_PlateformeFront");
		_goPlateforme3L4 = GameObject.Find("LVL4_Plateforme3");

		_goPlateformeDAESwitch1 = GameObject.Find("Level4_Plateforme4WhiteToBlack");
		
	}
	void SearchGameObjectLevel5()
	{
		_goPlateformeL5TopDAE = GameObject.Find("Level5_WhitetoBlackTop_Pivot");
		// The six level 5 shell pieces start hidden until CaseSwitch3L5 shows them.
		_goPlateformeL5TopDAE.renderer.enabled = false;
		_goPlateformeL5BottomDAE = GameObject.Find("Level5_WhitetoBlackBottom_Pivot");
		_goPlateformeL5BottomDAE.renderer.enabled = false;
		_goPlateformeL5RightDAE = GameObject.Find("Level5_WhitetoBlackRight_Pivot");
		_goPlateformeL5RightDAE.renderer.enabled = false;
		_goPlateformeL5LeftDAE = GameObject.Find("Level5_WhitetoBlackLeft_Pivot");
		_goPlateformeL5LeftDAE.renderer.enabled = false;
		_goPlateformeL5FrontDAE = GameObject.Find("Level5_WhitetoBlackFront_Pivot");
		_goPlateformeL5FrontDAE.renderer.enabled = false;
		_goPlateformeL5BackDAE = GameObject.Find("Level5_WhitetoBlackBack_Pivot");
		_goPlateformeL5BackDAE.renderer.enabled = false;
		
		_goPlateformeL5Up3 = GameObject.Find("Level5_PlatformUp3");
		 _goMasterWhiteToBlackJesus3 = GameObject.Find("Level5_PlateformesWhiteToBlack1");
	}


	public void activePlatformL1toL2()
	{
		animationsTriggerState[16].enabled = true;
		_goPrisme.animation.Play("_AnimPlatformL1toL2");
		_goPrisme.renderer.material.mainTexture = _blackPlateformeL1toL2;
	}
	
	public void activePlatformL2toL3()
	{
		
		// Floor 2 progress chooses the look: 1 swaps to the player's triangle texture then plays
		// the 'w' clip, 2 plays the underscore clip with the black texture, any other value plays
		// the 'w' clip only.
		if(_levelCompletedOnFloor2 == 1)
			_goPrisme.renderer.material.mainTexture = m_firstPerson._texTrianglePlatform_3;
		
		
		if(_levelCompletedOnFloor2 != 2)
			_goPrisme.animation.Play("wAnimPlatformL2toL3");
		else{
			_goPrisme.animation.Play("_AnimPlatformL2toL3");
			_goPrisme.renderer.material.mainTexture = _blackPlateformeL1toL2;
		}
	}
	
	private void CaseSwitch1L4()
	{
		//Case platforme 3 level 4 Respawn
		float tmpLvlPostY = _goPlateforme3L4.renderer.bounds.min.y; 
		
		if( tmpLvlPostY < 14.2f )
		{
			_goPlateforme3L4.animation.Stop("wAnimPlateform3Level4");
			
			_goPlateformeL4S1Back.renderer.enabled = true;
			_goPlateformeL4S1Front.renderer.enabled = true;
			
			// Setting this flag in the same call lets the check below start watching the
			// transition clip's time right away.
			_activateAnimWhiteToBlackSwitch1 = true;
			
			//Active DAE
			_goPlateformeDAESwitch1.animation.Play("wAnimL4WhiteToBlack");
		}
		
		
		if(_activateAnimWhiteToBlackSwitch1)
		{
		
			float cpt = _goPlateformeDAESwitch1.animation["wAnimL4WhiteToBlack"].time;
			
			// At 0.97 s into the clip the shell is hidden, the platform turns to the black texture
			// and plays its non-'w' clip, and both flags clear so Update stops calling.
			if(cpt >= 0.97f)
			{
				
				//Desactive DAE
				_goPlateformeDAESwitch1.animation.Stop("wAnimL4WhiteToBlack");
				
				_goPlateformeL4S1Back.renderer.enabled = false;
				_goPlateformeL4S1Front.renderer.enabled = false;
				
				_activateAnimationAfterSwitch1 = false;
				_activateAnimWhiteToBlackSwitch1 = false;
			    
				_goPlateforme3L4.renderer.material.mainTexture = blackBox;
				_goPlateforme3L4.animation.Play("AnimPlateform3Level4");
			}
		}
		
	}
	
	private void CaseSwitch2L4()
	{
		//Case platform projection Level 4 Respawn
		float tmpLvlPostY = _goPlateformeL4Projection.renderer.bounds.min.y; 
		
		// Same pattern as switch 1, with the projection platform's bottom below 13.8 as the start
		// condition.
		if( tmpLvlPostY < 13.8f )
		{
			_goPlateformeL4Projection.animation.Stop("wAnimPlatformPontonProjection");
			
			_goPlateformeL4BottomDAE.renderer.enabled = true;
			_goPlateformeL4TopDAE.renderer.enabled = true;
			_goPlateformeL4RightDAE.renderer.enabled = true;
			_goPlateformeL4LeftDAE.renderer.enabled = true;
			_goPlateformeL4FrontDAE.renderer.enabled = true;
			
			_activateAnimWhiteToBlackSwitch2 = true;
			
			_goPlateformeL4PontonProjectionWhiteToBlack.animation.Play("wAnimTest");
		
		}
		
		
		if(_activateAnimWhiteToBlackSwitch2)
		{
			float cpt = _goPlateformeL4PontonProjectionWhiteToBlack.animation["wAnimTest"].time;
			// After 0.97 s of the transition the five shells hide, the platform turns black and
			// plays its normal clip, and both flags clear.
			if(cpt >= 0.97f)
			{
			
				_goPlateformeL4PontonProjectionWhiteToBlack.animation.Stop("wAnimTest");			
				
				_goPlateformeL4BottomDAE.renderer.enabled = false;
				_goPlateformeL4TopDAE.renderer.enabled = false;
				_goPlateformeL4RightDAE.renderer.enabled = false;
				_goPlateformeL4LeftDAE.renderer.enabled = false;
				_goPlateformeL4FrontDAE.renderer.enabled = false;
				
				_goPlateformeL4Projection.animation.Play("AnimPlatformPontonProjection");
				_goPlateformeL4Projection.renderer.material.mainTexture = blackBox;
				
				_activateAnimationAfterSwitch2 = false;
				_activateAnimWhiteToBlackSwitch2 = false;
				
			}
			
		}
	}
	
	private void CaseSwitch3L5()
	{
		
		// Set on each call, so the rising clip runs at 6 times speed while this sequence is armed.
		_goPlateformeL5Up3.animation["wAnimPlatformUp3L5"].speed = 6.0f;
		//Case platform up 3 level5
		float tmpLvlPostY = _goPlateformeL5Up3.renderer.bounds.min.y;
		
		// The transition starts only while the platform's bottom is inside the band from 46 to 47.
		if( tmpLvlPostY > 46.0f && tmpLvlPostY < 47.0f)
		{			
			_goPlateformeL5Up3.animation.Stop("wAnimPlatformUp3L5");
			
			_goPlateformeL5TopDAE.renderer.enabled = true;
			_goPlateformeL5BottomDAE.renderer.enabled = true;
			_goPlateformeL5RightDAE.renderer.enabled = true;
			_goPlateformeL5LeftDAE.renderer.enabled = true;
			_goPlateformeL5FrontDAE.renderer.enabled = true;
			_goPlateformeL5BackDAE.renderer.enabled = true;
			_goMasterWhiteToBlackJesus3.animation.enabled = true;
			
			_goMasterWhiteToBlackJesus3.animation.Play("wAnimL5Switch1");

			_activateAnimWhiteToBlackSwitch3 = true;
		}
		
		if(_activateAnimWhiteToBlackSwitch3)
		{
			float cpt = _goMasterWhiteToBlackJesus3.animation["wAnimL5Switch1"].time;
			
			// This transition runs until 1.26 s before the shells hide and the Animation component
			// is disabled.
			if(cpt >= 1.26f)
			{
				_goPlateformeL5TopDAE.renderer.enabled = false;
				_goPlateformeL5BottomDAE.renderer.enabled = false;
				_goPlateformeL5RightDAE.renderer.enabled = false;
				_goPlateformeL5LeftDAE.renderer.enabled = false;
				_goPlateformeL5FrontDAE.renderer.enabled = false;
				_goPlateformeL5BackDAE.renderer.enabled = false;
				_goMasterWhiteToBlackJesus3.animation.enabled = false;
				
				
				_goMasterWhiteToBlackJesus3.animation.Stop("wAnimL5Switch1");
				
				_goPlateformeL5Up3.renderer.material.mainTexture = blackBox;
				_goPlateformeL5Up3.animation.Play("AnimPlatformUp3L5_2");
				
				// The new clip starts 4.5 s in, skipping its beginning.
				_goPlateformeL5Up3.animation["AnimPlatformUp3L5_2"].time = 4.5f;
				
				_activateAnimationAfterSwitch3 = false;
				_activateAnimWhiteToBlackSwitch3 = false;
			}
			
		}
	}
	
	private void CaseSwitch4L5()
	{
		// Darkens one ponton every 0.2 s using m_iNumPontonBlack as a step count from 0 to 11;
		// step 0 changes nothing, so the whole run takes 12 ticks, about 2.4 s.
		m_fCptToBlack += Time.deltaTime;
		if (m_iNumPontonBlack <= 11)
		{
			if (m_fCptToBlack > 0.2f)
			{
				m_fCptToBlack = 0.0f;
				
				// Step n darkens list entry n-1 and the material cycles in threes: steps 1, 4, 7,
				// 10 get matPontonBlack2, steps 2, 5, 8, 11 get matPontonBlack and steps 3, 6, 9
				// get matPontonBlack3.
				if (m_iNumPontonBlack == 11 || m_iNumPontonBlack == 8 || m_iNumPontonBlack == 5 || m_iNumPontonBlack == 2)
				{
					m_listPontonWBL5[m_iNumPontonBlack - 1].renderer.material = matPontonBlack;
				}
				if (m_iNumPontonBlack == 10 || m_iNumPontonBlack == 7 || m_iNumPontonBlack == 4 || m_iNumPontonBlack == 1)
				{
					m_listPontonWBL5[m_iNumPontonBlack - 1].renderer.material = matPontonBlack2;
				}
				if (m_iNumPontonBlack == 9 || m_iNumPontonBlack == 6 || m_iNumPontonBlack == 3)
				{
					m_listPontonWBL5[m_iNumPontonBlack - 1].renderer.material = matPontonBlack3;
				}
				
				m_iNumPontonBlack++;
			}
		}
		else
		{
			// At step 12 the ponton's "defaultAnim" joins the driven list, where Update gives it
			// 1.8 times the time speed; clearing the flag keeps it from being added twice.
			animationsState.Add(GameObject.Find("Ponton_Keke_LVL5").animation["defaultAnim"]);
			
			_activateAnimationAfterSwitch4 = false;
		}
	}
}
