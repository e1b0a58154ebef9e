/*
 * Spawns one dressed player per frame from player_prefab for each id in players, each with its own
 * PlayerCustomization and its team's first shirt. The instances stay in the scene, so after the
 * last id they all stand together, and the generated flag then stops the loop.
 */
using UnityEngine;
using System;

[Serializable]
public class multiteam  : DefaultGUI {

	public PlayerCustomization custome;

	public Player captain;

	public DataTable teams;

	public GameObject textgen;
	public GameObject player_prefab;
	public GameObject cam;
	
	public int[] players = new int[]{637,4,616,  647,16,626, 619,34,35, 43,504,594 ,
		7,482, 44,644, 588,607 ,2419, 497, 1,2,
		46,1163,589, 5976,590, 627,
		14,28,1778,103, 612, 973
		,2337, 4182, 1004, 36, 18, 586,959,642,1033,604};


	#region implemented abstract members
	
	public override void CustomStart ()
	{
		has_bg = false;
		title_anim = false;
		has_home_button = false;
		hasFooter = false;

		cam = GameObject.Find ("Main Camera");
		
	}
	
	private bool generated = false;
	int i = 0;
	public override void CustomUpdate ()
	{
		if (generated) return;

		// Places instance i on a circle of radius 100 at an angle of i radians, so i = 1 lands at
		// about (54, 0, 84); every instance is turned 90 degrees about Y.
		GameObject instance = (GameObject)Instantiate (player_prefab, new Vector3 (Mathf.Cos (i) * 100, 0, Mathf.Sin (i) * 100), Quaternion.Euler (0, 90, 0));
		
		custome = new PlayerCustomization (textgen, instance);
		captain = Player.loadPlayer (database, players [i]);
		
		Team t1 = Team.loadTeam (database, captain.id_team);


		t1.selected_shirt = 0;
		custome.setPlayerCostume (captain, t1, 0, captain.id == 0);
		i++;
		if (i >= players.Length)
			generated = true;
		

		
	}
	
	public override void CustomGUI ()
	{
	}
	
	public override void CustomPostGUI ()
	{
	}



	public override void goBack ()
	{
	}
	#endregion
}
