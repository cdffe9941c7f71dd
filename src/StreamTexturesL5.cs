/*
 * Plays the same single-array frame animation, but reads its speed and direction from
 * TimeMasterKeyboard.g_fTimeControl instead of TimeMaster.
 */
using UnityEngine;

public class StreamTexturesL5 : MonoBehaviour 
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
		if((TimeMasterKeyboard.g_fTimeControl > 0) && (TimeMasterKeyboard.g_fTimeControl != 1))
		{
			index =(int)(Time.time * 6 * framesPerSecond);
		}

		if(TimeMasterKeyboard.g_fTimeControl == 0)
		{
			index = previousValueIndex; 
		}
		
		if(TimeMasterKeyboard.g_fTimeControl < 0)
		{
			index--;
		}
		
		if(TimeMasterKeyboard.g_fTimeControl == 1) // standard behaviour
		{
			index =(int)(Time.time * framesPerSecond);
		}
		
		// The index is saved before wrapping, so a pause (control 0) derives the same frame again
		// on the next Update.
		previousValueIndex = index;
		
		index = index % frames.Length;
		if(index<0)
			index = frames.Length-1;
		
		if(index>frames.Length)
			index = 0;
		
		renderer.material.mainTexture = frames[index];
	}
}
