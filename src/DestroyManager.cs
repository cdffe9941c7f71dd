/*
 * Caches scene objects for six levels and a tutorial floor by name when the component wakes, then
 * removes them level by level when one of the public Destroy methods is called. Every lookup
 * happens once in Awake, so each object must exist and be active under its exact name at load
 * time, and later calls only use the cached references. DestroyLevel1 also drops ponton animation
 * entries from the sibling TimeMasterKeyboard's animationsState list. DestroyLevel3 and
 * DestroyLevel5 leave some objects in the scene, hiding a renderer or removing rigidbodies instead
 * of destroying whole objects.
 */
using UnityEngine;

public class DestroyManager : MonoBehaviour {

	//LEVEL 1
	private GameObject _level1;
	private GameObject _hallway1;
	private GameObject _out1;
	private GameObject _deathZonePlayPause;
	private GameObject _glowLevel1;
	
	/// <summary>
	/// Level 1 pontons, destroyed together at the end of DestroyLevel1 after their animation
	/// entries have been removed from the time master's list.
	/// </summary>
	private GameObject _goPonton1PP;
    private GameObject _goPonton2PP;
    private GameObject _goPonton3PP;
    private GameObject _goPonton4PP;
    private GameObject _goPonton5PP;
    private GameObject _goPonton6PP;
    private GameObject _goPonton7PP;
    private GameObject _goPonton8PP;
    private GameObject _goPonton9PP;
    private GameObject _goPonton10PP;
    private GameObject _goPonton11PP;
    private GameObject _goPonton12PP;
    private GameObject _goPonton13PP;
    private GameObject _goPonton14PP;
    private GameObject _goPonton15PP;


	
	//LEVEL 2
	private GameObject _level2;
	private GameObject _hallway2;
	private GameObject _out2;
	private GameObject _deathZoneForward;
	private GameObject _glowLevel2;
	
	private GameObject _pontonForward;
	
	//LEVEL 3
	private GameObject _level3;
	private GameObject _hallway3;
	private GameObject _out3;
	private GameObject _deathZoneRewind;
	private GameObject _glowLevel3;
	
	private GameObject _pontonRewind;
	private GameObject _box1WhiteRewind;
	private GameObject _box2WhiteRewind;
	
	//LEVEL TUTO
	private GameObject _floor1;
	private GameObject _porte1;
	private GameObject _porte2;
	private GameObject _porte3;
	
	
	//LEVEL 4
	private GameObject _level4Part1;
	private GameObject _level4Part2;
	private GameObject _level4Part3;
	private GameObject _level4Part4;
	private GameObject _level4PartCafetiere;
	private GameObject _level4PlateformBeforePonton;
	private GameObject _out4;
	
	private GameObject _platformSwitch2;

	//Interrupteurs LVL4
	private GameObject _platformSwitch1;
	
	private GameObject _jesus1;
	private GameObject _jesus2;
	
	private GameObject _glow4;
	private GameObject _hallway4;
	
	
	
	//LEVEL 5
	private GameObject _glowLevel5;
	
	private GameObject _level5;
	private GameObject _platformeStatic3;
	private GameObject _platformeL5S1;
	private GameObject _platformeL5S2;
	private GameObject _jesus3;
	private GameObject _jesus4;
	private GameObject _hallway5;
	private GameObject _in5;
	private GameObject _staticAfterPonton;
	private GameObject _out5;
	
	/// <summary>
	/// Level 5 pontons: DestroyLevel5 removes only their Rigidbody components, so these objects
	/// themselves stay in the scene.
	/// </summary>
	private GameObject _p1L5;
	private GameObject _p2L5;
	private GameObject _p3L5;
	private GameObject _p4L5;
	private GameObject _p5L5;
	private GameObject _p6L5;
	private GameObject _p7L5;
	private GameObject _p8L5;
	private GameObject _p9L5;
	private GameObject _p10L5;
	private GameObject _p11L5;
	
	//LEVEL 6
	private GameObject _level6;
	private GameObject _cyl1;
	private GameObject _cyl2;
	private GameObject _cyl3;
	private GameObject _glow6;

	
	

	/// <summary>
	/// Sibling component fetched in Awake; DestroyLevel1 edits its animationsState list directly.
	/// </summary>
	TimeMasterKeyboard m_timeMaster;

	/// <summary>
	/// Runs before any Start, so the cache is filled before other scripts' Start code can call the
	/// Destroy methods. GameObject.Find searches only active objects and returns null when no
	/// object has the name, so a renamed or inactive object leaves its field null.
	/// </summary>
	void Awake()
	{
		//LEVEL 1
		_level1 = GameObject.Find("Level1");
		_hallway1 = GameObject.Find("Hallway1");
		_out1 = GameObject.Find("Out1");
		_deathZonePlayPause = GameObject.Find("DeathZonePlayPause");
		_glowLevel1 = GameObject.Find("GlowLVL1");
		
		_goPonton1PP = GameObject.Find("Ponton1");
        _goPonton2PP = GameObject.Find("Ponton2");
        _goPonton3PP = GameObject.Find("Ponton3");
        _goPonton4PP = GameObject.Find("Ponton4");
        _goPonton5PP = GameObject.Find("Ponton5");
        _goPonton6PP = GameObject.Find("Ponton6");
        _goPonton7PP = GameObject.Find("Ponton7");
        _goPonton8PP = GameObject.Find("Ponton8");
        _goPonton9PP = GameObject.Find("Ponton9");
        _goPonton10PP = GameObject.Find("Ponton10");
        _goPonton11PP = GameObject.Find("Ponton11");
        _goPonton12PP = GameObject.Find("Ponton12");
        _goPonton13PP = GameObject.Find("Ponton13");
        _goPonton14PP = GameObject.Find("Ponton14");
        _goPonton15PP = GameObject.Find("Ponton15");
		
		
		//LEVEL 2
		_level2 = GameObject.Find("Level2");
		_hallway2 = GameObject.Find("Hallway2");
		_out2 = GameObject.Find("Out2");
		_deathZoneForward = GameObject.Find("DeathZoneForward");
		_glowLevel2 = GameObject.Find("GlowLVL2");
		
		_pontonForward = GameObject.Find("PontonForward");
		
		
		//LEVEL 3
		_level3 = GameObject.Find("Level3");
		_hallway3 = GameObject.Find("Hallway3");
		_out3 = GameObject.Find("Out3");
		_deathZoneRewind = GameObject.Find("DeathZoneRewind");
		_glowLevel3 = GameObject.Find("GlowLVL3");
		
		_pontonRewind = GameObject.Find("LVL3_PontonRewindBlack");
		_box1WhiteRewind = GameObject.Find("BoxWhite1Rewind");
		_box2WhiteRewind = GameObject.Find("BoxWhite2Rewind");
		
		
		
		//LEVEL TUTO
		_floor1 = GameObject.Find("Floor1");
		_porte1 = GameObject.Find("Porte1");
		_porte2 = GameObject.Find("Porte2");
		_porte3 = GameObject.Find("Porte3");
		
		//LEVEL 4
		_level4PartCafetiere = GameObject.Find("Level4_PartCafetiere");
		_level4Part1 = GameObject.Find("Level4_Part1");
		_level4Part2 = GameObject.Find("Level4_Part2");
		_level4Part3 = GameObject.Find("Level4_Part3");
		_level4Part4 = GameObject.Find("Level4_Part4");
		
		_level4PlateformBeforePonton = GameObject.Find("LVL4_PlateformePonton");
		_out4 = GameObject.Find("LVL4_Out");
		
		_platformSwitch2 = GameObject.Find("LVL4_SwitchPlace");
		
		_platformSwitch1 = GameObject.Find("LVL4_PlateformeInterrupteur");
		
		_jesus1 = GameObject.Find("CapsuleJesus1");
		_jesus2 = GameObject.Find("CapsuleJesus2");
		
		_glow4 = GameObject.Find("GlowLVL4");
		_hallway4 = GameObject.Find("Hallway4");
		
		
		//LEVEL 5
		_glowLevel5 = GameObject.Find("GlowLVL5");
		
		_level5 = GameObject.Find("Level5");
		_platformeStatic3 = GameObject.Find("Level5_PlatformStatic3");
		_platformeL5S1 = GameObject.Find("Level5_NewInterrupteur1");
		_platformeL5S2 = GameObject.Find("Level5_NezPlatformInterrupteur2");
		_jesus3 = GameObject.Find("CapsuleJesus3");
		_jesus4 = GameObject.Find("CapsuleJesus4");
		_hallway5 = GameObject.Find("Hallway5");
		_in5 = GameObject.Find("In5");
		_staticAfterPonton = GameObject.Find("Level5_NewAfterPonton");
		_out5 = GameObject.Find("Level5_Out");
		
		_p1L5 = GameObject.Find("Level5_Ponton1");
		_p2L5 = GameObject.Find("Level5_Ponton2");
		_p3L5 = GameObject.Find("Level5_Ponton3");
		_p4L5 = GameObject.Find("Level5_Ponton4");
		_p5L5 = GameObject.Find("Level5_Ponton5");
		_p6L5 = GameObject.Find("Level5_Ponton6");
		_p7L5 = GameObject.Find("Level5_Ponton7");
		_p8L5 = GameObject.Find("Level5_Ponton8");
		_p9L5 = GameObject.Find("Level5_Ponton9");
		_p10L5 = GameObject.Find("Level5_Ponton10");
		_p11L5 = GameObject.Find("Level5_Ponton11");
		
		
		//LEVEL 6
		_glow6 = GameObject.Find("GlowLVL6");
		_level6 = GameObject.Find("Level6");
		_cyl1 = GameObject.Find("LVL6_Cylindre1");
		_cyl2 = GameObject.Find("LVL6_Cylindre2Projection");
		_cyl3 = GameObject.Find("LVL6_Cylindre3");
		
		
		// GetComponent looks only on this GameObject, so DestroyManager must sit on the same
		// object as TimeMasterKeyboard for DestroyLevel1 to reach animationsState.
		m_timeMaster = GetComponent<TimeMasterKeyboard>();
	}
	
	/// <summary>
	/// Unity's Destroy defers the actual removal until after the current Update loop, so the cached
	/// references still point at live objects for the rest of this frame.
	/// </summary>
	public void DestroyLevel1()
	{
		Destroy(_level1);
		Destroy(_hallway1);
		Destroy(_out1);
		Destroy(_deathZonePlayPause);
		Destroy(_glowLevel1);
		
		// Builds each name from AnimPonton1 up to AnimPonton17 and removes entries with that name
		// from the time master's list; for example, i = 3 gives AnimPonton3.
		for (int i = 1; i <= 17; i++)
		{
			string animName = "AnimPonton" + i.ToString();
			
			for (int k = 0; k < m_timeMaster.animationsState.Count; k++)
			{
				
				if (m_timeMaster.animationsState[k].name == animName)
				{
					m_timeMaster.animationsState.RemoveAt(k);
					
				}
			}
		}
		
		// The ponton objects are destroyed only after their animation entries have left the list,
		// so the time master holds no entries for them once they are gone.
		Destroy(_goPonton1PP);
        Destroy(_goPonton2PP);
        Destroy(_goPonton3PP);
        Destroy(_goPonton4PP);
        Destroy(_goPonton5PP);
        Destroy(_goPonton6PP);
        Destroy(_goPonton7PP);
        Destroy(_goPonton8PP);
        Destroy(_goPonton9PP);
        Destroy(_goPonton10PP);
        Destroy(_goPonton11PP);
        Destroy(_goPonton12PP);
        Destroy(_goPonton13PP);
        Destroy(_goPonton14PP);
        Destroy(_goPonton15PP);
		
	}
	
	/// <summary>
	/// Removes the level 2 geometry, hallway, exit, death zone and glow.
	/// </summary>
	public void DestroyLevel2()
	{
		Destroy(_level2);
		Destroy(_hallway2);
		Destroy(_out2);
		Destroy(_deathZoneForward);
		Destroy(_glowLevel2);
	}
	
	public void DestroyLevel3()
	{
		// The Level3 object itself is not destroyed here; only its renderer is switched off below,
		// so it stays in the scene.
		Destroy(_hallway3);
		Destroy(_out3);
		Destroy(_deathZoneRewind);
		Destroy(_glowLevel3);
		
		// Uses the legacy renderer shortcut, which reaches only a Renderer on the Level3 object
		// itself and not renderers on its children.
		_level3.renderer.enabled = false;
		
		
	}

	/// <summary>
	/// Removes the level 4 parts, the platform before the ponton, both switch platforms, the two
	/// capsules, the glow and the hallway.
	/// </summary>
	public void DestroyLevel4()
	{
		Destroy(_level4PartCafetiere);
		Destroy(_level4Part1);
		Destroy(_level4Part2);
		Destroy(_level4Part3);
		Destroy(_level4Part4);
		Destroy(_level4PlateformBeforePonton);
		Destroy(_platformSwitch2);
		Destroy(_platformSwitch1);
		Destroy(_jesus1);
		Destroy(_jesus2);
		Destroy(_glow4);
		Destroy(_hallway4);
		
		
	}
	
	public void DestroyLevel5()
	{
		
		Destroy(_glowLevel5);
		Destroy(_level5);
		Destroy(_platformeStatic3);
		Destroy(_platformeL5S1);
		Destroy(_platformeL5S2);
		Destroy(_jesus3);
		Destroy(_jesus4);
		Destroy(_hallway5);
		Destroy(_in5);
		Destroy(_staticAfterPonton);
		Destroy(_out5);
		
		// The legacy rigidbody property returns the attached Rigidbody. Destroying only that
		// component leaves each ponton object in the scene but takes it out of physics simulation.
		Destroy(_p1L5.rigidbody);
        Destroy(_p2L5.rigidbody);
        Destroy(_p3L5.rigidbody);
        Destroy(_p4L5.rigidbody);
        Destroy(_p5L5.rigidbody);
        Destroy(_p6L5.rigidbody);
        Destroy(_p7L5.rigidbody);
        Destroy(_p8L5.rigidbody);
        Destroy(_p9L5.rigidbody);
        Destroy(_p10L5.rigidbody);
        Destroy(_p11L5.rigidbody);
	}
	
	/// <summary>
	/// Removes the glow, the level and the first and third cylinders; the object cached in _cyl2
	/// stays in the scene.
	/// </summary>
	public void DestroyLevel6()
	{
		Destroy(_glow6);
		Destroy(_level6);
		Destroy(_cyl1);
		Destroy(_cyl3);
	}
	
	/// <summary>
	/// Clears the tutorial floor and its three doors, separately from the numbered levels.
	/// </summary>
	public void DestroyFloor1()
	{
		Destroy(_floor1);
		Destroy(_porte1);
		Destroy(_porte2);
		Destroy(_porte3);
	}
}
