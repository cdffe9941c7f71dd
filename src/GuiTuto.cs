/*
 * Draws timed tutorial overlays near the bottom of the screen, one stage at a time. ActiveGUI
 * turns on stage 1, 2 or 3, clears the stage before it and resets the shared clock. OnGUI draws
 * the active stage only while that clock is under the stage's limit. The forward and rewind stages
 * switch between two images every second.
 */
using UnityEngine;

public class GuiTuto : MonoBehaviour
{
		private bool isTutoPlayPauseDisplayed;
		private bool isTutoForwardDisplayed;
		private bool isTutoRewindDisplayed;
		/// <summary>
		/// Seconds the current stage has been drawn, shared by all three stages and reset to 0 by
		/// ActiveGUI.
		/// </summary>
		private float clock;
		/// <summary>
		/// This limit applies only to the play/pause stage; the forward and rewind stages use a
		/// fixed 10 seconds.
		/// </summary>
		private float timeDisplay;
		private int xPosLabel;
		private int yPosLabel;

		private Texture textXboxPadTopNormal;
		private Texture textPlayPause;
		private Texture textForward2;
		private Texture textForwardInfo;
		private Texture textRewind2;
		private Texture textRewindInfo;

		// Use this for initialization
		void Start ()
		{
			isTutoPlayPauseDisplayed = false;
			isTutoForwardDisplayed = false;
			isTutoRewindDisplayed = false;
			
			clock = 0.0f;
			timeDisplay = 6.0f;
			// Computed once here, so a later resize is not picked up; on a 1920x1080 screen the
			// labels start at x 704, y 952.
			xPosLabel = Screen.width / 2 - 256;
			yPosLabel = Screen.height - 128;
			
			textPlayPause = Resources.Load ("Tuto_Play_Pause") as Texture;
			textXboxPadTopNormal = Resources.Load ("XboxPadTopNormal") as Texture;
			textForward2 = Resources.Load ("TutoForward2") as Texture;
			textForwardInfo = Resources.Load ("TutoForward3") as Texture;
			textRewind2 = Resources.Load ("TutoRewind2") as Texture;
			textRewindInfo = Resources.Load ("TutoRewind3") as Texture;
		}

		/// <summary>
		/// Each case clears only the stage before it, so only the order 1, 2, 3 leaves a single
		/// stage on screen; any other number changes nothing.
		/// </summary>
		private void ActiveGUI (int nbTuto)
		{
				switch (nbTuto) {
				case 1:
						isTutoPlayPauseDisplayed = true;
						clock = 0.0f;
						break;
				case 2:
						isTutoPlayPauseDisplayed = false;
						isTutoForwardDisplayed = true;
						clock = 0.0f;
						break;
				case 3:
						isTutoForwardDisplayed = false;
						isTutoRewindDisplayed = true;
						clock = 0.0f;
						break;
				}

		}

		void OnGUI ()
		{
			
			if (isTutoPlayPauseDisplayed && clock < timeDisplay) {
				// OnGUI runs once per GUI event, so the clock advances on the repaint event alone.
				if (Event.current.type == EventType.Repaint)
					clock += Time.deltaTime;
				GUI.Label (new Rect (xPosLabel, yPosLabel, 600, 200), textPlayPause);
			}
				if (isTutoForwardDisplayed && clock < 10.0f) {
						if (Event.current.type == EventType.Repaint)
								clock += Time.deltaTime;
						
						GUI.Label (new Rect (xPosLabel + 150, yPosLabel, 450, 200), textForwardInfo);
						// At Time.time 4.2 the remainder 0.2 shows the pad image, and at 5.4 the
						// remainder 1.4 shows the forward image.
						if (Time.time % 2 < 1)
								GUI.Label (new Rect (xPosLabel, yPosLabel, 600, 200), textXboxPadTopNormal);
						else
								GUI.Label (new Rect (xPosLabel, yPosLabel, 600, 200), textForward2);
				}
				if (isTutoRewindDisplayed && clock < 10.0f) {
						if (Event.current.type == EventType.Repaint)
								clock += Time.deltaTime;
						
						GUI.Label (new Rect (xPosLabel + 150, yPosLabel, 450, 200), textRewindInfo);
						if (Time.time % 2 < 1)
								GUI.Label (new Rect (xPosLabel, yPosLabel, 600, 200), textXboxPadTopNormal);
						else
								GUI.Label (new Rect (xPosLabel, yPosLabel, 600, 200), textRewind2);
				}
		}
}
