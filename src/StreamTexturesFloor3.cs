/*
 * Plays the time-controlled frame animation from a single array, whatever the room count, driven
 * by TimeMaster.g_fTimeControl.
 */
using UnityEngine;

public class StreamTexturesFloor3 : MonoBehaviour 
{	
	public Texture2D[] frames;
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
		
		// At normal speed, 2.5 s at 8 fps gives index 20, which shows frame 4 of an 8-frame array.
		index = index % frames.Length;
		if(index<0)
			index = frames.Length-1;
		
		if(index>frames.Length)
			index = 0;

		renderer.material.mainTexture = frames[index];
	}
	
}
