/*
 * Shows one of two control-help texts in this object's GUIText when F1 or F2 is pressed and clears
 * it on F3.
 */
using UnityEngine;

public class DisplayCommand : MonoBehaviour {

	string sCommandsXbox;
	string sCommandsKeyboard;
	
	#region SURCHARGE UNITY
	void Start () 
	{
		guiText.alignment = TextAlignment.Left;
		guiText.anchor = TextAnchor.MiddleCenter;
		
		
		guiText.material.color = Color.red;
		
		// Shifts the text relative to its position. On an 800x600 screen the offset is (-400+100,
		// 300-40) = (-300, 260).
		guiText.pixelOffset = new Vector2(-(Screen.width/2)+100,Screen.height/2-40);
		
		sCommandsXbox = "Commandes manette XBOX : \n";
		sCommandsXbox += " X  : Sauter \n";
		sCommandsXbox += " A  : PLAY / PAUSE \n";
		sCommandsXbox += " LT : REWIND \n";
		sCommandsXbox += " RT : FORWARD";
		
		sCommandsKeyboard = "Commandes clavier : \n";
		sCommandsKeyboard += " espace : Sauter \n";
		sCommandsKeyboard += "   2    : PLAY / PAUSE \n";
		sCommandsKeyboard += "   1    : REWIND \n";
		sCommandsKeyboard += "   3    : FORWARD";
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.F1))
		{
			guiText.text = sCommandsXbox;
		}
		if(Input.GetKeyDown(KeyCode.F2))
		{
			guiText.text = sCommandsKeyboard;
		}
		// The checks run in order, so if F3 goes down in the same frame as F1 or F2, the text ends
		// up empty.
		if(Input.GetKeyDown(KeyCode.F3))
		{
			guiText.text = string.Empty;
		}
	}
	#endregion
}
