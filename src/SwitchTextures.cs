/*
 * Swaps scene textures to show progress. Awake finds the hallway, level, out and floor objects by
 * name and loads replacement textures from Resources. SetNewTextures then applies the texture set
 * for a room count and stores that count in g_nbRoomAchieved, which the StreamTextures animators
 * read each frame to choose their frame arrays.
 */
using UnityEngine;

public class SwitchTextures : MonoBehaviour {

	GameObject hallway1;
	GameObject hallway2;
	GameObject hallway3;
	GameObject floor1;
	GameObject level1;
	GameObject level2;
	GameObject level3;
	GameObject out1;
	GameObject out2;
	GameObject out3;

	Texture texHallway12;
	Texture texHallway13;
	Texture texFloor2;
	Texture texFloor3;
	Texture texLevel2;
	Texture texLevel3;
	Texture texOut2;
	Texture texOut3;
	Texture texFloor4;



	/// <summary>
	/// Static, so it is shared by all instances and read by the animators without a reference; it
	/// starts at 0, which StreamTextures maps to its first array.
	/// </summary>
	public static int g_nbRoomAchieved;
	
	void Awake()
	{
		hallway1 = GameObject.Find("Hallway1");
		hallway2 = GameObject.Find("Hallway2");
		hallway3 = GameObject.Find("Hallway3");
		
		floor1 = GameObject.Find("Floor1");
		
		level1 = GameObject.Find("Level1");
		level2 = GameObject.Find("Level2");
		level3 = GameObject.Find("Level3");
		
		out1 = GameObject.Find("Out1");
		out2 = GameObject.Find("Out2");
		out3 = GameObject.Find("Out3");
		
		// Resources.Load returns null when no asset has that name, and "as Texture" gives null for
		// a non-texture asset; that null would then be assigned as the texture.
		texHallway12 = Resources.Load("Hallway1_2") as Texture;
		texHallway13 = Resources.Load("Hallway1_3") as Texture;

		texFloor2 = Resources.Load("Floor1_2") as Texture;
		texFloor3 = Resources.Load("Floor1_3") as Texture;
		texFloor4 = Resources.Load("Floor1_4") as Texture;
		
		texLevel2 =  Resources.Load("Level123_2") as Texture;
		texLevel3 =  Resources.Load("Level123_3") as Texture;

		texOut2 = Resources.Load("Out2") as Texture;
		texOut3 = Resources.Load("Out3") as Texture;
	}

	/// <summary>
	/// The count is stored before any branch, so the animators switch even for counts this method
	/// has no textures for. A count of 1 applies the second variants, 2 the third, and 3 changes
	/// only the floor.
	/// </summary>
	public void SetNewTextures(int nbRoomAchieved)
	{
		g_nbRoomAchieved = nbRoomAchieved;

		if(nbRoomAchieved==1)
		{
			// GameObject.Find returns null when no object has the name, so each hallway, level and
			// out object is updated only if Awake found it.
			if(hallway1){
				hallway1.renderer.material.mainTexture = texHallway12;}
			if(level1)
				level1.renderer.material.mainTexture = texLevel2;
			if(out1)
				out1.renderer.material.mainTexture = texOut2;
			
			if(hallway2){
				hallway2.renderer.material.mainTexture = texHallway12;}
			if(level2)
				level2.renderer.material.mainTexture = texLevel2;
			if(out2)
				out2.renderer.material.mainTexture = texOut2;

			if(hallway3){
				hallway3.renderer.material.mainTexture = texHallway12;}
			if(level3)
				level3.renderer.material.mainTexture = texLevel2;
			if(out3)
				out3.renderer.material.mainTexture = texOut2;
			
			// floor1 is used without a check, so a Floor1 object must exist whenever the count is
			// 1, 2 or 3.
			floor1.renderer.material.mainTexture = texFloor2;
		}
	
		if(nbRoomAchieved==2)
		{
			if(hallway1){
				hallway1.renderer.material.mainTexture = texHallway13;}
			if(level1)
				level1.renderer.material.mainTexture = texLevel3;
			if(out1)
				out1.renderer.material.mainTexture = texOut3;
			
			if(hallway2){
				hallway2.renderer.material.mainTexture = texHallway13;}
			if(level2)
				level2.renderer.material.mainTexture = texLevel3;
			if(out2)
				out2.renderer.material.mainTexture = texOut3;
			
			if(hallway3){
				hallway3.renderer.material.mainTexture = texHallway13;}
			if(level3)
				level3.renderer.material.mainTexture = texLevel3;
			if(out3)
				out3.renderer.material.mainTexture = texOut3;
			
			floor1.renderer.material.mainTexture = texFloor3;
		}

		if(nbRoomAchieved==3)
		{
			// Count 3 changes only the floor, so hallways, levels and outs keep whatever variant
			// an earlier call left.
			floor1.renderer.material.mainTexture = texFloor4;
		}
	}
}
