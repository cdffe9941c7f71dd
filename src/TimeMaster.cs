/*
 * Drives one global time speed, g_fTimeControl, from an XInput gamepad and applies it each frame
 * as the playback speed of the scene's animations, so the player can pause, rewind and
 * fast-forward the level. Start sorts every AnimationState in the scene into a list that follows
 * the speed from the start and a list of trigger clips that stay disabled until OnTriggerEnter
 * enables them through a name-to-index table. Update calls ControlWithGamePad first, then pushes
 * the speed into both lists, switches camera effects by message and runs staged level sequences
 * that OnTriggerEnter arms. OnGUI draws a dial whose angle ControlWithGamePad accumulates, plus
 * tutorial images, and sound changes go through static SoundManager calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure; // Required in C#

public class TimeMaster : MonoBehaviour {
	/// <summary>
	/// ControlWithGamePad reads PLAY and PAUSE each frame to set the baseline speed, which trigger
	/// input can then override in the same frame.
	/// </summary>
	private enum DefaultState { PLAY, PAUSE, REWIND, FORWARD };
	/// <summary>
	/// Starts as PLAY because it is the enum's first member, so time runs at normal speed until X
	/// is pressed.
	/// </summary>
	private DefaultState defaultState;
	private DefaultState saveStateBeforeRewindForward;
	/// <summary>
	/// Shared speed multiplier: positive runs forward, 0 pauses and negative rewinds. Example: with
	/// _factorSpeed 4 and the left trigger half pressed (0.5), it becomes 0.5 * -1 * 4 = -2.
	/// </summary>
	public static float g_fTimeControl;
	/// <summary>
	/// Largest multiplier a fully pressed trigger can give. Start sets it to 4, and TriggerInLevel6
	/// lowers it to _valueFactorSpeed (2).
	/// </summary>
	private float _factorSpeed;

	/// <summary>
	/// Set when X is pressed while the left trigger is held. While it is set, the left trigger and
	/// the X toggle are both ignored until the left trigger reads 0 again.
	/// </summary>
	private bool _bPauseIsPriorityOnRewind;
	/// <summary>
	/// Same lock as _bPauseIsPriorityOnRewind, for the right trigger.
	/// </summary>
	private bool _bPauseIsPriorityOnForward;
	/// <summary>
	/// Clips whose names start with neither '_' nor 'w'; Update overwrites their speed every frame.
	/// </summary>
	List <AnimationState> animationsState;
	/// <summary>
	/// Clips whose names start with '_', or have empty names. Start disables them, and their speed
	/// follows the time control only once something enables them.
	/// </summary>
	List <AnimationState> animationsTriggerState;
	/// <summary>
	/// Maps a trigger clip's name to its index in animationsTriggerState. Hashtable.Add throws on a
	/// duplicate key, so two '_' clips with the same name anywhere in the scene make Start throw.
	/// </summary>
	Hashtable saveIndexAnimTrigger;

	bool playerIndexSet = false;
    /// <summary>
    /// Pad chosen by the search in ControlWithGamePad; it keeps its previous value while no pad is
    /// connected.
    /// </summary>
    PlayerIndex playerIndex;
    GamePadState state;
    /// <summary>
    /// Last frame's pad state, used to detect X press edges and trigger releases; it is assigned at
    /// the end of ControlWithGamePad.
    /// </summary>
    GamePadState prevState;

	// HUD
	private Texture _timeHUD;
	/// <summary>
	/// Top-left corner of the dial, computed once in Start so the dial sits in the bottom-right
	/// corner of the screen.
	/// </summary>
	private Vector2 _posHUD;
	/// <summary>
	/// Pivot for the dial rotation in OnGUI.
	/// </summary>
	private Vector2 _posCenterHUD;
	/// <summary>
	/// Dial rotation in degrees. It grows by 35 per second in PLAY, stays still in PAUSE, and moves
	/// faster or backwards while a trigger is held.
	/// </summary>
	private float _fAngleHUD;
	private float _fNormalSpeedTimeHUD;
	private GameObject _goMainCamera;

	// Game Object pour la logique
	private bool inLevel1;						// Booleen pour savoir si on est dans le level 1
	private GameObject _pontRewindDalleBlanche1;	// Pont avec le rewind il faut que la dalle blanche jaillisse
	private GameObject _pontRewindDalleBlanche2;  // 2ème pont avec le rewind il faut que la dalle blanche jaillisse
	private GameObject _goPlateformeBloquante;	// Plateformes bloqueuse L5
	private GameObject _goPlateformDesyncrho1;	// Plateformes Desynchro1 L5
	private GameObject _goPlateformDesyncrho3;	// Plateformes Desynchro3 L5

	// Material sur le sol pour savoir si on est en black ou en white
	private Texture _texBlackStandard;
	private Texture _texWhiteStandard;
	private Texture _texBlackPlateformeBloquante;

	//Booleen pour chargement du niveau
	private float _timeForward;
	private float _timeRewind;
	/// <summary>
	/// Set on the frame the right trigger is released; Update then ramps the forward sound over one
	/// second.
	/// </summary>
	private bool _attenuateForward;
	private float _timeAttenuateForward;
	private bool _attenuateRewind;
	private float _timeAttenuateRewind;
	/// <summary>
	/// Speed used in PLAY. Update also compares against it to turn motion blur off, and
	/// TriggerInLevel6 changes it to 0.5.
	/// </summary>
	private float _defaultVelocityTime = 1.0f;
	private float _valueFactorSpeed = 2.0f;
	/// <summary>
	/// True while the right trigger drives time; Update uses it to keep motion blur on during
	/// fast-forward.
	/// </summary>
	private bool _forwardPressed;
	/// <summary>
	/// Not read or written in the shown code.
	/// </summary>
	private bool _isL2toL3Black;
	/// <summary>
	/// activePlatformL2toL3 picks its clip and texture by whether this equals 2.
	/// </summary>
	public static uint _levelCompletedOnFloor2;

	// Booleen pour l'activation des animations L3
	private bool _activateAnimationAfterSwitch1;
	private bool _activateAnimationAfterSwitch2;
	private bool _activateAnimationAfterSwitch3;
	private bool _activateAnimationAfterSwitch4;
	private bool _activateAnimWhiteToBlackSwitch1;
	private bool _activateAnimWhiteToBlackSwitch2;
	private bool _activateAnimWhiteToBlackSwitch3;
	private bool _activateAnimWhiteToBlackSwitch4;

	private GameObject _goPlateformeL4Projection;
	private GameObject _goPlateformeL4TopDAE;
	private GameObject _goPlateformeL4BottomDAE;
	private GameObject _goPlateformeL4RightDAE;
	private GameObject _goPlateformeL4LeftDAE;
	private GameObject _goPlateformeL4FrontDAE;
	private GameObject _goPlateformeL4PontonProjectionWhiteToBlack;
	private GameObject _goPlateformeL4S1Back;
	private GameObject _goPlateformeL4S1Front;
	private GameObject _goPlateforme3L4;
	private GameObject _goPlateformeDAESwitch1;


	// Level 5
	private GameObject _goPlateformeL5TopDAE;
	private GameObject _goPlateformeL5BottomDAE;
	private GameObject _goPlateformeL5RightDAE;
	private GameObject _goPlateformeL5LeftDAE;
	private GameObject _goPlateformeL5FrontDAE;
	private GameObject _goPlateformeL5BackDAE;

	private GameObject _goMasterWhiteToBlackJesus3;
	private GameObject _goPlateformeL5Up3;
	private GameObject _goL5WhiteToBlack2Back;
	private GameObject _goL5WhiteToBlack2Bottom;
	private GameObject _goL5WhiteToBlack2Front;
	private GameObject _goL5WhiteToBlack2Left;
	private GameObject _goL5WhiteToBlack2Top;

	private GameObject _goMasterWhiteToBlackJesus4;
	private GameObject _goMainPlatformL4;	// Prisme de la plateforme 1 du level 4

	private GameObject _goPrisme;

	// Black texture
	private Texture blackBox;
	private Texture _blackPlateformeL1toL2;
	private Texture _whitePlateformePrisme;

	// GUI Tuto
	private Texture _texGUITutoPlayPause;
	private Texture _texGUITutoForward;
	private Texture _texGUITutoRewind;
	/// <summary>
	/// Places the 1024x512 tutorial image centred horizontally and 350 px above the bottom edge.
	/// Example: on a 1920x1080 screen it gives (448, 730).
	/// </summary>
	int xLabel;
	int yLabel;

	// Whether to display the GUITuto ou pas
	private bool _guiTutoPlayPause;
	public static bool _guiTutoForward;
	private bool _guiTutoRewind;
	
	// Permet de ne déclencher les animations des jesus qu'une fois
	private bool _onceJesus1;
	private bool _onceJesus2;
	private bool _onceJesus3;
	private bool _onceJesus4;

	void Start () {
		// Initialisation
		g_fTimeControl = _defaultVelocityTime;
		_factorSpeed = 4.0f;
		_bPauseIsPriorityOnRewind = false;
		_bPauseIsPriorityOnForward = false;
		
		// setting up GUI
		_timeHUD = Resources.Load("TimeHUD") as Texture;
		// setting up position of HUD
		_posHUD.x = Screen.width - _timeHUD.width;
		_posHUD.y = Screen.height - _timeHUD.height;
		_posCenterHUD.x = _posHUD.x + _timeHUD.width /2f;
		_posCenterHUD.y = _posHUD.y + _timeHUD.height /2f;
		_fAngleHUD = 0;
		// The dial turns at 35 degrees per second in normal play. Rewind and forward scale this up
		// in ControlWithGamePad.
		_fNormalSpeedTimeHUD = 35;
		_goMainCamera = GameObject.Find("Main Camera");

		_pontRewindDalleBlanche1 = GameObject.Find("BoxWhite1Rewind");
		_pontRewindDalleBlanche2 = GameObject.Find("BoxWhite2Rewind");
		_goMainPlatformL4 = GameObject.Find("LVL4_Plateforme1");


		_goPrisme = GameObject.Find("PlatformL1toL2");

		// A single scan at start-up, so animations on objects created later are neither sped up
		// nor registered as triggers.
		GameObject[] AllObjects = (GameObject[])FindSceneObjectsOfType(typeof(GameObject));

		animationsState = new List<AnimationState>();
		animationsTriggerState = new List<AnimationState>();
		saveIndexAnimTrigger = new Hashtable();

		int length=AllObjects.Length;

		// on active toutes les animations sauf les wanim_xxx et _animBridgeRetour
		for(int i = 0; i < length; i++) {
			if(AllObjects[i].animation) {
				foreach (AnimationState state in AllObjects[i].animation) {
					if(state.name.Length > 0 && state.name[0] != '_') {
						if(state.name[0] != 'w') {
							animationsState.Add(state);
						}

						// Both white-box bridge clips are disabled and set 5 seconds in, ready for
						// TriggerInLevel3 to play them.
						if(state.name == "wAnimBridgeForwardWhiteBox" || state.name == "wAnimBridgeForwardWhiteBox2") {
							state.enabled = false;
							state.time = 5;
						}

					}
					else {
						state.enabled = false;
						animationsTriggerState.Add(state);
						
					
						// Pour pouvoir retrouver facilement une animation par son nom
						// On regarde son index dans le tableau
						int maxIndex=animationsTriggerState.Count;
						saveIndexAnimTrigger.Add(animationsTriggerState[maxIndex-1].name, maxIndex-1);
						
						// Once TriggerInLevel3 enables it, its speed follows g_fTimeControl from
						// the 5-second mark, so a negative speed moves it back from there.
						if(state.name == "_AnimBridgeRewind") {
							state.time = 5.0f;
						}

						
					}
				}   
			}

		}

		// Level 5
		_goPlateformeBloquante = GameObject.Find("Level5_Bloquante");
		_goPlateformDesyncrho1 = GameObject.Find("Level5_PlatformDesyncrho1");
		_goPlateformDesyncrho3 = GameObject.Find("Level5_PlatformDesyncrho3");

		// Level 4
		_texBlackStandard = Resources.Load("BPlateforme_Standard") as Texture;
		_texWhiteStandard = Resources.Load("WPlateforme_Standard") as Texture;
		_texBlackPlateformeBloquante = Resources.Load("BPlateformeBloquante") as Texture;

		_goPlateformeL4Projection = GameObject.Find("LVL4_PlateformePontonProjection"); 
		_goPlateformeL4BottomDAE = GameObject.Find("LVL4_PlateformePontonProjectionBottom");
		// The L4 face pieces stay hidden until the switch-2 sequence in Update shows them for its
		// transition.
		_goPlateformeL4BottomDAE.renderer.enabled = false;
		_goPlateformeL4RightDAE = GameObject.Find("LVL4_PlateformePontonProjectionRight");
		_goPlateformeL4RightDAE.renderer.enabled = false;
		_goPlateformeL4LeftDAE= GameObject.Find("LVL4_PlateformePontonProjectionLeft");
		_goPlateformeL4LeftDAE.renderer.enabled = false;
		_goPlateformeL4FrontDAE = GameObject.Find("LVL4_PlateformePontonProjectionFront");
		_goPlateformeL4FrontDAE.renderer.enabled = false;
		_goPlateformeL4TopDAE = GameObject.Find("LVL4_PlateformePontonProjectionTop");
		_goPlateformeL4TopDAE.renderer.enabled = false;
		_goPlateformeL4PontonProjectionWhiteToBlack = GameObject.Find("Level4_PlateformePontonProjectionWhiteToBlack");
		// Keeps the transition clip from playing until the switch-2 sequence starts it.
		GameObject.Find("Level4_PlateformePontonProjectionWhiteToBlack").animation.Stop("wAnimTest");

		_goPlateformeL4S1Back = GameObject.Find("LVL4_PlateformeBqck");
		_goPlateformeL4S1Front = GameObject.Find("LVL4_PlateformeFront");
		_goPlateforme3L4 = GameObject.Find("LVL4_Plateforme3");
		_goPlateformeDAESwitch1 = GameObject.Find("Level4_Plateforme4WhiteToBlack");

		// Level 5
		_goPlateformeL5TopDAE = GameObject.Find("Level5_WhitetoBlackTop_Pivot");
		// The L5 pivot pieces stay hidden until the switch-3 sequence in Update shows them.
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
		_goL5WhiteToBlack2Back = GameObject.Find("Level5_WhiteToBlack2Back_Pivot");
		_goL5WhiteToBlack2Bottom = GameObject.Find("Level5_WhiteToBlack2Bottom_Pivot");
		_goL5WhiteToBlack2Front = GameObject.Find("Level5_WhiteToBlack2Front_Pivot");
		_goL5WhiteToBlack2Left = GameObject.Find("Level5_WhiteToBlack2Left_Pivot");
		_goL5WhiteToBlack2Top = GameObject.Find("Level5_WhiteToBlack2Top_Pivot");
		_goMasterWhiteToBlackJesus4 = GameObject.Find("Level5_PlateformesWhiteToBlack2");


		// TextureBox
		blackBox = Resources.Load("BPlateforme_Standard") as Texture;

		//Prisme L1toL2
		_blackPlateformeL1toL2 = Resources.Load("PlateformeL1toL2") as Texture;
		_whitePlateformePrisme = Resources.Load("wPlateformeL1toL2") as Texture;

		// GUI Tuto
		_texGUITutoPlayPause = Resources.Load("PlayPause") as Texture;
		_texGUITutoForward = Resources.Load("Forward") as Texture;
		_texGUITutoRewind = Resources.Load("Rewind") as Texture;
		xLabel = Screen.width / 2 - 512;
		yLabel = Screen.height - 350;
	}

	void Update () {
		// Input runs first so this frame's speed is set before it is copied into the animations.
		ControlWithGamePad();

		// Every non-trigger clip follows the current speed, including 0 for pause and negative
		// values for rewind.
		for(int i = 0; i < animationsState.Count; i++) {
			animationsState[i].speed = g_fTimeControl;
		}

		
		// Update animationTriger
		for(int i = 0; i < animationsTriggerState.Count; i++) {
			if(animationsTriggerState[i].enabled == true) {
				animationsTriggerState[i].speed = g_fTimeControl;
			}
		}
		
		// Gestion des animations
		if(g_fTimeControl < 0) {
			_goMainCamera.SendMessage("EnableDisableMotionBlurScript", 1, SendMessageOptions.DontRequireReceiver);
		}
		if(g_fTimeControl > 0 && _forwardPressed) {
			_goMainCamera.SendMessage("EnableDisableMotionBlurScript", 1, SendMessageOptions.DontRequireReceiver);
		}
		if(g_fTimeControl == 0) {
			_goMainCamera.SendMessage("EnableDisableMotionBlurScript", 0, SendMessageOptions.DontRequireReceiver);
		}
		if(g_fTimeControl == _defaultVelocityTime) {
			_goMainCamera.SendMessage("EnableDisableMotionBlurScript", 0, SendMessageOptions.DontRequireReceiver);
		}

		// While this static flag is set, each desync platform is frozen once its x gap to the
		// blocking platform falls below 1. Example: xMaxPB 3 and xMinPD1 3.5 give -3 - (-3.5) =
		// 0.5, which stops the clip. When that distance is not positive, the other side is
		// measured, and any value below 1, negative included, also stops it. If the blocking
		// platform's near z is not below the platform's far z, the clip runs again at speed 1.
		if(FirstPersonOne.g_isActivatedSwitch4L5) {
			// Compare position of the 3 platforms
			float zPlateformBloquante = _goPlateformeBloquante.renderer.bounds.min.z;
			float zPD1 = _goPlateformDesyncrho1.renderer.bounds.max.z;
			float zPD3 = _goPlateformDesyncrho3.renderer.bounds.max.z;
			// if(1) is greater than 3 i don't need to compare 1 & 3
			if(zPlateformBloquante < zPD1) {
				float xMinPB = _goPlateformeBloquante.renderer.bounds.min.x;
				float xMaxPB = _goPlateformeBloquante.renderer.bounds.max.x;
				float xMinPD1 = _goPlateformDesyncrho1.renderer.bounds.min.x;
				float xMaxPD1 = _goPlateformDesyncrho1.renderer.bounds.max.x;
				
				float distance = -xMaxPB - (-xMinPD1);
				if(distance > 0) {
					// on considère que c'est resolu
					if(Mathf.Abs(distance) < 1.0f) {
						_goPlateformDesyncrho1.animation["wAnimPlatformDesynch1L5"].speed = 0;
					}
				}
				else {
					// test avec l'autre côté de la plateforme
					distance = - xMaxPD1 - (- xMinPB);
					if(distance < 1) {
						_goPlateformDesyncrho1.animation["wAnimPlatformDesynch1L5"].speed = 0;
					}
				}
			}
			else {
				_goPlateformDesyncrho1.animation["wAnimPlatformDesynch1L5"].speed = 1;
			}

			// deuxieme possibilité je compare avec 3
			if(zPlateformBloquante < zPD3) {
				float xMinPB = _goPlateformeBloquante.renderer.bounds.min.x;
				float xMaxPB = _goPlateformeBloquante.renderer.bounds.max.x;
				float xMinPD3 = _goPlateformDesyncrho3.renderer.bounds.min.x;
				float xMaxPD3 = _goPlateformDesyncrho3.renderer.bounds.max.x;
				float distance = -xMaxPB - (-xMinPD3);
				if(distance > 0) {
					// on considère que c'est resolu
					if(Mathf.Abs(distance) < 1.0f) {
						_goPlateformDesyncrho3.animation["wAnimPlatformDesynch3L5"].speed = 0;
					}
				}
				else {
					// test avec l'autre côté de la plateforme
					distance = - xMaxPD3 - (- xMinPB);
					if(distance < 1) {
						_goPlateformDesyncrho3.animation["wAnimPlatformDesynch3L5"].speed = 0;
					}
				}
			}
			else {
				_goPlateformDesyncrho3.animation["wAnimPlatformDesynch3L5"].speed = 1;
			}
		}

		// Phase one waits for the blocking wall's near z to pass below -20, then stops the wall,
		// shows the five pieces and plays the transition clip. Phase two waits until that clip
		// reaches 1.26 s, then hides the pieces, makes the wall black, plays AnimWallL5 and
		// disarms both flags. A clip named that way and present at Start is in animationsState, so
		// it then follows the time control.
		if(_activateAnimationAfterSwitch4) {
			float zForward = _goPlateformeBloquante.renderer.bounds.min.z;
			if(zForward < -20.0f) {
				_goPlateformeBloquante.animation.Stop("wAnimWallL5");
				_goL5WhiteToBlack2Back.renderer.enabled = true;
				_goL5WhiteToBlack2Bottom.renderer.enabled = true;
				_goL5WhiteToBlack2Front.renderer.enabled = true;
				_goL5WhiteToBlack2Left.renderer.enabled = true;
				_goL5WhiteToBlack2Top.renderer.enabled = true;
				_activateAnimWhiteToBlackSwitch4 = true;
				_goMasterWhiteToBlackJesus4.animation.enabled = true;
				_goMasterWhiteToBlackJesus4.animation.Play("wAnimL5Switch2");
			}
			if(_activateAnimWhiteToBlackSwitch4) {
				float time = _goMasterWhiteToBlackJesus4.animation["wAnimL5Switch2"].time;
				if(time >= 1.26f) {
					_goL5WhiteToBlack2Back.renderer.enabled = false;
					_goL5WhiteToBlack2Bottom.renderer.enabled = false;
					_goL5WhiteToBlack2Front.renderer.enabled = false;
					_goL5WhiteToBlack2Left.renderer.enabled = false;
					_goL5WhiteToBlack2Top.renderer.enabled = false;
					_activateAnimWhiteToBlackSwitch4 = false;
					_goMasterWhiteToBlackJesus4.animation.enabled = false;
					_goMasterWhiteToBlackJesus4.animation.Stop("wAnimL5Switch2");
					_goPlateformeBloquante.renderer.material.mainTexture = _texBlackPlateformeBloquante;
					_goPlateformeBloquante.animation.Play("AnimWallL5");
					_activateAnimationAfterSwitch4 = false;
					_activateAnimWhiteToBlackSwitch4 = false;
				}
			}
		}

		if(_activateAnimationAfterSwitch3) {
			// Speed is forced to 6 on every frame the sequence is armed, so this clip does not
			// follow the time control during it.
			_goPlateformeL5Up3.animation["wAnimPlatformUp3L5"].speed = 6;
			float yBottomL5 = _goPlateformeL5Up3.renderer.bounds.min.y;
			// on regarde dans quelle tranche on est 
			// normalement proche de 46.41244 on prend 47
			if(yBottomL5 > 46.0f && yBottomL5 < 47.0f) {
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
			if(_activateAnimWhiteToBlackSwitch3) {
				float time = _goMasterWhiteToBlackJesus3.animation["wAnimL5Switch1"].time;
				if(time >= 1.26f) {
					_goPlateformeL5TopDAE.renderer.enabled = false;
					_goPlateformeL5BottomDAE.renderer.enabled = false;
					_goPlateformeL5RightDAE.renderer.enabled = false;
					_goPlateformeL5LeftDAE.renderer.enabled = false;
					_goPlateformeL5FrontDAE.renderer.enabled = false;
					_goPlateformeL5BackDAE.renderer.enabled = false;
					_goMasterWhiteToBlackJesus3.animation.enabled = false;
					_goMasterWhiteToBlackJesus3.animation.Stop("wAnimL5Switch1");
					_goPlateformeL5Up3.renderer.material.mainTexture = blackBox;
					// The black version starts 4.5 s in rather than from its beginning.
					_goPlateformeL5Up3.animation.Play("AnimPlatformUp3L5_2");
					_goPlateformeL5Up3.animation["AnimPlatformUp3L5_2"].time = 4.5f;


					_activateAnimationAfterSwitch3 = false;
					_activateAnimWhiteToBlackSwitch3 = false;
				}
			}
		}

		// The same two-phase pattern for the L4 projection platform: it starts once its bottom
		// falls below y 13.8 and ends once wAnimTest reaches 0.97 s.
		if(_activateAnimationAfterSwitch2) {
			float yBottomDae = _goPlateformeL4Projection.renderer.bounds.min.y;
			if(yBottomDae < 13.8f) {
				_goPlateformeL4Projection.animation.Stop("wAnimPlatformPontonProjection");
				_goPlateformeL4BottomDAE.renderer.enabled = true;
				_goPlateformeL4TopDAE.renderer.enabled = true;
				_goPlateformeL4RightDAE.renderer.enabled = true;
				_goPlateformeL4LeftDAE.renderer.enabled = true;
				_goPlateformeL4FrontDAE.renderer.enabled = true;
				_activateAnimWhiteToBlackSwitch2 = true;
				_goPlateformeL4PontonProjectionWhiteToBlack.animation.Play("wAnimTest");
			}
			if(_activateAnimWhiteToBlackSwitch2) {
				float time = _goPlateformeL4PontonProjectionWhiteToBlack.animation["wAnimTest"].time;
				if(time >= 0.97f) {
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

		// The same pattern for the third L4 platform: it starts below y 14.2, and the front and
		// back pieces cover a 0.97 s transition.
		if(_activateAnimationAfterSwitch1) {
			float yBottomWhiteLight = _goPlateforme3L4.renderer.bounds.min.y;
			if(yBottomWhiteLight < 14.2f) {
				_goPlateforme3L4.animation.Stop("wAnimPlateform3Level4");
				_goPlateformeL4S1Back.renderer.enabled = true;
				_goPlateformeL4S1Front.renderer.enabled = true;
				_activateAnimWhiteToBlackSwitch1 = true;
				_goPlateformeDAESwitch1.animation.Play("wAnimL4WhiteToBlack");
			}
			if(_activateAnimWhiteToBlackSwitch1) {
				float time = _goPlateformeDAESwitch1.animation["wAnimL4WhiteToBlack"].time;
				if(time >= 0.97f) {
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

		// forward begin
		if(_attenuateForward) {
			_timeAttenuateForward += Time.deltaTime;
			float valueVolume = 0.72f + (0.28f * _timeAttenuateForward);
			SoundManager.StartForward(valueVolume);
			if(_timeAttenuateForward > 1.0f) {
				_attenuateForward = false;
				_timeAttenuateForward = 0.0f;
				SoundManager.SetVolumeForwardToZero();
				SoundManager.StopForward();
			}
		}

		// rewind begin
		if(_attenuateRewind) {
			_timeAttenuateRewind += Time.deltaTime;
			float valueVolume = 0.72f + (0.28f * _timeAttenuateRewind);
			SoundManager.StartRewind(valueVolume);
			if(_timeAttenuateRewind > 1.0f) {
				_attenuateRewind = false;
				_timeAttenuateRewind = 0.0f;
				SoundManager.StopRewind();
			}
		}

	}
	/// <summary>
	/// Reads the gamepad. X toggles pause, the left trigger rewinds and the right
	/// trigger moves time forward, each at a speed proportional to how far it is pressed.
	/// </summary>
	private void ControlWithGamePad(){

		//*****************************
		//************* XINPUT ********
		//*****************************
		
		// Find a PlayerIndex, for a single player game
		// Will find the first controller that is connected ans use it
		if (!playerIndexSet || !prevState.IsConnected){
			for (int i = 0; i < 4; ++i){
				PlayerIndex testPlayerIndex = (PlayerIndex)i;
				GamePadState testState = GamePad.GetState(testPlayerIndex);
				if (testState.IsConnected){
					playerIndex = testPlayerIndex;
					playerIndexSet = true;
				}
			}
		}
		 state = GamePad.GetState(playerIndex);

		//*****************************
		//************* XINPUT ********
		//*****************************

		//------------ DEFAULT STATE ------------
		if(defaultState == DefaultState.PLAY) {
			g_fTimeControl = _defaultVelocityTime;
			_fAngleHUD += _fNormalSpeedTimeHUD * Time.deltaTime;
			SoundManager.StartPitch(0.5f);
		}
		if(defaultState == DefaultState.PAUSE) {
			g_fTimeControl = 0.0f;
			SoundManager.StartPitch(0.25f);
		}
		
		//------------ GESTION PRIORITY ------------
		// Rewind
		if(_bPauseIsPriorityOnRewind) {
			if(state.Triggers.Left == 0) {
				_bPauseIsPriorityOnRewind = false;
			}
		}
		
		// Forward
		if(_bPauseIsPriorityOnForward) {
			if(state.Triggers.Right == 0) {
				_bPauseIsPriorityOnForward = false;
			}
		}
		
		//------------- GESTION PAUSE -------------
		if(!_bPauseIsPriorityOnForward && !_bPauseIsPriorityOnRewind) {
			if(state.Buttons.X == ButtonState.Pressed) {
				if(prevState.Buttons.X == ButtonState.Released) {
					if(defaultState == DefaultState.PLAY) {
						defaultState = DefaultState.PAUSE;
						g_fTimeControl = 0.0f;
						_goMainCamera.SendMessage("EnableDisableNoiseEffect", 1, SendMessageOptions.DontRequireReceiver);
						_guiTutoPlayPause = false;
					}
					else {
						defaultState = DefaultState.PLAY;
						g_fTimeControl = _defaultVelocityTime;
						_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
					}
				}
				// sound
				if(defaultState == DefaultState.PLAY) {
					SoundManager.StartPlay();
					SoundManager.StartPitch(0.5f);
				}
				if(defaultState == DefaultState.PAUSE) {
					SoundManager.StartPause();
					SoundManager.StartPitch(0.25f);
					if(inLevel1) { 
						SoundManager.StopPlateformeLaterale();
					}
				}
			}
		}
		
		//------------ GESTION REMONTER DANS LE TEMPS ------------
		if(state.Triggers.Left > 0 && !_bPauseIsPriorityOnRewind) {
			if(state.Buttons.X == ButtonState.Pressed) {
				g_fTimeControl = 0.0f;
				defaultState = DefaultState.PAUSE;
				_bPauseIsPriorityOnRewind = true;
				SoundManager.StopRewind();
				_goMainCamera.SendMessage("EnableDisableNoiseEffect", 1, SendMessageOptions.DontRequireReceiver);
			}
			else {
				g_fTimeControl = state.Triggers.Left * -1 * _factorSpeed;
				_fAngleHUD += g_fTimeControl * 4.5f * _fNormalSpeedTimeHUD * Time.deltaTime;
				// Setting PLAY means the baseline returns time to the default speed on the first
				// frame after release.
				defaultState = DefaultState.PLAY;
				// The rewind sound starts only on the first frame of the press.
				if(prevState.Triggers.Left == 0) {
					SoundManager.StartRewind(0);
					SoundManager.StartPitch(0);
				}
				_timeRewind += Time.deltaTime;
				_guiTutoRewind = false;
				_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		//------------ GESTION AVANCER DANS LE TEMPS ------------
		if(state.Triggers.Right > 0 && !_bPauseIsPriorityOnForward) {
			if(state.Buttons.X == ButtonState.Pressed) {
				g_fTimeControl = 0.0f;
				defaultState = DefaultState.PAUSE;
				_bPauseIsPriorityOnForward = true;
				SoundManager.StopForward();
				_timeForward = 0.0f;
				_goMainCamera.SendMessage("EnableDisableNoiseEffect", 1, SendMessageOptions.DontRequireReceiver);
			}
			else {
				if(prevState.Triggers.Right == 0) {
					SoundManager.StartForward(0);
					SoundManager.StartPitch(0.75f);
				}
				g_fTimeControl = state.Triggers.Right * _factorSpeed;
				_fAngleHUD += g_fTimeControl * 3.5f * _fNormalSpeedTimeHUD * Time.deltaTime;
				defaultState = DefaultState.PLAY;
				_timeForward += Time.deltaTime;
				_guiTutoForward = false;
				_forwardPressed = true;
				_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			}
		}
		// Hold timers restart from zero once each trigger is released.
		if(state.Triggers.Right == 0) {
			_timeForward = 0.0f;
			_forwardPressed = false;
		}
		if(state.Triggers.Left == 0) {
			_timeRewind = 0.0f;
		}
		
		// Handling of sound actions
		SoundManager.HandlingActions(state.Triggers.Left, state.Triggers.Right, false, _timeForward, _timeRewind);
		// Handling of sound attenuate forward
		if(prevState.Triggers.Right > 0) {
			if(state.Triggers.Right == 0) {
				SoundManager.StartForward(0.72f);
				_attenuateForward = true;
			}
		}
		if(prevState.Triggers.Left > 0) {
			if(state.Triggers.Left == 0) {
				SoundManager.StartRewind(0.72f);
				_attenuateRewind = true;
			}
		}

		// Must come last so the next frame's edge checks compare against this frame.
		prevState = state;
	}

	/// <summary>
	/// Reacts by collider name. A capsule arms its level sequence at most once, and other triggers
	/// enable trigger clips through saveIndexAnimTrigger. If a name is missing from that table, the
	/// indexer returns null and the (int) unboxing throws.
	/// </summary>
	void OnTriggerEnter(Collider collider) {
		string nameCollideObject = collider.name;

		// ***************
		// Jésus
		// ***************
		switch(nameCollideObject) {
		case "CapsuleJesus1":
			if(!_onceJesus1) {
				_activateAnimationAfterSwitch1 = true;
				_onceJesus1 = true;
			}
			break;
			
		case "CapsuleJesus2":
			if(!_onceJesus2) {
				_activateAnimationAfterSwitch2 = true;
				_onceJesus2 = true;
			}
			break;
			
		case "CapsuleJesus3":
			if(!_onceJesus3) {
				_activateAnimationAfterSwitch3 = true;
				_onceJesus3 = true;
			}
			break;
			
		case "CapsuleJesus4":
			if(!_onceJesus4) {
				_activateAnimationAfterSwitch4 = true;
				_onceJesus4 = true;
			}
			break;
		}

		//*******************
		// PASSAGE LEVEL 2
		// Si on change de level
		switch(nameCollideObject) {
		case "TriggerInLevel2":
			_guiTutoForward = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPontonForward"]].enabled = true;
			break;
		
		
			// ***********
			// PASSAGE LEVEL 3
			// ***********
		case "TriggerInLevel3":
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimBridgeRewind"]].enabled = true;
			_pontRewindDalleBlanche1.animation.enabled = true;
			_pontRewindDalleBlanche1.animation.Play("wAnimBridgeForwardWhiteBox2");
			_pontRewindDalleBlanche2.animation.enabled = true;
			_pontRewindDalleBlanche2.animation.Play("wAnimBridgeForwardWhiteBox");
			break;
			
		case "TriggerDisplayGuiTutoRewind":
			_guiTutoRewind = true;
			break;
			
		// Enables the fourteen L4 platform and pontoon clips so they start following the time
		// control.
		case "InLevel4":
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPlateform1Level4"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton1"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton2"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton3"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton4"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton5"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton6"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton7"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton8"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton9"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton10"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton11"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton12"]].enabled = true;
			animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPonton13"]].enabled = true;
			break;

		
			// **********
			// Change Level
			// **********
		case "TriggerInLevel1":
			_guiTutoPlayPause = true;
			inLevel1 = true;
			break;
			
		// Leaving a level forces PLAY and removes the noise effect, so a level left while paused
		// resumes; the baseline restores the speed on the next frame.
		case "TriggerExitLevel1":
			inLevel1 = false;
			defaultState = DefaultState.PLAY;
			_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			_guiTutoPlayPause = false;
			_guiTutoRewind = false;
			break;
			
		case "TriggerExitLevel2":
			defaultState = DefaultState.PLAY;
			_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			_guiTutoPlayPause = false;
			_guiTutoRewind = false;
			break;

		case "TriggerExitLevel3":
			defaultState = DefaultState.PLAY;
			_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			_guiTutoPlayPause = false;
			_guiTutoRewind = false;
			break;
		

		// The L2-to-L3 prism is updated here as well as on the floor-2 target trigger.
		case "TriggerExitLevel4":
			activePlatformL2toL3();
			defaultState = DefaultState.PLAY;
			_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			break;
			
		case "TriggerExitLevel5":
			activePlatformL2toL3();
			defaultState = DefaultState.PLAY;
			_goMainCamera.SendMessage("EnableDisableNoiseEffect", 0, SendMessageOptions.DontRequireReceiver);
			break;

		
		// Hides the main L4 platform and turns its collider into a trigger so bodies pass through
		// it; OnTriggerExit undoes both.
		case "CimentCafetiereDown":
		   _goMainPlatformL4.renderer.enabled = false;
           // making the platform's mesh collider a trigger
           MeshCollider platformCollider = _goMainPlatformL4.GetComponent<MeshCollider>();
           platformCollider.isTrigger = true;
           break;
           
       case "CimentCafetiereUp":
          _goMainPlatformL4.renderer.enabled = false;
          MeshCollider platformCollider2 = _goMainPlatformL4.GetComponent<MeshCollider>();
          platformCollider2.isTrigger = true;
          break;

      case "TriggerTargetFloor2":
         activePlatformL2toL3();
         NoiseEffect.grainSize = 2.0f;
         break;

      case "DisableGuiTuto":
         _guiTutoPlayPause = false;
         _guiTutoForward = false;
         _guiTutoRewind = false;
         break;

		// From here on, PLAY runs at half speed and a full trigger gives 2 instead of 4.
		case "TriggerInLevel6":
			_defaultVelocityTime = 0.5f;
			_factorSpeed = _valueFactorSpeed;
			break;
		}
	}

	
   /// <summary>
   /// Restores the platform's visibility and solid collider when either cafetiere trigger is left.
   /// </summary>
   void OnTriggerExit(Collider collider) {
      if(collider.name == "CimentCafetiereUp") {
         _goMainPlatformL4.renderer.enabled = true;
         MeshCollider platformCollider2 = _goMainPlatformL4.GetComponent<MeshCollider>();
         platformCollider2.isTrigger = false;
      }
      if(collider.name == "CimentCafetiereDown") {
         _goMainPlatformL4.renderer.enabled = true;
         MeshCollider platformCollider = _goMainPlatformL4.GetComponent<MeshCollider>();
         platformCollider.isTrigger = false;
      }
   }


	void OnGUI() {
		// rotation of Hud time
		Matrix4x4 savedMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(_fAngleHUD, _posCenterHUD);

		// Si le jeu est est actif on affiche l'HUD
		if(!MenuPause.g_bPauseGame) {
			GUI.DrawTexture(new Rect(_posHUD.x, _posHUD.y, _timeHUD.width, _timeHUD.height), _timeHUD);
		}
		GUI.matrix = savedMatrix;

		// GUI pour l'explication du bouton pause
		if(_guiTutoPlayPause) {
			GUI.Label(new Rect(xLabel, yLabel, 1024, 512), _texGUITutoPlayPause);
		}

		// GUI forward
		if(_guiTutoForward) {
			GUI.Label(new Rect(xLabel, yLabel, 1024, 512), _texGUITutoForward);
		}

		//GUI rewind
		if(_guiTutoRewind) {
			GUI.Label(new Rect(xLabel, yLabel, 1024, 512), _texGUITutoRewind);
		}
	}
	
	
	/// <summary>
	/// Enables the prism's trigger clip so it follows the time control, then plays it and switches
	/// the prism to the black texture.
	/// </summary>
	public void activePlatformL1toL2() {
		animationsTriggerState[(int) saveIndexAnimTrigger["_AnimPlatformL1toL2"]].enabled = true;
		_goPrisme.animation.Play("_AnimPlatformL1toL2");
		_goPrisme.renderer.material.mainTexture = _blackPlateformeL1toL2;
	}
	/// <summary>
	/// When _levelCompletedOnFloor2 equals 2, the '_' clip plays with the black texture. Any other
	/// value plays the 'w' clip with the white texture.
	/// </summary>
	private void activePlatformL2toL3() {
		if(_levelCompletedOnFloor2 != 2) {
			_goPrisme.animation.Play("wAnimPlatformL2toL3");
			_goPrisme.renderer.material.mainTexture = _whitePlateformePrisme;
		}
		else {
			_goPrisme.animation.Play("_AnimPlatformL2toL3");
			_goPrisme.renderer.material.mainTexture = _blackPlateformeL1toL2;
		}
	}
}
