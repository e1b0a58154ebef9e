/*
 * Renders one player per frame on the player 1 object and saves a screenshot for each player id.
 * Each CustomUpdate loads the player at index i, loads that player's team, forces shirt 0, dresses
 * the model and captures the screen. After the last id, the generated flag ends the loop.
 */
using UnityEngine;
using System;

[Serializable]
public class generateKits : DefaultGUI {

	
	public PlayerCustomization custome;
	public Player captain;

	
	public DataTable teams;


	public GameObject textgen;
	
	public Transform mesh;
	
	public int[] players = new int[]{637,4,616,  647,16,626, 619,34,35, 43,504,594 ,
		7,482, 44,644, 588,607 ,2419, 497, 1,2,
		46,1163,589, 5976,590, 627,
		14,28,1778,103, 612, 973
		,2337, 4182, 1004, 36, 18, 586,959,642,1033,604};


	#region implemented abstract members

	public override void CustomStart ()
		{

		teams = database.ExecuteQuery("select * from teams where id=2");
		custome = new PlayerCustomization(textgen,GameObject.Find("player 1"));
		has_bg = false;
		title_anim = false;
		has_home_button = false;
		hasFooter = false;
			
	}

	private bool generated = false;
	int i=0;
	public override void CustomUpdate ()
	{

		if (generated)
						return;

		captain = Player.loadPlayer(database, players[i]);

		
		Team t1 = Team.loadTeam (database, captain.id_team);

				
		// Forcing shirt 0 makes every capture use the team's first kit.
		t1.selected_shirt = 0;
		custome.setPlayerCostume(captain, t1, 0, captain.id == 0);

		saveTexture(""+players[i]);
				

		i++;

		if (i >= players.Length)
						generated = true;


	}

	public virtual void saveTexture (string filename){

		// CaptureScreenshot writes the file at the end of the frame, so each image shows the
		// costume set in the same update.
		Application.CaptureScreenshot ("C:/tmp/player_"+filename+".png");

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
