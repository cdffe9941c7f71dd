/*
 * Pauses the game on Escape and shows a pause menu until Return resumes it. Update sets the static
 * g_bPauseGame flag and Time.timeScale, toggles the cursor, and asks the main camera to switch its
 * pause effect. OnGUI draws the menu textures only while paused. The static
 * g_fPressedAfterMenuPause counts the seconds since the menu last closed.
 */
using UnityEngine;

public class MenuPause : MonoBehaviour
{
		GameObject m_goMainCamera;
		static public bool g_bPauseGame;
		/// <summary>
		/// Stays 0 while paused, then grows by Time.deltaTime each frame after resuming.
		/// </summary>
		static public float g_fPressedAfterMenuPause;
		/// <summary>
		/// Set to 0 in Start and never changed here, so Return always takes the resume branch.
		/// </summary>
		int m_iIndexMenu;
		bool m_bResumeOver, m_bQuitGameOver;

		Texture2D m_tResume, m_tQuitGame, m_tAConfirm;
		Texture2D m_tResumeOver, m_tQuitGameOver;

		float m_fScreenMiddleX;

		public AudioClip _soundMove;
		public AudioClip _soundSelect;
		// Use this for initialization
		void Start ()
		{
				m_iIndexMenu = 0;
				m_bResumeOver = true;
				m_bQuitGameOver = false;
				g_bPauseGame = false;
				m_goMainCamera = GameObject.Find ("Main Camera");
				
				m_tResume = Resources.Load ("ResumeButton") as Texture2D;
				m_tQuitGame = Resources.Load ("QuitGameButton") as Texture2D;
				m_tAConfirm = Resources.Load ("ConfirmButton") as Texture2D;
				m_tResumeOver = Resources.Load ("ResumeButton_Over") as Texture2D;
				m_tQuitGameOver = Resources.Load ("QuitGameButton_Over") as Texture2D;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape) && g_bPauseGame == false) {
						g_bPauseGame = true;
						if (g_bPauseGame == true) {
								m_goMainCamera.SendMessage ("EnableDisableMenuPauseEffect", 1, SendMessageOptions.DontRequireReceiver);
								// With timeScale 0, motion scaled by Time.deltaTime stops, but
								// Update still runs, so Return is still read.
								Time.timeScale = 0;
								Screen.showCursor = true;
								Screen.lockCursor = false;
						}
				}
		
		//Menu pause
				if (g_bPauseGame) {
						switch (m_iIndexMenu) {

						case 0:// Case Resume Game

								m_bResumeOver = true;
								m_bQuitGameOver = false;
								// If Escape and Return are pressed in the same frame, the game
								// pauses and resumes within that frame.
								if (Input.GetKeyDown (KeyCode.Return)) {
										g_bPauseGame = false;
										audio.PlayOneShot (_soundSelect);
										m_goMainCamera.SendMessage ("EnableDisableMenuPauseEffect", 0, SendMessageOptions.DontRequireReceiver);
										Time.timeScale = 1;// Resume the game
										Screen.showCursor = false;
										Screen.lockCursor = true;
								}
								break;
						}	
						g_fPressedAfterMenuPause = 0;
				}
		
		//On garde la trace du temps passe depuis la sortie du menu pause
				else
						g_fPressedAfterMenuPause += Time.deltaTime;
		}
	
		//Permet de dessiner notre menu en 2D par dessus les autres objets graphiques de la scene
		void OnGUI ()
		{
				if (g_bPauseGame == true) {
						if (m_bResumeOver == false) {
								// The positions are fixed pixel values, so they do not scale with
								// the screen size.
								GUI.DrawTexture (new Rect (-35.5f, 50.0f, m_tResume.width, m_tResume.height), m_tResume);
						} else {
								GUI.DrawTexture (new Rect (-35.5f, 50.0f, m_tResumeOver.width, m_tResumeOver.height), m_tResumeOver);
						}
						GUI.DrawTexture (new Rect (0.0f, 250.0f, m_tAConfirm.width, m_tAConfirm.height), m_tAConfirm);
				}
		}
}
