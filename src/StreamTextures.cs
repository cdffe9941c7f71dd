/*
 * Animates a material's texture by choosing one frame per Update from one of four arrays, picked
 * by the shared room counter SwitchTextures.g_nbRoomAchieved (0 to 3). The frame rate and
 * direction come from TimeMaster.g_fTimeControl.
 */
using UnityEngine;

public class StreamTextures : MonoBehaviour 
{	
	public Texture2D[] frames;
	public Texture2D[] frames2;
	public Texture2D[] frames3;
	public Texture2D[] frames4;
	int index;
	int previousValueIndex;
	public float framesPerSecond = 8.0f;
	
	void Start() 
	{	
		
	}
	
	void Update() 
	{
		// Any positive control other than 1 plays six times faster, including values between 0 and
		// 1; at 2 s and 8 fps this gives index 96.
		if((TimeMaster.g_fTimeControl > 0) && (TimeMaster.g_fTimeControl != 1))
		{
			index =(int)(Time.time * 6 * framesPerSecond);
		}

		if(TimeMaster.g_fTimeControl == 0)
		{
			index = previousValueIndex; 
		}
		
		if(TimeMaster.g_fTimeControl < 0)
		{
			index--;
		}
		
		if(TimeMaster.g_fTimeControl == 1) // standard behaviour
		{
			index =(int)(Time.time * framesPerSecond);
		}
		
		previousValueIndex = index;
		
		// The wrap uses frames.Length for all four arrays, so each of them needs at least that
		// many frames. C# % keeps the sign, so any negative remainder becomes the last frame.
		index = index % frames.Length;
		if(index<0)
			index = frames.Length-1;
		
		if(index>frames.Length)
			index = 0;

		if(SwitchTextures.g_nbRoomAchieved == 0)
			renderer.material.mainTexture = frames[index];

		if(SwitchTextures.g_nbRoomAchieved == 1)
			renderer.material.mainTexture = frames2[index];

		if(SwitchTextures.g_nbRoomAchieved == 2)
			renderer.material.mainTexture = frames3[index];

		if(SwitchTextures.g_nbRoomAchieved == 3)
			renderer.material.mainTexture = frames4[index];
	}
	
}
