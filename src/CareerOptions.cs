/*
 * Collects the player and team names for career mode. It prefills them from PlayerPrefs or the
 * local profile and shows localized placeholders otherwise. CustomStart builds the form and starts
 * a one-second tween, CustomGUI draws the inputs each frame, and CustomPostGUI validates them when
 * Next is pressed. A valid pair is stored in GlobalData, PlayerPrefs and the profile and posted to
 * the server as a name change; then jumpNext stops the tween and loads next_jump. An invalid pair
 * raises an alert popup that blocks the form until OK is pressed.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class CareerOptions : DefaultGUI {
    public GUIObject bar;
    public Rect rtitle;
    public Rect input_rect_name;
    public Rect input_rect_team;
    public Rect label_rect_name;
    public Rect label_rect_team;
    public string player_name = string.Empty;
    public string team_name = string.Empty;
    public GUIObject rik;
    public int tutorial_done;
    [NonSerialized]
    public static string next_jump = "main_menu";
    public virtual void jumpNext()
    {
        // The tween is stopped by the name given in CustomStart before the scene jump.
        iTween.StopByName(gameObject, "careeroptions");
        jumpScene(next_jump);
    }



	
    public override void CustomStart()
    {

		// Nothing is built while a scene jump is already under way.
		if (jumpingScene) return ;

		popAlert = new GUIPopUp (LocaleManager.getLiteral("Atention"), LocaleManager.getLiteral("You must enter your name and team name"), LocaleManager.getLiteral("OK"), LocaleManager.getLiteral("NO"), false);


        player_name = PlayerPrefs.GetString("CareerPlayerName", string.Empty);
        team_name = PlayerPrefs.GetString("CareerTeamName", string.Empty);

        // An empty or placeholder saved name is replaced by the profile name when the profile has
        // one.
        if ((string.IsNullOrEmpty(player_name) || player_name == LocaleManager.getLiteral("Player Name")))
            if (!string.IsNullOrEmpty(God.Perfil.Name)) player_name = God.Perfil.Name ;
        has_home_button = false;
        int name_saved = PlayerPrefs.GetInt("CareerNamesSaved", 0);
        if (player_name == string.Empty) player_name = LocaleManager.getLiteral("Player name");
        // The saved team name is reused only if CareerNamesSaved was set by a successful Next.
        // Otherwise the placeholder is shown.
        if (team_name == string.Empty || name_saved == 0) team_name = LocaleManager.getLiteral("Team name");
        has_bg = true;
        hasFooter = true;
        bar = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, -80, null);
		rtitle = new Rect(160 * xp, 0 * DefaultGUI.yp + bar.rect.yMin, 600 * DefaultGUI.xp, 40 * DefaultGUI.yp);
        input_rect_name = new Rect(bar.rect.xMin + 340 * xp, bar.rect.yMin + 80 * yp, 340 * xp, 50 * yp);
        input_rect_team = new Rect(bar.rect.xMin + 340 * xp, bar.rect.yMin + 160 * yp, 340 * xp, 50 * yp);
        label_rect_name = new Rect(bar.rect.xMin + 40 * xp, bar.rect.yMin + 80 * yp, 270 * xp, 50 * yp);
        label_rect_team = new Rect(bar.rect.xMin + 40 * xp, bar.rect.yMin + 160 * yp, 270 * xp, 50 * yp);

		// Animates a value from 0 to 1 over one second with cubic ease-out and reports each step
		// to startAnimUpdate. The name lets jumpNext stop it.
		Hashtable anim = new Hashtable();
		anim.Add("name", "careeroptions");
		anim.Add("from", 0.0f);
		anim.Add("to", 1.0f);
		anim.Add("onupdate", "startAnimUpdate");
		anim.Add("time", 1);
		anim.Add("easetype", "easeOutCubic");
		iTween.ValueTo( gameObject, anim );
			


		rik = new GUIObject("newGUI/richard_happy", TextAnchor.LowerLeft, -20f, footerBar.rect.height / yp, null);
    }
    public override void CustomUpdate()
    {

    }

	/// <summary>
	/// While true, the form is drawn disabled and only the popup's OK button can respond.
	/// </summary>
	private bool alertPopupOn = false;

	public GUIPopUp popAlert = null;
	private bool keyboard_was_visible = false;

    public override void CustomGUI()
    {
		
		// Once the touch keyboard has been shown, every frame in which it is hidden calls
		// setImmersiveMode.
		if (TouchScreenKeyboard.visible)
			keyboard_was_visible = true;
		else if (keyboard_was_visible )
			mobileIntegration.setImmersiveMode() ;

        if (alertPopupOn)
            GUI.enabled = false;
        bar.draw();
		GUI.Label(rtitle, LocaleManager.getLiteral("Player_data"), "centeredlabelwhite");

		GUI.Label(label_rect_name, LocaleManager.getLiteral("Player_name"), "rightlabelblack");
		GUI.Label(label_rect_team, LocaleManager.getLiteral("Player_team"), "rightlabelblack");

		player_name = InputText(player_name, false, input_rect_name, 1, player_name);
		// Both names are cut to 18 characters on every frame, so longer input is never kept.
		if (player_name.Length > 18) player_name=player_name.Substring(0,18);
 
		team_name = InputText(team_name, false, input_rect_team, 2, LocaleManager.getLiteral("Player_team"));
		if (team_name.Length > 18) team_name=team_name.Substring(0,18);
		
		rik.draw ();
			

		if (alertPopupOn)
		{
			GUI.enabled=true;
			popAlert.draw();
			if (popAlert.buttonOK()) alertPopupOn=false;
		}
		
    }


    public override void CustomPostGUI()
    {
        if (botPrev.button()) goBack();
        if (botNext.button())
        {
            fireButtonAnim("next", botNext.rect);
			// Empty names and unchanged placeholders both count as missing. Either one opens the
			// alert instead of saving.
			if (player_name == string.Empty || team_name == string.Empty || player_name == LocaleManager.getLiteral("Player name") || team_name == LocaleManager.getLiteral("Team name")) alertPopupOn=true;
			 else
            {
                GlobalData.career_player_name = player_name;
                GlobalData.career_team_name = team_name;
                // CareerNamesSaved lets CustomStart reuse the saved team name next time.
                PlayerPrefs.SetInt("CareerNamesSaved", 1);
                PlayerPrefs.SetString("CareerPlayerName", player_name);
                PlayerPrefs.SetString("CareerTeamName", team_name);
                PlayerPrefs.Save();

                updateUserBarName();

                God.Perfil.Name = player_name;
                God.SaveLocalPerfil();

                Hashtable ht = new Hashtable();
                ht.Add("acc", "change_name");
                ht.Add("na", player_name);
                // The name change is posted with an empty callback, so the screen moves on without
                // waiting for or checking the reply.
                God.connection.postUrl(Connection.americaUrl + "set.php", ht,
                    delegate(object data, object success)
                    {

                    }
                );

                jumpNext();
            }
        }
    }

    public override void goBack()
    {

        fireButtonAnim("prev", botPrev.rect);


        // Falls back to the main menu when no previous scene is recorded.
        if (string.IsNullOrEmpty(previous_scene)) previous_scene = "main_menu";
        jumpScene(previous_scene);
    }
}
