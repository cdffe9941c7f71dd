using UnityEngine;

/// <summary>
/// Holds scene objects of levels 4, 5 and 6, found by name at load, and shows them when the player
/// enters their level.
/// </summary>
public class ActivateMeshRenderer : MonoBehaviour {

	//LEVEL 4
	private GameObject[] _level4;
	
	//LEVEL 5
	private GameObject[] _level5;
	
	//LEVEL 6
	private GameObject[] _level6;
	
	/// <summary>
	/// The names are those that DestroyManager uses for the same levels.
	/// </summary>
	void Awake()
	{
		//LEVEL 4
		_level4 = FindAll("Level4_PartCafetiere", "Level4_Part1", "Level4_Part2", "Level4_Part3", "Level4_Part4",
			"LVL4_PlateformePonton", "LVL4_Out", "LVL4_SwitchPlace", "LVL4_PlateformeInterrupteur",
			"CapsuleJesus1", "CapsuleJesus2", "GlowLVL4", "Hallway4");
		
		//LEVEL 5
		_level5 = FindAll("GlowLVL5", "Level5", "Level5_PlatformStatic3", "Level5_NewInterrupteur1", "Level5_NezPlatformInterrupteur2",
			"CapsuleJesus3", "CapsuleJesus4", "Hallway5", "In5", "Level5_NewAfterPonton", "Level5_Out",
			"Level5_Ponton1", "Level5_Ponton2", "Level5_Ponton3", "Level5_Ponton4", "Level5_Ponton5", "Level5_Ponton6",
			"Level5_Ponton7", "Level5_Ponton8", "Level5_Ponton9", "Level5_Ponton10", "Level5_Ponton11");
		
		//LEVEL 6
		_level6 = FindAll("GlowLVL6", "Level6", "LVL6_Cylindre1", "LVL6_Cylindre2Projection", "LVL6_Cylindre3");
	}
	
	public void ActivateMeshRendererL4()
	{
		Activate(_level4);
	}
	
	public void ActivateMeshRendererL5()
	{
		Activate(_level5);
	}
	
	public void ActivateMeshRendererL6()
	{
		Activate(_level6);
	}
	
	GameObject[] FindAll(params string[] names)
	{
		GameObject[] found = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			found[i] = GameObject.Find(names[i]);
		}
		return found;
	}
	
	/// <summary>
	/// Objects missing at Awake, or destroyed since, are passed over.
	/// </summary>
	void Activate(GameObject[] level)
	{
		foreach (GameObject go in level)
		{
			if (go && go.renderer)
			{
				go.renderer.enabled = true;
			}
		}
	}
}
