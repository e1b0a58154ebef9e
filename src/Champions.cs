/*
 * Shows the trophy scene for a won competition. It dresses the tagged player models in one team's
 * kit, draws the title and logo over them, and starts a photo capture. CustomStart pauses music
 * and loads the team, CustomUpdate applies the costumes once on its first run, and CustomGUI hides
 * the overlay and back button during a capture. goBack returns to a scene chosen from the global
 * game state and resumes the music.
 */
using System;
using UnityEngine;

[Serializable]
public class Champions : DefaultGUI {
    public Material medal;
    public Texture oro;
    public Texture plata;
    public Texture bronce;
    public GUIObject logo;
    public GUIObject champ;
    public Rect r;
    public GUIStyle gs;
    public Team[] teams;
    public bool init_shirts = false;
    public PlayerCustomization custome;
    public GameObject textgen;
    public Team team;

    public override void CustomStart()
    {
        MyUnitySingleton.pauseMusic();



        // In the CHAMPIONS, CAREER_LEVELS and CHALLENGE states, team 294 is loaded with
        // competition id 0. In any other state the user team and id come from the current
        // competition.
        team = Team.loadTeam(database, !(GlobalData.state == GameState.CHAMPIONS || GlobalData.state == GameState.CAREER_LEVELS || GlobalData.state == GameState.CHALLENGE) ? GlobalData.currentcompetition.user_team : 294);
        team.loadPlayers(database, !(GlobalData.state == GameState.CHAMPIONS || GlobalData.state == GameState.CAREER_LEVELS || GlobalData.state == GameState.CHALLENGE) ? GlobalData.currentcompetition.id : 0);

        champ = new GUIObject("newGUI/titol_champions", TextAnchor.LowerRight, 80f, 50f, null);
        logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperRight, 0f, -10f, null);
        gs = new GUIStyle();
        gs.font = default_skin.font;
        gs.wordWrap = true;
        r = new Rect(0, 0, 10, 10);

        has_competition_button = false;
        has_home_button = false;

		PhotoCaptureController.instance.StartCaptureProcess (true);

    }

    public override void CustomUpdate()
    {

        // init_shirts makes this run only once. The model named gk gets the goalkeeper. Other
        // Player-tagged objects take players 0 to 9 in the order found and then the substitutes,
        // so the twelfth outfield object (j = 11) gets substitutes[1].
        if (!init_shirts)
        {
            int i = 0;
            int j = 0;
            GameObject[] objects = GameObject.FindGameObjectsWithTag("Player");
            for (i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "gk")
                {
                    custome = new PlayerCustomization(textgen, objects[i]);
                    custome.setPlayerCostume(team.goalkeeper, team, 0, false);
                }
                else
                {
                    custome = new PlayerCustomization(textgen, objects[i]);
                    if (j < 10)
                        custome.setPlayerCostume(team.players[j], team, 0, false);
                    else
                        custome.setPlayerCostume(team.substitutes[j-10], team, 0, false);
                    j++;
                }
            }
            init_shirts = true;
        }
    }

    public override void CustomGUI()
    {
		// The title, logo and back button are left out of frames drawn while a capture is in
		// progress.
		if (!PhotoCaptureController.instance.capturing)
		{
			champ.drawShrink(30);
			logo.drawShrink(60);
			
			if (botPrev.button()) goBack ();
		}

    }

    public override void goBack()
    {
        // WORLDCUP_FINISHED returns to the competition menu, CAREER_LEVELS to the level grid, and
        // any other state to the main menu. The music paused in CustomStart is resumed.
        if (GlobalData.state == GameState.WORLDCUP_FINISHED) jumpScene("competition_menu");
        else if (GlobalData.state == GameState.CAREER_LEVELS) jumpScene("career_levels");
        else jumpScene("main_menu");
        audio.Stop();
        MyUnitySingleton.playMusic();
        fireButtonAnim("prev", botPrev.rect);
    }

    /// <summary>
    /// Reuses the shared r and gs instead of creating new ones, setting their bounds, colour and
    /// alignment on each call before drawing the label.
    /// </summary>
    public virtual void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a)
    {
        r.xMin = x;
        r.yMin = y;
        r.xMax = x + w;
        r.yMax = y + h;
        gs.normal.textColor = c;
        gs.alignment = a;
        GUI.Label(r, t, gs);
    }
}
