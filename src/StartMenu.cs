/*
 * Runs a 3D main menu. The arrow keys cycle a selection among three button objects and swap their
 * textures to show which is selected. Return plays a camera animation toward the game, the
 * controls view or the credits. Update acts as a state machine driven by boolean flags:
 * _isCameraLookAtMenu gates menu input, and each animation flag watches its clip's time and
 * freezes or resets the clip at a threshold. Backspace sends the camera back from options or
 * credits. When the game clip passes 1.98 s, scene index 2 is loaded.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
		/// <summary>
		/// 0 is new game, 1 is options, 2 is credits; it wraps in both directions.
		/// </summary>
		int indexMenu;
		
		/// <summary>
		/// While true, the arrow keys and Return drive the menu; while false, only Backspace is
		/// read.
		/// </summary>
		bool _isCameraLookAtMenu = true;
		/// <summary>
		/// Also used as the outward end point of the credits clip, both for freezing it and for the
		/// Backspace check.
		/// </summary>
		public float endAnimationToOptions = 1.3f;
		/// <summary>
		/// Used only for the credits return; the options return ends at a fixed 2.9 s.
		/// </summary>
		public float endAnimationToMenu = 3.0f;

		bool _isAnimationActiveMenuToOptions;
		bool _isAnimationActiveOptionsToMenu;
		bool _isAnimationActiveMenuToCredits;
		bool _isAnimationActiveCreditsToMenu;
		bool _isStartingGame;
		
		GameObject _goNewGame;
		GameObject _goOptions;
		GameObject _goCredits;
		GameObject _goCamera;
		
		Texture _texLightNewGame;
		Texture _texLightOptions;
		Texture _texLightCredits;
		Texture _texDarkNewGame;
		Texture _texDarkOptions;
		Texture _texDarkCredits;
		
		bool m_bBlockInput;

		public AudioClip _soundMove;
		public AudioClip _soundSelect;
		public AudioClip _soundDeplacementCamera;
		// Use this for initialization
		void Start ()
		{
				_goNewGame = GameObject.Find ("Start Game");
				_goOptions = GameObject.Find ("Options");
				_goCredits = GameObject.Find ("Credits");
				_goCamera = GameObject.Find ("Main Camera");
				
				
				_texLightNewGame = Resources.Load ("NewGame_Button") as Texture;
				_texLightOptions = Resources.Load ("Controls_Button") as Texture;
				_texLightCredits = Resources.Load ("Credits_Button") as Texture;
				_texDarkNewGame = Resources.Load ("NewGame_ButtonOver") as Texture;
				_texDarkOptions = Resources.Load ("Controls_ButtonOver") as Texture;
				_texDarkCredits = Resources.Load ("Credits_ButtonOver") as Texture;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (_isCameraLookAtMenu) {
						if (Input.GetKeyDown (KeyCode.UpArrow)) {
								// Pressing Up from 0 gives -1, which wraps to 2.
								indexMenu--;
								audio.PlayOneShot (_soundMove);
								if (indexMenu == -1)
										indexMenu = 2;
						}
						if (Input.GetKeyDown (KeyCode.DownArrow)) {
								audio.PlayOneShot (_soundMove);
								indexMenu++;
						
								if (indexMenu == 3)
										indexMenu = 0;
						}
						
						// In the frame Return is pressed, the texture refresh in the else branch
						// is skipped.
						if (Input.GetKeyDown (KeyCode.Return)) {
								
								switch (indexMenu) {
								
								// Each case plays the select and camera sounds, then starts its
								// clip, which clears _isCameraLookAtMenu so later frames skip this
								// block.
								case 0:
										audio.PlayOneShot (_soundSelect);
										audio.PlayOneShot (_soundDeplacementCamera);
										StartGame ();
										m_bBlockInput = true;
										break;
								
								case 1:
										audio.PlayOneShot (_soundSelect);
										audio.PlayOneShot (_soundDeplacementCamera);
										TurnToOptions ();
										m_bBlockInput = true;
										break;
								
								case 2:
										audio.PlayOneShot (_soundSelect);
										audio.PlayOneShot (_soundDeplacementCamera);
										TurnToCredits ();
										m_bBlockInput = true;
										break;
								
								}
						
						} else {
								switch (indexMenu) {
								
								case 0:
										// The "Dark" fields hold the _ButtonOver images and mark
										// the selected entry.
										_goNewGame.renderer.material.mainTexture = _texDarkNewGame;
										_goOptions.renderer.material.mainTexture = _texLightOptions;
										_goCredits.renderer.material.mainTexture = _texLightCredits;
										break;
								
								case 1:
										_goNewGame.renderer.material.mainTexture = _texLightNewGame;
										_goOptions.renderer.material.mainTexture = _texDarkOptions;
										_goCredits.renderer.material.mainTexture = _texLightCredits;
										break;
								
								case 2:
										_goNewGame.renderer.material.mainTexture = _texLightNewGame;
										_goOptions.renderer.material.mainTexture = _texLightOptions;
										_goCredits.renderer.material.mainTexture = _texDarkCredits;
										break;
								}
						}
				} else {
						// Each clip holds both the outward and the return move. Disabling it at
						// the end point freezes its time there, and enabling it again continues it
						// back toward the menu. Only the clip that stands at its end point goes back.
						if (Input.GetKeyDown (KeyCode.Backspace)) {
								// Back is allowed only once the clip has stopped with its time at
								// or past 1.3 s, which the freeze step below leaves in place.
								if (!_goCamera.animation.IsPlaying ("AnimCamMainMenuToOptions") && _goCamera.animation ["AnimCamMainMenuToOptions"].time >= endAnimationToOptions) {
										audio.PlayOneShot (_soundSelect);
										audio.PlayOneShot (_soundDeplacementCamera);
										_isAnimationActiveOptionsToMenu = true;
										_goCamera.animation ["AnimCamMainMenuToOptions"].enabled = true;
								}
								if (!_goCamera.animation.IsPlaying ("AnimCamMainMenuToCredits") && _goCamera.animation ["AnimCamMainMenuToCredits"].time >= endAnimationToOptions) {
										audio.PlayOneShot (_soundSelect);
										audio.PlayOneShot (_soundDeplacementCamera);
										_isAnimationActiveCreditsToMenu = true;
										_goCamera.animation ["AnimCamMainMenuToCredits"].enabled = true;
								}
						}
				}
				
				// When the options clip reaches 1.3 s it is disabled, holding the camera at the
				// options view with its time kept at that point.
				if (_isAnimationActiveMenuToOptions) {
						m_bBlockInput = true;
						if (_goCamera.animation ["AnimCamMainMenuToOptions"].time >= endAnimationToOptions) {
								_goCamera.animation ["AnimCamMainMenuToOptions"].enabled = false;
								_isAnimationActiveMenuToOptions = false;
								m_bBlockInput = false;
						}
				}
				
				if (_isAnimationActiveMenuToCredits) {
						m_bBlockInput = true;
						if (_goCamera.animation ["AnimCamMainMenuToCredits"].time >= endAnimationToOptions) {
								_goCamera.animation ["AnimCamMainMenuToCredits"].enabled = false;
								_isAnimationActiveMenuToCredits = false;
								m_bBlockInput = false;
						}
				}
				
				if (_isAnimationActiveOptionsToMenu) {
						m_bBlockInput = true;
						// Time is reset to 0 after the return, so the next TurnToOptions starts
						// from the beginning and Backspace stays inactive until 1.3 s is reached
						// again.
						if (_goCamera.animation ["AnimCamMainMenuToOptions"].time >= 2.9f) {
								_goCamera.animation ["AnimCamMainMenuToOptions"].enabled = false;
								_goCamera.animation ["AnimCamMainMenuToOptions"].time = 0.0f;
								_isCameraLookAtMenu = true;
								_isAnimationActiveOptionsToMenu = false;
								m_bBlockInput = false;
						}
				}
				
				if (_isAnimationActiveCreditsToMenu) {
						m_bBlockInput = true;
						// With the defaults, the credits clip goes out to 1.3 s and comes back by
						// 3.0 s.
						if (_goCamera.animation ["AnimCamMainMenuToCredits"].time >= endAnimationToMenu) {
								_goCamera.animation ["AnimCamMainMenuToCredits"].enabled = false;
								_goCamera.animation ["AnimCamMainMenuToCredits"].time = 0.0f;
								_isCameraLookAtMenu = true;
								_isAnimationActiveCreditsToMenu = false;
								m_bBlockInput = false;
						}
				}
				// _isStartingGame is never cleared; once the clip reaches 1.98 s, LoadLevel
				// replaces this scene.
				if (_isStartingGame) {
						if (_goCamera.animation ["AnimCamMainMenuToGame"].time >= 1.98f) {
								Application.LoadLevel (2);
						}
				}
		}
	
		void TurnToOptions ()
		{
	
				// Enabling the clip first undoes the disable applied when the previous trip ended.
				_goCamera.animation ["AnimCamMainMenuToOptions"].enabled = true;
				_goCamera.animation.Play ("AnimCamMainMenuToOptions");
				_isAnimationActiveMenuToOptions = true;
				_isCameraLookAtMenu = false;
		}
	
		void TurnToCredits ()
		{
	
				_goCamera.animation ["AnimCamMainMenuToCredits"].enabled = true;
				_goCamera.animation.Play ("AnimCamMainMenuToCredits");
				_isAnimationActiveMenuToCredits = true;
				_isCameraLookAtMenu = false;
		}
	
		void StartGame ()
		{
				_goCamera.animation ["AnimCamMainMenuToGame"].enabled = true;
				_goCamera.animation.Play ("AnimCamMainMenuToGame");
				_isStartingGame = true;
				_isCameraLookAtMenu = false;
		}
	
}
