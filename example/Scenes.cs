// The scenes, in place of Unity's scene files: each builds the objects that its scripts look up by
// name, with the components and animation clips that they use, and sets what the Inspector would
// (audio clips, textures and the GUIStyle are blank placeholders named after their field).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The keys are the scene names that Program accepts and Host.Open builds; each builder adds to
	/// the empty scene that Engine.NewScene has just made.
	/// </summary>
	public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
	{
		{ "menu", Menu },
		{ "menu-simple", MenuSimple },
		{ "game", Game },
		{ "pad", Pad },
	};

	/// <summary>
	/// The same names that ActivateMeshRenderer looks up, made with renderers off in Level so that
	/// ActivateMeshRendererL4, L5 and L6 have objects to show.
	/// </summary>
	static readonly string[] level4 = { "Level4_PartCafetiere", "Level4_Part1", "Level4_Part2", "Level4_Part3", "Level4_Part4", "LVL4_PlateformePonton", "LVL4_Out", "LVL4_SwitchPlace", "LVL4_PlateformeInterrupteur", "CapsuleJesus1", "CapsuleJesus2", "GlowLVL4", "Hallway4" };
	static readonly string[] level5 = { "GlowLVL5", "Level5", "Level5_PlatformStatic3", "Level5_NewInterrupteur1", "Level5_NezPlatformInterrupteur2", "CapsuleJesus3", "CapsuleJesus4", "Hallway5", "In5", "Level5_NewAfterPonton", "Level5_Out" };
	static readonly string[] level6 = { "GlowLVL6", "Level6", "LVL6_Cylindre1", "LVL6_Cylindre2Projection", "LVL6_Cylindre3" };

	/// <summary>
	/// Made with their renderers on.
	/// </summary>
	static readonly string[] others =
	{
		"Level1", "Hallway1", "Out1", "DeathZonePlayPause", "GlowLVL1", "Level2", "Hallway2", "Out2", "DeathZoneForward", "GlowLVL2",
		"Level3", "Hallway3", "Out3", "DeathZoneRewind", "GlowLVL3", "Floor1",
		"LVL4_PlateformePontonProjectionBottom", "LVL4_PlateformePontonProjectionFront", "LVL4_PlateformePontonProjectionLeft",
		"LVL4_PlateformePontonProjectionRight", "LVL4_PlateformePontonProjectionTop",
		"Level5_WhitetoBlackTop_Pivot", "Level5_WhitetoBlackBottom_Pivot", "Level5_WhitetoBlackRight_Pivot", "Level5_WhitetoBlackLeft_Pivot",
		"Level5_WhitetoBlackFront_Pivot", "Level5_WhitetoBlackBack_Pivot",
	};

	/// <summary>The pieces of the white-to-black effects that the switches show for a moment.</summary>
	static readonly string[] effects = { "LVL4_PlateformeBqck", "LVL4_PlateformeFront", "Level5_WhiteToBlack2Back_Pivot", "Level5_WhiteToBlack2Bottom_Pivot", "Level5_WhiteToBlack2Front_Pivot", "Level5_WhiteToBlack2Left_Pivot", "Level5_WhiteToBlack2Top_Pivot" };

	static readonly string[] credits = { "BillboardCreditsErgo", "BillboardCreditsGD", "BillboardCreditsSeldador", "BillboardCreditsPA", "BillboardCreditsPribeza", "BillboardCreditsSon" };

	/// <summary>
	/// Some of these names are already made in Level from level4, level5 or others (CapsuleJesus1
	/// to 4 and the three DeathZone objects); for those the existing mesh collider becomes the
	/// trigger instead of a new object being made.
	/// </summary>
	static readonly string[] triggers =
	{
		"CimentCafetiereDown", "CimentCafetiereUp", "DeathZoneLevel4", "DeathZoneLevel5", "DeathZoneLevel6", "DisableGuiTuto", "InLevel4",
		"RespawnCyl2Level6", "TriggerDisplayGuiTutoRewind", "TriggerTargetFloor2", "TriggerTargetFloor3", "TriggerTopCafetiere", "UltraPhatDeathZone",
		"TriggerInLevel1", "TriggerInLevel2", "TriggerInLevel3", "TriggerInLevel4", "TriggerInLevel5", "TriggerInLevel6",
		"TriggerExitLevel1", "TriggerExitLevel2", "TriggerExitLevel3", "TriggerExitLevel4", "TriggerExitLevel5", "TriggerExitLevel6",
		"CapsuleJesus1", "CapsuleJesus2", "CapsuleJesus3", "CapsuleJesus4", "DeathZonePlayPause", "DeathZoneForward", "DeathZoneRewind",
	};

	/// <summary>A scene object with a renderer and a mesh collider.</summary>
	static GameObject Make(string name)
	{
		// Every object made here has a renderer and a collider, so "show" reports its renderer and
		// "enter" and "stand" find a collider on it.
		var go = new GameObject(name);
		go.AddComponent<Renderer>();
		go.AddComponent<MeshCollider>();
		return go;
	}

	/// <summary>Adds the clips; the first plays from the start when playFirst is set, as Unity's Play Automatically does.</summary>
	static GameObject Clips(GameObject go, bool playFirst, params string[] clips)
	{
		// Added clips start disabled at time 0 and speed 1; clips must name at least one clip, or
		// clips[0] throws.
		var animation = go.AddComponent<Animation>();
		foreach (var clip in clips) animation.AddClip(clip);
		// Only the first clip's state is set; the others stay disabled.
		animation[clips[0]].enabled = playFirst;
		return go;
	}

	static Texture2D Texture(string name) => new Texture2D { name = name, width = 64, height = 64 };

	/// <summary>Adds the script and sets what the Inspector would: each public audio clip, texture, frame array and GUIStyle, a blank placeholder named after its field.</summary>
	static T Script<T>(GameObject go) where T : MonoBehaviour, new()
	{
		var script = go.AddComponent<T>();
		// GetFields() with no flags returns public fields only, and static ones and those marked
		// HideInInspector are dropped; fields of other types keep the value their script gives
		// them.
		foreach (var field in typeof(T).GetFields().Where(f => !f.IsStatic && !f.IsDefined(typeof(HideInInspector), false)))
		{
			// A field clickSound, for instance, gets a two-second clip named clickSound.
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name, length = 2 });
			if (field.FieldType == typeof(Texture) || field.FieldType == typeof(Texture2D)) field.SetValue(script, Texture(field.Name));
			// Four textures, named after the field with [0] to [3] appended.
			if (field.FieldType == typeof(Texture2D[])) field.SetValue(script, Enumerable.Range(0, 4).Select(i => Texture(field.Name + "[" + i + "]")).ToArray());
			if (field.FieldType == typeof(GUIStyle)) field.SetValue(script, new GUIStyle());
		}
		return script;
	}

	static GameObject Camera()
	{
		// Every scene makes this object; it has an AudioSource for sounds played on the camera.
		var camera = new GameObject("Main Camera");
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void Menu()
	{
		var menu = new GameObject("StartMenu");
		menu.AddComponent<AudioSource>();
		Script<StartMenu>(menu);
		foreach (var name in new[] { "Start Game", "Options", "Credits" }) Make(name);
		// None of the camera's clips plays at the start; the camera waits until a clip is played.
		Clips(Camera(), false, "AnimCamMainMenuToOptions", "AnimCamMainMenuToCredits", "AnimCamMainMenuToGame");
	}

	static void MenuSimple()
	{
		var menu = new GameObject("StartMenuSimple");
		menu.AddComponent<AudioSource>();
		Script<StartMenuSimple>(menu);
		// Each name gets a renderer and a mesh collider through Make; the camera has no clips in
		// this scene.
		foreach (var name in new[] { "Plane1", "Select", "Back", "Title", "Start Game", "Options", "Credits" }) Make(name);
		Camera();
	}

	/// <summary>The three floors' objects, clips and trigger volumes that the time masters and the player's scripts find.</summary>
	static void Level()
	{
		// Hidden at the start: levels 4 to 6, the credits, the effect pieces and the doors Porte1
		// to Porte6.
		foreach (var name in level4.Concat(level5).Concat(level6).Concat(credits).Concat(effects).Concat(Enumerable.Range(1, 6).Select(i => "Porte" + i)))
			Make(name).renderer.enabled = false;
		// Adds Object01_Object47 to Object01_Object57, since 46 + 1 = 47 and 46 + 11 = 57.
		foreach (var name in others.Concat(Enumerable.Range(1, 11).Select(i => "Object01_Object" + (46 + i)))) Make(name);
		// Marked as triggers after Make, which leaves its mesh colliders solid.
		for (int i = 1; i <= 6; i++) GameObject.Find("Porte" + i).GetComponent<MeshCollider>().isTrigger = true;
		// Built by hand because it takes a BoxCollider rather than Make's MeshCollider.
		var rapide = new GameObject("BoxCollisionL4PlateformeRapide");
		rapide.AddComponent<Renderer>();
		rapide.AddComponent<BoxCollider>();
		for (int i = 1; i <= 11; i++)
		{
			// Level5_Ponton1 to 11 complete the level 5 list of ActivateMeshRenderer; they are
			// hidden too and have a rigidbody.
			var ponton = Make("Level5_Ponton" + i);
			ponton.renderer.enabled = false;
			ponton.AddComponent<Rigidbody>();
		}
		// Ponton1 to Ponton15 each play their one clip, AnimPonton1 to AnimPonton15, from the
		// first frame.
		for (int i = 1; i <= 15; i++) Clips(Make("Ponton" + i), true, "AnimPonton" + i);
		foreach (var trigger in triggers)
		{
			// This loop runs after every object above is made, so a name already in the scene is
			// reused rather than made twice.
			var go = GameObject.Find(trigger) ?? new GameObject(trigger);
			(go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>()).isTrigger = true;
		}

		// The '_' clips in the order that TimeMasterKeyboard.activePlatformL1toL2 expects: _AnimPlatformL1toL2 at index 16.
		Clips(Make("PontonForward"), false, "_AnimPontonForward");
		Clips(Make("LVL3_PontonRewindBlack"), false, "_AnimBridgeRewind");
		Clips(Make("LVL4_Plateforme1"), false, "_AnimPlateform1Level4");
		// Thirteen clips here, after the three before, take the '_' clips' positions 0 to 15.
		for (int i = 1; i <= 13; i++) Clips(Make("LVL4_Ponton" + i), false, "_AnimPonton" + i);
		// The next two '_' clips follow at 16 and 17; this object's third clip does not start with
		// '_'.
		Clips(Make("PlatformL1toL2"), false, "_AnimPlatformL1toL2", "_AnimPlatformL2toL3", "wAnimPlatformL2toL3");

		// Where playFirst is true below, the first clip runs from the start and any second clip
		// waits disabled until a script plays it.
		Clips(Make("BoxWhite1Rewind"), false, "wAnimBridgeForwardWhiteBox2");
		Clips(Make("BoxWhite2Rewind"), false, "wAnimBridgeForwardWhiteBox");
		Clips(Make("Level4_PlateformePontonProjectionWhiteToBlack"), true, "wAnimTest");
		Clips(Make("LVL4_PlateformePontonProjection"), true, "wAnimPlatformPontonProjection", "AnimPlatformPontonProjection");
		Clips(Make("LVL4_Plateforme3"), true, "wAnimPlateform3Level4", "AnimPlateform3Level4");
		Clips(Make("Level4_Plateforme4WhiteToBlack"), false, "wAnimL4WhiteToBlack");
		Clips(Make("Level5_PlatformUp3"), true, "wAnimPlatformUp3L5", "AnimPlatformUp3L5_2");
		Clips(Make("Level5_PlateformesWhiteToBlack1"), false, "wAnimL5Switch1");
		Clips(Make("Level5_PlateformesWhiteToBlack2"), false, "wAnimL5Switch2");
		Clips(Make("Ponton_Keke_LVL5"), true, "defaultAnim");
		Clips(Make("Level5_Bloquante"), true, "wAnimWallL5", "AnimWallL5");
		Clips(Make("Level5_PlatformDesyncrho1"), true, "wAnimPlatformDesynch1L5");
		Clips(Make("Level5_PlatformDesyncrho3"), true, "wAnimPlatformDesynch3L5");
	}

	static void Game()
	{
		// Level runs first, so every object that the scripts below look up already exists when
		// they are added.
		Level();
		foreach (var name in new[] { "Level5_NewInterrupteur1", "Level5_NezPlatformInterrupteur2" })
			Script<StreamTexturesL5>(GameObject.Find(name));

		var camera = Camera();
		camera.AddComponent<NoiseEffect>();
		camera.AddComponent<MotionBlur>();

		var player = new GameObject("Player");
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>();
		// Only the scripts added through Script get the placeholder clips and textures; the
		// components added plainly keep their own field values.
		Script<FirstPersonOne>(player);
		player.AddComponent<DestroyManager>();
		player.AddComponent<SwitchTextures>();
		player.AddComponent<ActivateMeshRenderer>();
		Script<TimeMasterKeyboard>(player);

		var pause = new GameObject("MenuPause");
		pause.AddComponent<AudioSource>();
		Script<MenuPause>(pause);
		var commands = new GameObject("DisplayCommand");
		// The GUIText is added before DisplayCommand, so the text component is already on the
		// object when the script is added.
		commands.AddComponent<GUIText>();
		commands.AddComponent<DisplayCommand>();
		new GameObject("GuiTuto").AddComponent<GuiTuto>();
		// Made through Make, so it has the renderer whose colour "show" prints.
		Make("SwitchAlphaParcours").AddComponent<SwitchAlphaParcours>();
	}

	static void Pad()
	{
		// Builds the same level as Game, but the player gets TimeMaster in place of FirstPersonOne
		// and TimeMasterKeyboard, and sound goes through the FMOD managers.
		Level();
		Camera();
		var player = new GameObject("Player");
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<TimeMaster>();
		player.AddComponent<SwitchTextures>();
		new GameObject("FMODManager").AddComponent<FMODManager>();
		new GameObject("SoundManagerAlpha").AddComponent<SoundManagerAlpha>();
		Script<StreamTextures>(Make("StreamTextures"));
		Script<StreamTexturesFloor2>(Make("StreamTexturesFloor2"));
		Script<StreamTexturesFloor3>(Make("StreamTexturesFloor3"));
	}
}
