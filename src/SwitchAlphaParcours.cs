using UnityEngine;

/// <summary>
/// Alternates between a rise phase of timeIncrease seconds and a fall phase of timeDecrease
/// seconds: the alpha rises from 0 to 1, then falls back to 0.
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
				increasedColor.a = tI/timeIncrease;
				this.renderer.material.color = increasedColor;
			}
			else
			{
				tI = 0;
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
				decreasedColor.a = 1 - tD/timeDecrease;
				this.renderer.material.color = decreasedColor;
			}
			else
			{
				tD = 0;
				isIncreaseAlpha = true;
				isDecreaseAlpha = false;
			}
		}
	}
}
