using System.Linq;
using UnityEngine;
using Xunit;

public class PadTests : GameTest
{
	public PadTests() : base("pad") { }

	static float Control => TimeMaster.g_fTimeControl;

	/// <summary>The event of that path in the system that has it (SoundManager's or SoundManagerAlpha's).</summary>
	static FMOD.Event Sound(string path, string alsoIn) =>
		FMOD.EventSystem.Live.Single(s => s.Events.Any(e => e.Path == alsoIn)).Events.First(e => e.Path == path);

	static float Parameter(FMOD.Event e) => e.Parameters.Single().Value;

	[Fact]
	public void XPausesAndResumesAndTheTriggersRewindAndForwardInProportion()
	{
		Run("frames 2\npad x down\nframes 1");
		Assert.Equal(0, Control);
		Assert.Equal(0, Clip("Ponton1", "AnimPonton1").speed);
		Assert.True(Sound("feedbacks/pause", "ambiance/element2").Playing);
		Run("frames 5\npad x up\nframes 1\npad x down\nframes 1\npad x up\nframes 1");
		Assert.Equal(1, Control);
		Assert.True(Sound("feedbacks/play", "ambiance/element2").Playing);

		Run("pad left 0.5\nframes 1");
		Assert.Equal(-2, Control);
		Assert.Equal(-2, Clip("Ponton1", "AnimPonton1").speed);
		Assert.True(Sound("feedbacks/rewind", "ambiance/element2").Playing);
		Run("pad left 0\nframes 1\npad right 0.75\nframes 1");
		Assert.Equal(3, Control);
		Assert.True(Sound("feedbacks/forward", "ambiance/element2").Playing);

		Run("pad x down\nframes 1\npad x up\nframes 3");
		Assert.Equal(0, Control);
		Run("pad right 0\nframes 1\npad right 1\nframes 1");
		Assert.Equal(4, Control);
		Run("pad right 0\nenter TriggerInLevel6\nframes 1");
		Assert.Equal(0.5f, Control);
		Run("pad left 1\nframes 1");
		Assert.Equal(-2, Control);
	}

	[Fact]
	public void TimeMastersLevelTriggersStartTheirClipsAndSwitchSequences()
	{
		Run("frames 1\nenter TriggerInLevel2\nenter TriggerInLevel3\nenter InLevel4\nframes 1");
		Assert.True(new[] { ("PontonForward", "_AnimPontonForward"), ("LVL3_PontonRewindBlack", "_AnimBridgeRewind"), ("LVL4_Ponton13", "_AnimPonton13"), ("BoxWhite1Rewind", "wAnimBridgeForwardWhiteBox2") }
			.All(c => Clip(c.Item1, c.Item2).enabled));
		Assert.True(Clip("LVL3_PontonRewindBlack", "_AnimBridgeRewind").time > 5);

		Run("enter CimentCafetiereDown");
		Assert.False(Find("LVL4_Plateforme1").renderer.enabled);
		Assert.True(Find("LVL4_Plateforme1").GetComponent<MeshCollider>().isTrigger);
		Run("exit CimentCafetiereDown");
		Assert.True(Find("LVL4_Plateforme1").renderer.enabled);

		Run("move Level5_Bloquante 0 0 0\nenter CapsuleJesus4\nframes 5");
		Assert.True(Clip("Level5_Bloquante", "wAnimWallL5").enabled);
		Run("move Level5_Bloquante 0 0 -21\nframes 70");
		Assert.Equal("BPlateformeBloquante", Texture("Level5_Bloquante"));
		Assert.True(Clip("Level5_Bloquante", "AnimWallL5").enabled);
		Assert.False(Find("Level5_WhiteToBlack2Top_Pivot").renderer.enabled);

		Run("enter TriggerExitLevel4\nframes 1");
		Assert.Equal("wPlateformeL1toL2", Texture("PlatformL1toL2"));
		Assert.True(Clip("PlatformL1toL2", "wAnimPlatformL2toL3").enabled);

		// An effect clip already past its end does not end switch 1's sequence before its platform comes down.
		Find("Level4_Plateforme4WhiteToBlack").animation.Play("wAnimL4WhiteToBlack");
		Run("move LVL4_Plateforme3 0 20 0\nframes 50\nenter CapsuleJesus1\nframes 1");
		Assert.True(Clip("LVL4_Plateforme3", "wAnimPlateform3Level4").enabled);
		Assert.Null(Texture("LVL4_Plateforme3"));
	}

	[Fact]
	public void StreamTexturesFollowTheTimeControlAndTheRoomsAchieved()
	{
		Run("frames 20");
		string Frame(int index) => $"frames[{(index % 4 + 4) % 4}]";
		Assert.Equal(Frame((int)(Time.time * 8)), Texture("StreamTextures"));
		Assert.Equal(Frame((int)(Time.time * 8)), Texture("StreamTexturesFloor3"));
		Assert.Null(Texture("StreamTexturesFloor2"));

		Run("pad right 0.5\nframes 1");
		Assert.Equal(Frame((int)(Time.time * 48)), Texture("StreamTextures"));
		Run("pad right 0\nframes 1\npad x down\nframes 1\npad x up\nframes 1");
		string held = Texture("StreamTextures");
		Run("frames 7");
		Assert.Equal(held, Texture("StreamTextures"));
		int index = int.Parse(held.Substring(7, 1));
		Run("pad left 0.5\nframes 1");
		Assert.Equal(Frame(index - 1), Texture("StreamTextures"));
		Run("frames 1");
		Assert.Equal(Frame(index - 2), Texture("StreamTextures"));

		Run("pad left 0\nframes 80");
		SwitchTextures.g_nbRoomAchieved = 3;
		Run("frames 1");
		Assert.StartsWith("frames4[", Texture("StreamTextures"));
		Assert.StartsWith("frames[", Texture("StreamTexturesFloor2"));
		SwitchTextures.g_nbRoomAchieved = 5;
		Run("frames 1");
		Assert.StartsWith("frames3[", Texture("StreamTexturesFloor2"));
		Assert.StartsWith("frames4[", Texture("StreamTextures"));
	}

	[Fact]
	public void SoundManagerLoadsTheBankDrivesPitchAndTremorAndReleasesOnDisable()
	{
		Run("frames 1");
		var pitch = Sound("pitch", "ambiance/element2");
		Assert.True(Sound("ambiance/element1", "ambiance/element2").Playing);
		Assert.Equal(0.5f, Parameter(pitch));

		Run("pad left 0.5\nframes 1");
		Run("frames 50");
		Near(0.125f, Parameter(pitch));
		Near(1.02f / 2.78f, Parameter(Sound("feedbacks/rewind", "ambiance/element2")));
		Run("frames 60");
		Near(0.72f, Parameter(Sound("feedbacks/rewind", "ambiance/element2")));

		var forward = Sound("feedbacks/forward", "ambiance/element2");
		Run("pad left 0\nframes 60\npad right 0.5\nframes 50");
		Near(0.875f, Parameter(pitch));
		Near(1f / 7.07f, Parameter(forward));
		Run("frames 40");
		Near(0.24f, Parameter(forward));
		Run("pad right 0\nframes 20");
		Assert.True(forward.Playing);
		Run("frames 40");
		Assert.False(forward.Playing);
		Assert.Equal(1, forward.Volume);

		var system = FMOD.EventSystem.Live.Single(s => s.Events.Contains(pitch));
		Find("FMODManager").GetComponent<FMODManager>().enabled = false;
		Assert.DoesNotContain(system, FMOD.EventSystem.Live);
	}

	[Fact]
	public void SoundManagerAlphaStartsItsEventsByMessageAndFreesThemOnDisable()
	{
		Run("frames 1");
		Assert.Contains("FMOD init! OK", log.ToString());
		string[] messages = { "SoundPlay", "SoundPause", "SoundForward", "SoundRewind", "SoundInterrupteurBlancANoir", "SoundPlatformeLateralePlay", "SoundMainPlaformL4Play", "SoundRespawn" };
		string[] events = { "feedbacks/play", "feedbacks/pause", "feedbacks/forward", "feedbacks/rewind", "feedbacks/int_blanc_noir", "plateforme/plateforme_laterale_legere", "plateforme/plateforme_laterale_grosse", "feedbacks/respawn" };
		const string alpha = "plateforme/plateforme_laterale_grosse";
		Assert.All(events, e => Assert.False(Sound(e, alpha).Playing));
		Assert.True(Sound("pitch", alpha).Playing);
		Assert.Equal(0.6f, Sound("pitch", alpha).Volume);

		foreach (var message in messages) Run("send SoundManagerAlpha " + message);
		Assert.All(events, e => Assert.True(Sound(e, alpha).Playing));
		Run("send SoundManagerAlpha SoundPlatformeLateraleStop\nsend SoundManagerAlpha SoundMainPlaformL4Pause");
		Assert.False(Sound("plateforme/plateforme_laterale_legere", alpha).Playing);
		Assert.False(Sound(alpha, alpha).Playing);

		var play = Sound("feedbacks/play", alpha);
		Find("SoundManagerAlpha").GetComponent<SoundManagerAlpha>().enabled = false;
		Assert.False(play.Playing);
		Assert.Single(FMOD.EventSystem.Live);
		host.Run("send SoundManagerAlpha SoundNothing");
		Assert.Contains("SendMessage SoundNothing has no receiver!", log.ToString());
	}
}
