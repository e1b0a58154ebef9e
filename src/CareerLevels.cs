/*
 * Shows the career level-select grid. It reads a completion flag for each level from PlayerPrefs,
 * works out how far the player has progressed, and lays out one button per level with a lock or
 * tick overlay. CustomStart builds all widgets once, and CustomGUI draws them every frame and
 * starts a level scene when an open button is pressed. Before every level is done, the skip button
 * opens a paid popup whose balonesCallback advances progress; afterwards it clears every flag and
 * restarts from level one. last_level_completed is the state all these methods share.
 */
using System;
using UnityEngine;

[Serializable]
public class CareerLevels : DefaultGUI {

    public DefaultGUI.GUIObject[] botons;
    public DefaultGUI.GUIObject[] candaus;
    public DefaultGUI.GUIObject skip;
    public DefaultGUI.GUIObject[] validars;

    public Rect[] levels;

    public DefaultGUI.GUIObject bar1;
    public DefaultGUI.GUIObject bar2;

    public Texture2D fons_levels;
    public Rect fons_levels_rect;

    public DefaultGUI.GUIObject trofeo;

    /// <summary>
    /// Number of the highest completed level, 0 when none. Level n is playable only when n &lt;=
    /// last_level_completed + 1.
    /// </summary>
    public int last_level_completed=-1;

    public override void CustomStart()
    {
        has_bg = true;
        hasFooter = true;
        fons_levels = (Texture2D)Resources.Load("history/vinyeta_fons");
        fons_levels_rect = new Rect(0, 0, Screen.width, Screen.height);
        bar1 = new GUIObject("newGUI/barra_botons_home", TextAnchor.MiddleCenter, 0, -110f, null);
        bar2 = new GUIObject("newGUI/barra_botons_home", TextAnchor.MiddleCenter, 0, 100f, null);
        trofeo = new GUIObject("history/trofeo", TextAnchor.MiddleCenter, 390, 50, null);

        botons = new GUIObject[GlobalData.carrer_levels_count];
        candaus = new GUIObject[GlobalData.carrer_levels_count];
        validars = new GUIObject[GlobalData.carrer_levels_count];
        levels = new Rect[GlobalData.carrer_levels_count];
        last_level_completed = 0;

        // Any level whose flag is 1 raises last_level_completed to its number, so the highest
        // completed level wins even if an earlier one is unset: with levels 1, 2 and 4 flagged it
        // ends at 4.
        for (var i = 0; i < GlobalData.carrer_levels_count; i++)
        {
            int v = PlayerPrefs.GetInt("career_level_" + (i + 1), 0);
            if (v == 1) last_level_completed = i + 1;
            // Five buttons per row, 160 apart horizontally and 210 apart vertically. For i = 7 the
            // column is 2 and the row is 1, giving x = 0 and y = 100. The tick and lock overlays
            // share the column and are offset 17 from the button's y.
            botons[i] = new GUIObject("newGUI/boto_blanc", TextAnchor.MiddleCenter, (-320 + 160 * (i % 5)), -110 + 210 * (i / 5), null);
            validars[i] = new GUIObject("newGUI/validar", TextAnchor.MiddleCenter, (-320 + 160 * (i % 5)), -127 + 210 * (i / 5), null);
            candaus[i] = new GUIObject("newGUI/candau", TextAnchor.MiddleCenter, (-320 + 160 * (i % 5)), -127 + 210 * (i / 5), null);
            // Text area inside each button, used for the Level caption drawn in CustomGUI.
            levels[i] = new Rect(botons[i].rect.xMin + 9 * DefaultGUI.xp, botons[i].rect.yMin + 70 * DefaultGUI.yp, 100 * DefaultGUI.xp, 50 * DefaultGUI.yp);
        }

        title = LocaleManager.getLiteral("Career");
        title_anim = true;
        has_home_button = true;

        // While a level remains, skip is placed just under the next level's button. Otherwise it
        // becomes a restart button.
        if (last_level_completed < GlobalData.carrer_levels_count)
        {
            float _x = botons[last_level_completed].rect.xMin / DefaultGUI.xp-18;
            float _y = 5+botons[last_level_completed].rect.yMax / DefaultGUI.yp;
            skip = new GUIObject(LocaleManager.getLiteral("skip"), TextAnchor.UpperLeft, _x, _y, default_skin.GetStyle("buttontactic"));
        }
        else
        {
            skip = new GUIObject(LocaleManager.getLiteral("restart"), TextAnchor.LowerCenter, 0, 70, default_skin.GetStyle("buttontactic"));
            // The challenge_complete flag lets the 1000 reward popup appear only the first time
            // every level is found complete.
            if (PlayerPrefs.GetInt("challenge_complete", 0) == 0)
            {
                PlayerPrefs.SetInt("challenge_complete", 1);
                PlayerPrefs.Save();
                gb_rewards_menu.showBalones(1000, "challenge_reward", string.Empty);
            }
        }
    }

    public override void CustomUpdate()
    {

    }

    public override void CustomGUI()
    {
       

        GUI.DrawTexture(fons_levels_rect, fons_levels, ScaleMode.StretchToFill);


        bar1.draw();
        bar2.draw();
        if (last_level_completed >= GlobalData.carrer_levels_count)
            trofeo.drawShrink(80);

        for (var i = 0; i < GlobalData.carrer_levels_count; i++)
        {
            // button() is evaluated first, so every button is drawn each frame. A press only
            // counts for levels up to the one after the highest completed: with
            // last_level_completed = 2, levels 1 to 3 respond.
            if (botons[i].button()&&i+1<=last_level_completed+1)
            {
                GlobalData.type_carrer = 0;

                GlobalData.current_carrer_level = i + 1;
                jumpScene("career_level_" + (i + 1));
            }

            // Levels beyond the next playable one get the lock and completed ones get the tick.
            // The next playable level gets neither.
            if ((i + 1) > (last_level_completed + 1))
	            candaus[i].draw();
			if ((i + 1) <= (last_level_completed))
	           	validars[i].draw();			
            GUI.Label(levels[i], LocaleManager.getLiteral("Level") + " " + (i + 1), "centeredlabel");

        }
        // Before completion, skip opens the paid popup for the next level and passes
        // last_level_completed. After completion it deletes every level flag and jumps to level
        // one.
        if (skip.button())
            if (last_level_completed < GlobalData.carrer_levels_count) popupBalones(Coins.skip_career_level, "skip_career_level", last_level_completed);
            else
            {
                for (var i = 0; i < GlobalData.carrer_levels_count; i++)
                    PlayerPrefs.DeleteKey("career_level_" + (i + 1));
                jumpScene("career_level_1");
            }
    }

    public override void CustomPostGUI()
    {
        // Next goes to the level after the highest completed, or to youwinLevel when all are done.
        // current_carrer_level is set before either jump.
        if (botNext.button())
        {
			
            GlobalData.type_carrer = 0;
            GlobalData.current_carrer_level = last_level_completed + 1;
            if (last_level_completed >= GlobalData.carrer_levels_count) jumpScene("youwinLevel");
            else jumpScene("career_level_" + (last_level_completed + 1));
        }
        if (botPrev.button())
            goBack();
    }

    public override void goBack()
    {

        // Returns to the main menu and sets the global state to MAIN_MENU.
        fireButtonAnim("prev", botPrev.rect);

        jumpScene("main_menu");
        GlobalData.state = GameState.MAIN_MENU;
    }

    public override void balonesCallback()
    {
        // Only the skip popup is handled here. The skipped level is stored as complete, exactly as
        // if it had been played. Skip then moves under the next button, or is hidden by zero alpha
        // when that was the last level.
        if (referer_popGoldenBalls == "skip_career_level")
        {
            last_level_completed++;
            PlayerPrefs.SetInt("career_level_" + last_level_completed, 1);
            if (GlobalData.carrer_levels_count>last_level_completed)
            {
                float _x = botons[last_level_completed].rect.xMin / DefaultGUI.xp - 18;
                float _y = 5 + botons[last_level_completed].rect.yMax / DefaultGUI.yp;
                skip = new GUIObject(LocaleManager.getLiteral("skip"), TextAnchor.UpperLeft, _x, _y, default_skin.GetStyle("buttontactic"));
            }
            else
            {
				skip.alpha = 0;
            }
        }
        // The base implementation still runs for every referer.
        base.balonesCallback();
    }

}
