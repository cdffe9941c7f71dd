/*
 * Plays the same time-controlled frame animation, but picks its array from room counts 3, 4 and 5.
 * For any other count it leaves the current texture unchanged.
 */
using UnityEngine;

public class StreamTexturesFloor2 : MonoBehaviour 
{	
	public Texture2D[] frames;
	public Texture2D[] frames2;
	public Texture2D[] frames3;
	int index;
	int previousValueIndex;
	public float framesPerSecond = 8.0f;
	
	void Start() 
	{	
		
	}
	
	void Update() 
	{
		if((TimeMaster.g_fTimeControl > 0) && (TimeMaster.g_fTimeControl != 1))
		{
			index =(int)(Time.time * 6 * framesPerSecond);
		}

		if(TimeMaster.g_fTimeControl == 0)
		{
			// When paused, the unwrapped index saved on the last Update is restored, so the same
			// frame stays on screen.
			index = previousValueIndex; 
		}
		
		if(TimeMaster.g_fTimeControl < 0)
		{
			// Rewinding steps back one frame per Update from the wrapped index; for example, 0
			// becomes -1 and then the last frame.
			index--;
		}
		
		if(TimeMaster.g_fTimeControl == 1) // standard behaviour
		{
			index =(int)(Time.time * framesPerSecond);
		}
		
		previousValueIndex = index;
		
		index = index % frames.Length;
		if(index<0)
			index = frames.Length-1;
		
		if(index>frames.Length)
			index = 0;

		if(SwitchTextures.g_nbRoomAchieved == 3)
			renderer.material.mainTexture = frames[index];

		if(SwitchTextures.g_nbRoomAchieved == 4)
			renderer.material.mainTexture = frames2[index];

		if(SwitchTextures.g_nbRoomAchieved == 5)
			renderer.material.mainTexture = frames3[index];
	}
	
}
