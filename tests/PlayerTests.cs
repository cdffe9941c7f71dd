/*
 * Drives the "game" scene through text scripts of frames, key presses, axis values and placements,
 * then checks what the game code produces for the player, the pause menu, the help text, the
 * tutorial hints and a fading material. The script lines run in order, so the number of frames
 * between an input and an assert decides which physics or GUI step the assert sees. From the
 * timings asserted here, one frame is 0.02 seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	public PlayerTests() : base("game") { }

	/// <summary>
	/// Read again on each use, so it follows the Player object after any placement a script makes.
	/// </summary>
	static Rigidbody Body => Find("Player").rigidbody;

	[Fact]
	public void DisplayCommandShowsThePadsHelpOnF1TheKeyboardsOnF2AndClearsOnF3()
	{
		Run("frames 1\npress F1\nframes 1");
		var text = Find("DisplayCommand").guiText;
		Assert.StartsWith("Commandes manette XBOX", text.text);
		Assert.Equal(-540, text.pixelOffset.x);
		Run("press F2\nframes 1");
		Assert.StartsWith("Commandes clavier", text.text);
		Run("press F3\nframes 1");
		Assert.Equal("", text.text);
	}

	[Fact]
	public void EscapePausesTheGameAndReturnResumesIt()
	{
		Run("frames 1\nstand Floor1\nframes 2\naxis Vertical 1\nframes 1\npress Escape\nframes 1");
		// While paused the time scale is 0, so twenty frames leave the position and the post-pause
		// counter unchanged even with the forward axis still at 1.
		Assert.True(MenuPause.g_bPauseGame);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(GUI.Drawn, d => d.Contains("ResumeButton_Over"));
		var position = Find("Player").transform.position;
		Run("frames 20");
		Assert.Equal(position, Find("Player").transform.position);
		Assert.Equal(0, MenuPause.g_fPressedAfterMenuPause);

		Run("press Return\nframes 1");
		Assert.False(MenuPause.g_bPauseGame);
		Assert.Equal(1, Time.timeScale);
		Run("frames 10");
		// Ten frames after Return the counter reads 0.2, which is 0.02 a frame.
		Near(0.2f, MenuPause.g_fPressedAfterMenuPause);
		Assert.DoesNotContain(GUI.Drawn, d => d.Contains("ResumeButton"));
		Assert.NotEqual(position, Find("Player").transform.position);
	}

	[Fact]
	public void PlayerWalksCappedJumpsAndSteersInTheAir()
	{
		Run("frames 1\nstand Floor1\nframes 2\naxis Vertical 1\nframes 1");
		// Facing the start pose (turned about 180 degrees), forward is -z.
		Near(-6, Body.velocity.z, 0.05f);
		Near(0, Body.velocity.y);
		// Walking off a ledge leaves only air control, and no jump.
		Run("fall\nhold Jump\nframes 3\nrelease Jump");
		// Air control adds to the -6 walk: after three airborne frames z is -6.4 and y has dropped
		// 0.2 a frame to -0.6, so the held Jump had no effect.
		Near(-6.4f, Body.velocity.z, 0.05f);
		Near(-0.6f, Body.velocity.y);
		Run("stand Floor1\nframes 1");
		// Walking backwards is slower, 4 rather than 6.
		Run("axis Vertical -1\nframes 1");
		Near(4, Body.velocity.z, 0.05f);
		// The press is taken at the next physics step.
		Run("hold Jump\nframes 1\naxis Vertical 0\nframes 1");
		// Takeoff speed is the square root of 40, about 6.32, already lowered by one 0.2 step, and
		// the horizontal speed keeps 80% of the 6 walk, 4.8, after the axis is let go.
		Near(Mathf.Sqrt(40) - 0.2f, Body.velocity.y);
		Near(6 * 0.8f, Body.velocity.z, 0.05f);
		// An empty contact name shows that the player has left the ground.
		Assert.Equal("", Find("Player").GetComponent<FirstPersonOne>().m_sContactWith);
		Run("release Jump\naxis Vertical 1\nframes 1");
		// Pushing forward in the air trims 0.2 from the +z drift while y loses another 0.2.
		Near(6 * 0.8f - 0.2f, Body.velocity.z, 0.05f);
		Near(Mathf.Sqrt(40) - 0.4f, Body.velocity.y);
		Run("hold Jump\nframes 1");
		// Holding Jump again in mid-air does not jump, and y keeps falling by 0.2.
		Near(Mathf.Sqrt(40) - 0.6f, Body.velocity.y);
	}

	[Fact]
	public void SteepSlopesStopWalkingExceptPastTheLevel6Floor()
	{
		Run("frames 1\nstand Floor1 36\nframes 2\naxis Vertical 1\nframes 1");
		// With 36 as the stand argument the walk drops to -1, and with 30 it keeps the full -6.
		Near(-1, Body.velocity.z, 0.05f);
		Run("stand Floor1 30\nframes 2");
		Near(-6, Body.velocity.z, 0.05f);

		// Inside level 6, standing on LVL6_Cylindre1 with 50 still gives the full walk speed.
		Run("enter TriggerInLevel6\nstand Level6\nframes 2\nstand LVL6_Cylindre1 50\nframes 2");
		Near(-6, Body.velocity.z, 0.05f);
	}

	[Fact]
	public void ControlIsLockedAfterATeleportUntilTheSecondContactStep()
	{
		Run("frames 1\nstand Floor1\nframes 2\nenter DeathZonePlayPause\nstand Floor1\naxis Vertical 1\nframes 1");
		// On the teleport frame control is locked and the forward axis gives no z speed; one frame
		// later control is free, and the next frame walks at 6.
		Assert.True(FirstPersonOne.g_isLockedControl);
		Assert.Equal(0, Body.velocity.z);
		Run("frames 1");
		Assert.False(FirstPersonOne.g_isLockedControl);
		Run("frames 1");
		Near(6, new Vector3(Body.velocity.x, 0, Body.velocity.z).magnitude, 0.05f);
	}

	[Fact]
	public void GuiTutoShowsEachHintInTurnUntilItTimesOut()
	{
		Run("frames 1\nsend GuiTuto ActiveGUI 1\nframes 1");
		Assert.Contains(GUI.Drawn, d => d.Contains("Tuto_Play_Pause"));
		// Six seconds: the clock moves once a frame, whatever the GUI passes.
		Run("frames 295");
		Assert.Contains(GUI.Drawn, d => d.Contains("Tuto_Play_Pause"));
		Run("frames 10");
		Assert.DoesNotContain(GUI.Drawn, d => d.Contains("Tuto_Play_Pause"));

		Run("send GuiTuto ActiveGUI 2\nframes 1");
		Assert.Contains(GUI.Drawn, d => d.Contains("TutoForward3"));
		// The pad image and the arrow image alternate with each second of Time.time.
		Assert.Contains(GUI.Drawn, d => d.Contains(Time.time % 2 < 1 ? "XboxPadTopNormal" : "TutoForward2"));
		Run("send GuiTuto ActiveGUI 3\nframes 1");
		Assert.DoesNotContain(GUI.Drawn, d => d.Contains("TutoForward"));
		Assert.Contains(GUI.Drawn, d => d.Contains("TutoRewind3"));
		// Hint 7 keeps the rewind hint on screen, and 505 more frames, about ten seconds, clear
		// every Tuto image.
		Run("send GuiTuto ActiveGUI 7\nframes 1");
		Assert.Contains(GUI.Drawn, d => d.Contains("TutoRewind3"));
		Run("frames 505");
		Assert.DoesNotContain(GUI.Drawn, d => d.Contains("Tuto"));
	}

	[Fact]
	public void SwitchAlphaParcoursRaisesTheAlphaThenLowersItInTurn()
	{
		var material = Find("SwitchAlphaParcours").renderer.material;
		// Half a second up from 0 to 1, two seconds down to 0, and again.
		Run("frames 13");
		// 0.52 is 13 frames at 0.04 a frame, the rate that takes the alpha from 0 to 1 in 25
		// frames.
		Near(0.52f, material.color.a);
		Run("frames 13");
		Near(1, material.color.a, 0.02f);
		Run("frames 100");
		Near(0, material.color.a, 0.02f);
		Run("frames 13");
		Near(0.48f, material.color.a);
	}
}
