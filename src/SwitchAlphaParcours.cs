using UnityEngine;

/// <summary>
/// Alternates between a rise phase of timeIncrease seconds and a fall phase of timeDecrease
/// seconds.
/// </summary>
public class SwitchAlphaParcours : MonoBehaviour 
{	
	public float timeIncrease; 
	public float timeDecrease; 
	float tI;
	float tD;
	bool isDecreaseAlpha;
	bool isIncreaseAlpha = true;
	
	void Start() 
	{	
		// Start overwrites any durations set in the Inspector with 0.5 and 2 seconds.
		tI = 0;
		tD = 0;
		timeIncrease = 0.5f;
		timeDecrease = 2f;
	}
	
	void Update() 
	{
		if(isIncreaseAlpha)
		{
			if(tI < timeIncrease)
			{
				tI += Time.deltaTime;
				Color increasedColor = this.renderer.material.color;
				increasedColor.a += (tI/timeIncrease)*255;
				this.renderer.material.color = increasedColor;
			}
			else
			{
				// tI and tD are never reset, so after the first cycle each phase ends on its first
				// frame.
				isIncreaseAlpha = false;
				isDecreaseAlpha = true;
			}
		}
		
		if(isDecreaseAlpha)
		{
			if(tD < timeDecrease)
			{
				tD += Time.deltaTime;
				Color decreasedColor = this.renderer.material.color;
				decreasedColor.a -= (tD/timeDecrease)*255;
				this.renderer.material.color = decreasedColor;
			}
			else
			{
				isIncreaseAlpha = true;
				isDecreaseAlpha = false;
			}
		}
	}
}
