/*
 * Checks the keyboard time control: how PlayPause, Rewind and Forward move the shared
 * TimeMasterKeyboard.g_fTimeControl value, and how that value sets animation clip speeds and the
 * camera's noise and motion blur. The tests also check how the ground, the level triggers and the
 * switch capsules change the speed factor and run the level 4 and level 5 platform sequences.
 * Every test reads the same static values through the properties below, so its asserts depend on
 * the frames its own script has run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeControlTests : GameTest
{
	public TimeControlTests() : base("game") { }

	/// <summary>
	/// Tells whether the camera's NoiseEffect is on, which the pause state turns on.
	/// </summary>
	static bool Noise => Find("Main Camera").GetComponent<NoiseEffect>().enabled;
	static MotionBlur Blur => Find("Main Camera").GetComponent<MotionBlur>();
	/// <summary>
	/// The time factor applied to the animations: 1 is normal play, 0 is pause, and negative values
	/// rewind.
	/// </summary>
	static float Control => TimeMasterKeyboard.g_fTimeControl;

	[Fact]
	public void PlayPausePausesAndResumesTheAnimations()
	{
		Run("frames 1");
		Assert.Equal(1, Control);
		// A held press toggles only once, not on every frame, so five frames of holding leave
		// Control at 0.
		Run("hold PlayPause\nframes 5");
		Assert.Equal(0, Control);
		Assert.True(Noise);
		Assert.Equal(0, Clip("Ponton1", "AnimPonton1").speed);
		float time = Clip("Ponton1", "AnimPonton1").time;
		Run("release PlayPause\nframes 5");
		// With the clip speed at 0, the clip's time stays put after PlayPause is let go.
		Assert.Equal(time, Clip("Ponton1", "AnimPonton1").time);
		Run("hold PlayPause\nframes 1");
		Assert.Equal(1, Control);
		Assert.False(Noise);
		Assert.Equal(1, Clip("Ponton1", "AnimPonton1").speed);
	}

	[Fact]
	public void RewindAndForwardRampCappedAndEaseBackAfterRelease()
	{
		Run("frames 1\nhold Rewind\nframes 1");
		// Each step adds 0.04 to the ramp, and the ground factor scales it: on the start floor the
		// factor is 1.9, so the first rewind frame gives -0.076.
		Near(-0.04f * 1.9f, Control);
		Run("frames 49");
		// The ramp stops once past 1.5, one step over.
		Near(-1.52f * 1.9f, Control);
		// The clip speed copies Control exactly.
		Near(-1.52f * 1.9f, Clip("Ponton1", "AnimPonton1").speed);
		Assert.True(Blur.enabled);
		// The blur reads the ramp over its 1.5 limit: 1.52 / 1.5 is about 1.013.
		Near(1.52f / 1.5f, Blur._enfoncementGachette);
		Run("release Rewind\nframes 30");
		// After release, Control eases back toward 1 by 0.06 a frame, so -2.888 + 1.8 = -1.088
		// after 30 frames; 40 more frames would pass 1, so it stops at 1 and the blur turns off.
		Near(-1.52f * 1.9f + 30 * 0.06f, Control);
		Run("frames 40");
		Assert.Equal(1, Control);
		Assert.False(Blur.enabled);

		Run("hold Forward\nframes 50");
		Near(1.52f * 1.9f, Control);
		Run("release Forward\nframes 20");
		// Forward eases back by 0.04 a frame instead, giving 2.888 - 0.8 = 2.088 after 20 frames,
		// and 60 more frames bring it to 1.
		Near(1.52f * 1.9f - 20 * 0.04f, Control);
		Run("frames 60");
		Assert.Equal(1, Control);

		Run("enter TriggerInLevel2\nhold Forward\nframes 50");
		// In level 2 the factor is 3, so 1.52 * 3 would be 4.56, but Control is held at 4.
		Assert.Equal(4, Control);
		Assert.True(Clip("PontonForward", "_AnimPontonForward").enabled);
		Assert.Equal(4, Clip("PontonForward", "_AnimPontonForward").speed);
	}

	[Fact]
	public void PlayPauseDuringAHoldWinsUntilTheHoldIsReleased()
	{
		Run("frames 1\nhold Rewind\nframes 5\nhold PlayPause\nframes 1");
		// PlayPause pressed during a rewind hold sets 0, and Control stays 0 with noise on after
		// PlayPause is let go; a forward hold behaves the same, and releasing that hold still
		// leaves 0.
		Assert.Equal(0, Control);
		Run("release PlayPause\nframes 5");
		Assert.Equal(0, Control);
		Assert.True(Noise);
		Run("release Rewind\nframes 5\nhold Forward\nframes 3\nhold PlayPause\nframes 1\nrelease PlayPause\nframes 5");
		Assert.Equal(0, Control);
		Run("release Forward\nframes 1");
		Assert.Equal(0, Control);
	}

	[Fact]
	public void TheGroundUnderThePlayerAndTheLevelSetTheSpeedFactor()
	{
		Run("frames 1\nstand PlatformL1toL2\nframes 2");
		// The ground under the player sets FactorSpeed: 1.8 on this platform, 0.9 on the level 6
		// projection and 1.9 on the start floor.
		Assert.Equal(1.8f, Keyboard.FactorSpeed);
		Run("hold Forward\nframes 1");
		// On a platform that forward moves, the ramp jumps by 1.2 a step.
		Near((0.04f + 1.2f) * 1.8f, Control);
		Run("release Forward\nstand LVL6_Cylindre2Projection\nframes 2");
		Assert.Equal(0.9f, Keyboard.FactorSpeed);
		Run("stand Floor1\nframes 2");
		Assert.Equal(1.9f, Keyboard.FactorSpeed);
		Run("enter TriggerInLevel2\nframes 2");
		// A level trigger overrides the ground, giving 3 inside level 2.
		Assert.Equal(3, Keyboard.FactorSpeed);
		Run("enter TriggerExitLevel2\nframes 2\nenter TriggerInLevel6\nframes 100");
		Assert.Equal(0.6f, Keyboard.FactorSpeed);
		// In level 6 the factor is 0.6 and Control settles at 0.4 rather than 1, and it returns
		// there after a rewind.
		Near(0.4f, Control);
		Run("hold Rewind\nframes 5\nrelease Rewind\nframes 100");
		Near(0.4f, Control);
	}

	[Fact]
	public void SwitchesOfLevel4TurnTheirPlatformBlackOnceBelowTheTriggerHeight()
	{
		// An effect clip already past its end does not end the sequence before the platform comes down.
		Find("Level4_Plateforme4WhiteToBlack").animation.Play("wAnimL4WhiteToBlack");
		// Raising both platforms to y 20 keeps them above the trigger height, so the switches only
		// start the white clip and hide the black cover.
		Run("move LVL4_Plateforme3 0 20 0\nmove LVL4_PlateformePontonProjection 0 20 0\nframes 50\nenter CapsuleJesus1\nenter CapsuleJesus2\nframes 10");
		Assert.True(Clip("LVL4_Plateforme3", "wAnimPlateform3Level4").enabled);
		Assert.False(Find("LVL4_PlateformeBqck").renderer.enabled);
		Find("Level4_Plateforme4WhiteToBlack").animation.Stop("wAnimL4WhiteToBlack");

		// At y 13 the platform is below the trigger height: the white clip stops, the black covers
		// show, the effect clip plays and the platform has no main texture yet.
		Run("move LVL4_Plateforme3 0 13 0\nmove LVL4_PlateformePontonProjection 0 13 0\nframes 20");
		Assert.False(Clip("LVL4_Plateforme3", "wAnimPlateform3Level4").enabled);
		Assert.True(Find("LVL4_PlateformeBqck").renderer.enabled && Find("LVL4_PlateformePontonProjectionTop").renderer.enabled);
		Assert.True(Clip("Level4_Plateforme4WhiteToBlack", "wAnimL4WhiteToBlack").enabled);
		Assert.Null(Texture("LVL4_Plateforme3"));

		Run("frames 40");
		Assert.False(Find("LVL4_PlateformeBqck").renderer.enabled || Find("LVL4_PlateformePontonProjectionTop").renderer.enabled);
		Assert.False(Clip("Level4_Plateforme4WhiteToBlack", "wAnimL4WhiteToBlack").enabled);
		// Once the effect ends, both platforms get the standard texture and their normal
		// animations.
		Assert.Equal("BPlateforme_Standard", Texture("LVL4_Plateforme3"));
		Assert.Equal("BPlateforme_Standard", Texture("LVL4_PlateformePontonProjection"));
		Assert.True(Clip("LVL4_Plateforme3", "AnimPlateform3Level4").enabled);
		Assert.True(Clip("LVL4_PlateformePontonProjection", "AnimPlatformPontonProjection").enabled);

		Run("enter CapsuleJesus1\nframes 5");
		// Entering a switch again after the change does not bring the cover back.
		Assert.False(Find("LVL4_PlateformeBqck").renderer.enabled);
	}

	[Fact]
	public void SwitchesOfLevel5ClimbThenBlackenThePlatformAndThePontonsInTurn()
	{
		Run("move Level5_PlatformUp3 0 40 0\nframes 1\nenter TriggerInLevel5\nenter CapsuleJesus3\nframes 1");
		// The climb clip runs at 6 while the first switch's texture stream stops and the second
		// switch's stream starts.
		Assert.Equal(6, Clip("Level5_PlatformUp3", "wAnimPlatformUp3L5").speed);
		Assert.False(Find("Level5_NewInterrupteur1").GetComponent<StreamTexturesL5>().enabled);
		Assert.True(Find("Level5_NezPlatformInterrupteur2").GetComponent<StreamTexturesL5>().enabled);
		Run("move Level5_PlatformUp3 0 47 0\nframes 70");
		// At y 47, after 70 frames, the platform is black, the pivot cover is hidden and the
		// second clip is at 4.5 seconds or more.
		Assert.Equal("BPlateforme_Standard", Texture("Level5_PlatformUp3"));
		Assert.False(Find("Level5_WhitetoBlackTop_Pivot").renderer.enabled);
		Assert.True(Clip("Level5_PlatformUp3", "AnimPlatformUp3L5_2").time >= 4.5f);

		Run("enter CapsuleJesus4\nframes 23");
		// The pontons blacken one after another: Object57 after 23 frames while Object56 still has
		// no material name, then Object56 eleven frames later.
		Assert.Equal("matPontonBlack2", Find("Object01_Object57").renderer.material.name);
		Assert.Null(Find("Object01_Object56").renderer.material.name);
		Run("frames 11");
		Assert.Equal("matPontonBlack", Find("Object01_Object56").renderer.material.name);
		Run("frames 120\nenter CapsuleJesus4\nframes 150");
		Assert.Equal("matPontonBlack3", Find("Object01_Object55").renderer.material.name);
		Assert.Equal("matPontonBlack", Find("Object01_Object47").renderer.material.name);
		// Entering CapsuleJesus4 again after the sequence still leaves a single defaultAnim state
		// in the keyboard list, and that clip plays at 1.8.
		Assert.Single(Keyboard.animationsState, s => s.name == "defaultAnim");
		Assert.Equal(1.8f, Clip("Ponton_Keke_LVL5", "defaultAnim").speed);
	}

	[Fact]
	public void StreamTexturesL5FollowsTheKeyboardTimeControl()
	{
		Run("frames 1\nenter TriggerInLevel5\nframes 20");
		// The stream steps eight times a second through four textures: at Time.time 0.42, 0.42 * 8
		// = 3.36 truncates to 3, which picks frames[3].
		Assert.Equal($"frames[{(int)(Time.time * 8) % 4}]", Texture("Level5_NewInterrupteur1"));
		// The second switch's stream has not started, so its texture is null.
		Assert.Null(Texture("Level5_NezPlatformInterrupteur2"));
		Run("hold PlayPause\nframes 1");
		string held = Texture("Level5_NewInterrupteur1");
		Run("frames 30");
		// While paused, the stream holds the same texture for 30 frames.
		Assert.Equal(held, Texture("Level5_NewInterrupteur1"));
	}
}
