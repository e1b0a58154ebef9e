using UnityEngine;
using System;

[Serializable]
public class TutorialInGame  : DefaultGUI 
{
	public GUIObject 		tutorial;
	public GUIObject 		tutorial_rik;
	public GUILabel 		tutorial_text;

	public GUIObject 		bot_skip;

	[NonSerialized]
	static public int  current_tutorial = 0;

	[NonSerialized]
	static public string[]  tutorial_texts = new string[]{
		"Welcome to Striker Soccer 2!\nI'm Richard, I will guide you through your first steps in the game.",
		"Use the joystick on the screen to move your player.",
		"Tap the button 'Pass' to pass the ball. It will automatically select the best aligned player.",
		"Use the button 'Shoot' to shoot the ball. The bar on the right side indicates the force of the shoot.",
		"A very shot tap on 'shoot' will give you an instant shoot.",
		"When you don't have the ball, you have two new options, 'steal' and 'tackle'.",
		"Use 'steal' the get the ball from a near player.",
		"Use 'tackle' to win some speed to your opponent but be aware of faults.",
		"Using tackle when the ball is flying will make you jump."
	};

	[NonSerialized]
	static public int[] pause_times = new int[]{
		2,2,6,6,8,8,2,6,6
	};

	[NonSerialized]
	static public string[] tutorial_players_enabled1 = new string[]{
		"0000001100"
	};

	[NonSerialized]
	static public string[] tutorial_players_enabled2 = new string[]{
		"0000001100"
	};

	#region implemented abstract members

	public override void Awake(){
		if ( GlobalData.state != GameState.PLAYING_TUTORIAL ) return;
		
		GlobalData.tutorial_config = new TutorialConfig();
		GlobalData.tutorial_config.enabled_players1 = tutorial_players_enabled1[current_tutorial];
		GlobalData.tutorial_config.enabled_players2 = tutorial_players_enabled2[current_tutorial];
	}

	public override void CustomStart(){
		if ( GlobalData.state != GameState.PLAYING_TUTORIAL ) return;

		tutorial 		= new GUIObject ("newGUI/richard_bar", TextAnchor.UpperCenter, GUIX (96), GUIY (15));
		tutorial.animAlpha(0);
		tutorial_rik 	= new GUIObject ("newGUI/richard_happy", TextAnchor.UpperCenter, GUIX (0), GUIY (0));
		tutorial_rik.animAlpha(0);
		tutorial_text 	= new GUILabel (TextAnchor.UpperCenter,tutorial_texts[current_tutorial],"centeredlabelwhite", GUIX(233),GUIY(48), GUIX(658),GUIY(68));
		tutorial_text.animAlpha(0);
		tutorial_text.has_shadow=true;

		bot_skip 		= new GUIObject ("skip", TextAnchor.UpperLeft, GUIX (30), GUIY (30),DefaultGUI.default_skin.GetStyle("buttontactic"));

		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "delay", 1,
		                                           "onupdate", "startAnimUpdate", "oncomplete", "completeAnim", "time", 2, "easetype", "easeOutCubic"));
		
		//disable public options object
		GameObject public_object = GameObject.Find("/public");
		if (public_object != null) public_object.SetActiveRecursively(false);

		//disable tutorial object

		#if UNITY_ANDROID || UNITY_IPHONE
		if (GlobalData.state != GameState.PLAYING_TUTORIAL) gameObject.transform.transform.gameObject.SetActiveRecursively(false);
		else{
			PlayerPrefs.SetInt ("TutorialDone", 1);
			PlayerPrefs.Save ();
		}
		#else
		if (GlobalData.state != GameState.PLAYING_TUTORIAL) gameObject.transform.transform.gameObject.SetActiveRecursively(false);
		else{
			PlayerPrefs.SetInt ("TutorialDone", 1);
			PlayerPrefs.Save ();
		}
		#endif
		
		has_home_button = false;
	}


	public virtual void startAnimUpdate(float size){
		tutorial.animAlpha (size);
		tutorial_text.animAlpha(size);
		tutorial_rik.animAlpha(size);
	}
	public virtual void startAnim(){

	}

	public virtual void completeAnim(){

		if (tutorial.alpha<0.5f){

			current_tutorial+=1;
			if (current_tutorial<tutorial_texts.Length)
			{
				//show
				tutorial_text.text = tutorial_texts[current_tutorial];
				
				iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "delay", pause_times[current_tutorial],"onstart", "startAnim", "onupdate", "startAnimUpdate", "oncomplete", "completeAnim", "time", 2, "easetype", "easeOutCubic"));
			}
		}else{
			//hide
			
			iTween.ValueTo (gameObject, iTween.Hash ("from", 1.0f, "to", 0.0f, "delay", 4,"onstart", "startAnim", "onupdate", "startAnimUpdate", "oncomplete", "completeAnim", "time", 2, "easetype", "easeOutCubic"));
			
		}
		
	}

	public override void CustomUpdate(){

	}


	public override void CustomGUI(){
		
		has_home_button = false;
		if (bot_skip.button()) goBack ();


	}
	
	public override void goBack(){
		jumpScene("main_menu");
		GlobalData.state = GameState.NORMAL_GAME;
	}
	#endregion
}
