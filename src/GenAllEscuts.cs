/*
 * Walks every team with a positive id, one per frame, and hands each team's shirt colours, shirt
 * type and a PNG path built from its id to the GenEscuts component on generador.
 */
using UnityEngine;
using System;

[Serializable]
public class GenAllEscuts : DefaultGUI {

	public GameObject generador;
	private DataTable teams;

	int current = 0;
	private bool init_shirts;

	GenEscuts gen;
	#region implemented abstract members
	
	public override void CustomStart ()
	{
		has_competition_button = false;
		has_home_button = false;
		gen = generador.GetComponent<GenEscuts>();
		teams = database.ExecuteQuery ("select * from teams where id>0;");
	}

	public override void CustomUpdate ()
	{
		if (!init_shirts)
		{
			Team t1 = Team.loadTeam (teams.Rows[current]);
			gen.setColors(t1.col_base,t1.col_overlay,t1.col_dorsal,t1.shirt_type,"c:\\escuts\\"+t1.id+".png");

			// current advances after the call, so row 0 is handled on the first frame; once
			// current reaches Rows.Count the flag stops all further work.
			current+=1;
			if (current >= teams.Rows.Count)
				init_shirts=true;
		}
	}

	#endregion


}
