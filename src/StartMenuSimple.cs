/*
 * Runs a keyboard-driven title menu with three entries: the arrow keys move a wrapping selection
 * index, Return acts on it, and each frame the entry labels are shown or hidden and recoloured
 * from the current state flags. Entry 0 sets a flag that makes the end of the same Update load
 * scene 2. Entries 1 and 2 put a full-screen image on the plane and hide the menu until Backspace
 * restores the background. All scene objects are found by name in Awake, so objects with those
 * exact names must exist.
 */
using UnityEngine;

public class StartMenuSimple : MonoBehaviour {

	/// <summary>
	/// Selected entry, kept in 0..2 by the wrap checks in Update; 0 starts the game, 1 shows
	/// m_texGameplay, 2 shows m_texCredits.
	/// </summary>
	int indexMenu;
	bool _isAnimationActiveMenuToOptions;
	bool _isAnimationActiveOptionsToMenu;
	bool _isAnimationActiveMenuToCredits;
	bool _isAnimationActiveCreditsToMenu;
	bool _isStartingGame;
	bool m_bBlockInput;
	bool _isCameraLookAtMenu = true;
	
	GameObject _goNewGame;
	GameObject _goOptions;
	GameObject _goCredits;
	GameObject _goCamera;
	GameObject m_goPlane;
	
	public float endAnimationToOptions = 1.3f;
	public float endAnimationToMenu = 3.0f;
	
	public Texture _texLightNewGame;
	public Texture _texLightOptions;
	public Texture _texLightCredits;
	public Texture _texDarkNewGame;
	public Texture _texDarkOptions;
	public Texture _texDarkCredits;
	
	public Texture m_texCredits;
	public Texture m_texGameplay;
	public Texture m_texBackground;

	public AudioClip _soundMove;
	public AudioClip _soundSelect;
	public AudioClip _soundDeplacementCamera;

	GameObject m_goSelect;
	GameObject m_goBack;
	GameObject m_goTitle;
	
	/// <summary>
	/// Each Return or Backspace transition in Update sets all three view flags together, so exactly
	/// one of them is true at a time, starting with the main menu.
	/// </summary>
	bool m_bCredits;
	bool m_bGameplay;
	bool m_bMainMenu = true;
	
	void Awake(){
		Screen.showCursor = false;
		Screen.lockCursor = true;

		_goNewGame = GameObject.Find("Start Game");
		_goOptions = GameObject.Find("Options");
		_goCredits = GameObject.Find("Credits");
		m_goPlane = GameObject.Find("Plane1");
		m_goSelect = GameObject.Find("Select");
		m_goBack = GameObject.Find("Back");
		m_goTitle = GameObject.Find("Title");

		// The Back label only belongs to the image views, so it starts hidden.
		m_goBack.renderer.enabled = false;
		
		_goCamera = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(KeyCode.UpArrow))
	{

		indexMenu--;

		audio.PlayOneShot(_soundMove);

		// Up from entry 0 gives -1, which wraps to the last entry, 2.
		if(indexMenu == -1)
			indexMenu = 2;
	}
		
	if(Input.GetKeyDown(KeyCode.DownArrow))
	{
		audio.PlayOneShot(_soundMove);
		indexMenu++;

		// Down from entry 2 gives 3, which wraps to 0.
		if(indexMenu == 3)
			indexMenu = 0;
		
	}

	if(m_bMainMenu && Input.GetKeyDown(KeyCode.Return))
	{
		switch(indexMenu)
		{
		case 0 :
		{
			audio.PlayOneShot(_soundSelect);
			// PlayOneShot lets the two clips overlap instead of replacing each other.
			audio.PlayOneShot(_soundDeplacementCamera);
			// StartGame only raises _isStartingGame; the scene load happens at the bottom of this
			// same Update.
			StartGame();
			m_bBlockInput = true;
			break;
		}

		case 1:
		{
			audio.PlayOneShot(_soundSelect);
			// From this frame on, the else branch below hides the menu labels and shows Back.
			m_goPlane.renderer.material.mainTexture = m_texGameplay;
			m_bMainMenu = false;
			m_bGameplay = true;
			m_bCredits = false;
			break;
		}
		case 2 :
		{
			audio.PlayOneShot(_soundSelect);
			m_goPlane.renderer.material.mainTexture = m_texCredits;
			m_bMainMenu = false;
			m_bGameplay = false;
			m_bCredits = true;
			break;
		}
		}
	}
	
	// Visibility and highlighting are reapplied every frame from the flags, not only at
	// transitions, so changing a flag is enough to change what is shown.
	if(m_bMainMenu)
	{
		_goNewGame.renderer.enabled = true;
		_goOptions.renderer.enabled = true;
		_goCredits.renderer.enabled = true;
		m_goSelect.renderer.enabled = true;
		m_goTitle.renderer.enabled = true;
		m_goBack.renderer.enabled = false;
		// The selected entry gets its dark texture and the other two get light ones; for example,
		// index 1 darkens Options only.
		switch(indexMenu) 
		{
		case 0 :
			_goNewGame.renderer.material.mainTexture = _texDarkNewGame;
			_goOptions.renderer.material.mainTexture = _texLightOptions;
			_goCredits.renderer.material.mainTexture = _texLightCredits;
			break; 
		case 1 :
			_goNewGame.renderer.material.mainTexture = _texLightNewGame;
			_goOptions.renderer.material.mainTexture = _texDarkOptions;
			_goCredits.renderer.material.mainTexture = _texLightCredits;
			break; 
		case 2 :
			_goNewGame.renderer.material.mainTexture = _texLightNewGame;
			_goOptions.renderer.material.mainTexture = _texLightOptions;
			_goCredits.renderer.material.mainTexture = _texDarkCredits;
			break; 
		}
	}
	else
	{	
		_goNewGame.renderer.enabled = false;
		_goOptions.renderer.enabled = false;
		_goCredits.renderer.enabled = false;
		m_goSelect.renderer.enabled = false;
		m_goTitle.renderer.enabled = false;
		m_goBack.renderer.enabled = true;

		// Backspace from either image view puts the background back and returns to the main menu;
		// the main-menu branch re-enables the labels on the next frame.
		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			if(m_bCredits)
			{
				m_bCredits = false;
				m_bMainMenu = true;
				m_bGameplay = false;
				m_goPlane.renderer.material.mainTexture = m_texBackground;
				_goNewGame.renderer.enabled = true;
				_goOptions.renderer.enabled = true;
				_goCredits.renderer.enabled = true;
				m_goSelect.renderer.enabled = true;
			}

			if(m_bGameplay)
			{
				m_bCredits = false;
				m_bMainMenu = true;
				m_bGameplay = false;
				m_goPlane.renderer.material.mainTexture = m_texBackground;
				_goNewGame.renderer.enabled = true;
				_goOptions.renderer.enabled = true;
				_goCredits.renderer.enabled = true;
				m_goSelect.renderer.enabled = true;
			}
		}
	}

	// LoadLevel(2) loads the scene at build index 2, so the build settings must list the game
	// scene at that position.
	if(_isStartingGame)
		Application.LoadLevel(2);
	}
	
	void StartGame()
	{
		_isStartingGame = true;
	}
}
