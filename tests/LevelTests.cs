using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	public LevelTests() : base("game") { }

	void DoorClosed(int door)
	{
		Assert.True(Find("Porte" + door).renderer.enabled);
		Assert.False(Find("Porte" + door).GetComponent<MeshCollider>().isTrigger);
	}

	[Fact]
	public void LeavingTheFloor1LevelsClosesThemMovesTexturesOnAndTheThirdStartsThePlatform()
	{
		Run("frames 1\nenter TriggerExitLevel1\nframes 1");
		DoorClosed(1);
		Assert.All(new[] { "Level1", "Hallway1", "Out1", "DeathZonePlayPause", "GlowLVL1", "Ponton1", "Ponton15" }, name => Assert.Null(Find(name)));
		Assert.DoesNotContain(Keyboard.animationsState, s => s.name.StartsWith("AnimPonton"));
		Assert.Equal(new[] { "Hallway1_2", "Level123_2", "Out2", "Floor1_2", "wPlateformeL1toL2_1" }, new[] { "Hallway2", "Level3", "Out3", "Floor1", "PlatformL1toL2" }.Select(Texture));
		At("Player", -1.34787f, -1.4649f, 19.6553f);
		Assert.True(FirstPersonOne.g_isLockedControl);

		Run("enter TriggerExitLevel2\nframes 1");
		DoorClosed(2);
		Assert.Null(Find("Level2"));
		Assert.Equal(new[] { "Hallway1_3", "Level123_3", "Floor1_3", "wPlateformeL1toL2_2" }, new[] { "Hallway3", "Level3", "Floor1", "PlatformL1toL2" }.Select(Texture));
		Assert.False(Clip("PlatformL1toL2", "_AnimPlatformL1toL2").enabled);

		Run("enter TriggerExitLevel3\nframes 1");
		DoorClosed(3);
		Assert.Null(Find("Hallway3"));
		Assert.False(Find("Level3").renderer.enabled);
		Assert.Equal("Floor1_4", Texture("Floor1"));
		Assert.Equal("PlateformeL1toL2", Texture("PlatformL1toL2"));
		Assert.True(Clip("PlatformL1toL2", "_AnimPlatformL1toL2").enabled);
		At("Player", -1.45507f, -1.4649f, -14.46f);
		Assert.Equal(183, FirstPersonOne.g_RotationXAfterRespawn);
		Assert.Equal(3, SwitchTextures.g_nbRoomAchieved);
	}

	[Fact]
	public void TheThirdExitStartsThePlatformWhicheverLevelItIs()
	{
		Run("frames 1\nenter TriggerExitLevel3\nframes 1\nenter TriggerExitLevel1\nframes 1\nenter TriggerExitLevel2\nframes 1");
		Assert.True(Clip("PlatformL1toL2", "_AnimPlatformL1toL2").enabled);
		At("Player", -1.45507f, -1.4649f, -14.46f);
		Assert.True(FirstPersonOne._guiTutoForward);
	}

	[Fact]
	public void DeathZonesSendThePlayerToTheirLevelsRespawnPoint()
	{
		Run("frames 1\nenter DeathZonePlayPause");
		At("Player", -39.348f, -1.46f, -1.1388f);
		Run("enter DeathZoneForward");
		At("Player", 1.4359f, -1.46f, -38.3762f);
		Run("enter DeathZoneRewind");
		At("Player", 38.6224f, -1.46f, 4.7939f);
		Run("enter UltraPhatDeathZone");
		At("Player", -1.34787f, -1.4649f, 19.6553f);
		Run("enter TriggerTargetFloor2\nenter UltraPhatDeathZone");
		At("Player", 0, 16.02f, 18.7f);
		Run("enter TriggerTargetFloor3\nenter UltraPhatDeathZone");
		At("Player", -0.78f, 39.55f, -3.1f);
	}

	[Fact]
	public void SwitchesAreCheckpointsAndTheLatestWins()
	{
		Run("frames 1\nenter DeathZoneLevel4");
		At("Player", 54.6771f, 16.08f, -2.361f);
		Run("enter CapsuleJesus1\nenter CapsuleJesus1\nenter TriggerTopCafetiere");
		At("Player", 100.16f, 16.33f, 9.11f);
		Assert.Equal("SwitchInverse", Texture("CapsuleJesus1"));
		Assert.True(Find("BoxCollisionL4PlateformeRapide").GetComponent<BoxCollider>().isTrigger);
		Assert.Single(Find("Main Camera").audio.played, "clipSwitch");
		Run("enter CapsuleJesus2\nenter CapsuleJesus1\nenter DeathZoneLevel4");
		At("Player", 147.3775f, 17.1f, 13.045f);

		Run("enter DeathZoneLevel5");
		At("Player", -55.66202f, 16.029f, -1.389277f);
		Run("enter CapsuleJesus3\nenter DeathZoneLevel5");
		At("Player", -109.7494f, 36.5f, 21.27196f);
		Run("enter CapsuleJesus4\nenter CapsuleJesus3\nenter DeathZoneLevel5");
		At("Player", -78.9279f, 52.66f, -1.747f);
		Assert.True(FirstPersonOne.g_isActivatedSwitch4L5);

		Run("enter DeathZoneLevel6");
		At("Player", 0.9048218f, 39, -67.84f);
		Run("enter RespawnCyl2Level6\nenter DeathZoneLevel6\nenter DeathZoneLevel6");
		At("Player", -13.87768f, 47.82713f, -112.3823f);
	}

	[Fact]
	public void Floors2And3ShowTheirLevelsCountTheRoomsAndBlackenThePrismAfterBoth()
	{
		Run("frames 1\nenter TriggerTargetFloor2\nframes 1");
		Assert.All(new[] { "Floor1", "Porte1", "Porte2", "Porte3" }, name => Assert.Null(Find(name)));
		Assert.False(Find("Level4_Part1").renderer.enabled);
		Run("enter TriggerInLevel4");
		Assert.True(new[] { "Level4_Part1", "Hallway4", "CapsuleJesus2", "LVL4_Out" }.All(name => Find(name).renderer.enabled));
		Assert.False(Find("Level5").renderer.enabled);

		Run("enter TriggerExitLevel4\nframes 1");
		DoorClosed(4);
		Assert.Null(Find("Level4_Part1"));
		Assert.Equal(1, SwitchTextures.g_nbRoomAchieved);
		Assert.Equal("wPlateformeL1toL2_2", Texture("PlatformL1toL2"));
		Assert.True(Clip("PlatformL1toL2", "wAnimPlatformL2toL3").enabled);
		Assert.False(Clip("PlatformL1toL2", "_AnimPlatformL2toL3").enabled);
		At("Player", 0, 16.02f, 18.7f);

		Run("enter TriggerInLevel5");
		Assert.True(new[] { "Level5", "Level5_Ponton3", "CapsuleJesus4", "Level5_Out" }.All(name => Find(name).renderer.enabled));
		Run("enter TriggerExitLevel5\nframes 1");
		DoorClosed(5);
		Assert.Null(Find("Level5"));
		Assert.Null(Find("Level5_Ponton1").rigidbody);
		Assert.Equal(2, SwitchTextures.g_nbRoomAchieved);
		Assert.Equal("PlateformeL1toL2", Texture("PlatformL1toL2"));
		Assert.True(Clip("PlatformL1toL2", "_AnimPlatformL2toL3").enabled);

		Run("enter TriggerInLevel6");
		Assert.True(new[] { "Level6", "LVL6_Cylindre2Projection", "GlowLVL6" }.All(name => Find(name).renderer.enabled));
	}

	[Fact]
	public void LeavingLevel6ShowsTheCreditsRemovesTheControllerAndFreezesTheScore()
	{
		Assert.Equal("12:34", ComputeTime.GetTime(754.2f));
		Run("frames 1\nenter TriggerInLevel6\nframes 160\nenter TriggerExitLevel6\nframes 1");
		DoorClosed(6);
		Assert.All(new[] { "BillboardCreditsErgo", "BillboardCreditsGD", "BillboardCreditsSeldador", "BillboardCreditsPA", "BillboardCreditsPribeza", "BillboardCreditsSon" },
			name => Assert.True(Find(name).renderer.enabled));
		Assert.Null(Find("Player").GetComponent<FirstPersonOne>());
		Assert.Null(Find("Player").rigidbody);
		Assert.Null(Find("Level6"));
		Assert.NotNull(Find("LVL6_Cylindre2Projection"));
		At("Player", -0.78f, 39.55f, -3.1f);
		Assert.Contains("TextArea (316.5, 470, 320, 106) \"00:03\"", GUI.Drawn);
		Run("frames 100");
		Assert.Contains("TextArea (316.5, 470, 320, 106) \"00:03\"", GUI.Drawn);
	}
}
