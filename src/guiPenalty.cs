/*
 * Draws the penalty shoot-out HUD with Unity's immediate-mode GUI: a logo, a scoreboard with both
 * crests, five result slots per team, team abbreviations, goal totals and a pause button. Start
 * loads the textures from Resources and computes the rectangles once from the screen size. OnGUI
 * reads the shot results and scores from GlobalData every frame. The pause button, the Android
 * back key and an application pause all go through pauseGame. It sets the shared pause flag, which
 * hides the scoreboard, and shows the pause menu object.
 */
using UnityEngine;

public class guiPenalty : MonoBehaviour {

	private Texture2D gris, roig, verd; 
	private Rect[] rectBotoL = new Rect[5];
	private Rect[] rectBotoV = new Rect[5];


	private Texture2D rectangle;
	private Texture2D flagV, flagL;
	private Rect rectMarcador;
	private Rect rectVisitor, rectLocal;
	private Rect rectBanderaVisitor, rectBanderaLocal;
	private Rect rectLocalResult, rectVisitorResult;
	
	
	private GUIStyle redStyle, greenStyle, greyStyle;
	
	
	
	
	//MARCADOR
	private GUIStyle marcadorStyle;
	private GUIStyle flagVisitorStyle, flagLocalStyle;
	
	private string localGoals;
	private string visitorGoals;
	
	
	//BOTO DE PAUSE
	private Texture2D pauseTexture,pausePastillaTexture,pausePastillaPlay,pausePastillaExit;
	private GUIStyle pauseStyle,pastillaPauseStyle,backgroundPause;
	/// <summary>
	/// Width-to-height ratio of the pause panel, whose height is 40% of the screen height.
	/// </summary>
	private static float proporcioPastilla = 3.5751295f;
	private Rect pausePastillaRect, pausePastillaPlayRect,pausePastillaExitRect, continuePastillaPlayRect;
	
	//logo del Striker
	private Texture2D logoStriker;
	private Rect logoRect;
	private GUIStyle logoStyle;
	
	/// <summary>
	/// Scene object shown while paused. It may be absent, so each use is null-checked.
	/// </summary>
	GameObject pause_menu;

	
	

	// Use this for initialization
	void Start () {
		pause_menu = GameObject.Find("pause_menu");
		
		if (pause_menu != null)
		{
			pause_menu.SetActive(false);
		}
		GlobalData.pauseState = false;
	
		logoStriker = (Texture2D) Resources.Load ("newGUI/logo_striker_soccer", typeof(Texture2D));
		// The logo is 15% of the screen width, its height follows the texture's aspect ratio, and
		// it has a 1% margin on both axes.
		logoRect = new Rect (Screen.width * 0.01f, Screen.width * 0.01f, Screen.width * 0.15f, Screen.width*0.15f * (logoStriker.height) / (logoStriker.width));
		logoStyle = new GUIStyle ();
		logoStyle.normal.background = logoStriker;
		
		
		gris = (Texture2D)Resources.Load("strikerGui/penalti/penal_notirat", typeof(Texture2D)); 
		roig = (Texture2D)Resources.Load("strikerGui/penalti/penal_fallat", typeof(Texture2D)); 
		verd = (Texture2D)Resources.Load("strikerGui/penalti/penal_ficat", typeof(Texture2D)); 
		rectangle = (Texture2D)Resources.Load("strikerGui/penalti/marcador_penaltys", typeof(Texture2D)); 
		
		flagL = (Texture2D) Resources.Load (GlobalData.team1.getEscudoURL(), typeof(Texture2D));
		flagV = (Texture2D) Resources.Load (GlobalData.team2.getEscudoURL (), typeof(Texture2D));
		




	    // The scoreboard is 3/7 of the screen width, centred horizontally, with its height taken
	    // from the texture's aspect ratio. Its top sits 1.5 heights above the screen bottom, which
	    // leaves half a height of margin below it. On a 1400-pixel-wide screen the board is 600
	    // wide.
	    rectMarcador = new Rect((Screen.width / 2)- (0.5f * Screen.width * (3.0f / 7.0f)), Screen.height - 1.5f*(Screen.width *(3.0f / 7.0f) * rectangle.height / rectangle.width), Screen.width * (3.0f / 7.0f), Screen.width * (3.0f / 7.0f) * rectangle.height / rectangle.width);
		for (int i=0; i<5; i++) {
			// Slot positions are fractions of a 413-unit board width. Local slot i starts at
			// (45+28i)/413, so slot 4 is at 157/413, and visitor slots start at (228+28i)/413.
			// Each slot is a square whose side is 44/146 of the board height.
			rectBotoL[i] = new Rect(rectMarcador.xMin + ((45+i*28.0f)/(413.0f))*rectMarcador.width,rectMarcador.yMin + 0.08219178f*rectMarcador.height, (44.0f/146.0f)*rectMarcador.height,(44.0f/146.0f)*rectMarcador.height);
			rectBotoV[i] = new Rect(rectMarcador.xMin + ((228+i*28.0f)/(413.0f))*rectMarcador.width,rectMarcador.yMin + 0.08219178f*rectMarcador.height, (44.0f/146.0f)*rectMarcador.height,(44.0f/146.0f)*rectMarcador.height);
		} 
		rectVisitor = new Rect(rectMarcador.xMin + (336.0f/413.0f)*rectMarcador.width,rectMarcador.yMin + 0.5479452f * rectMarcador.height, (50.0f/413.0f)*rectMarcador.width,(56.0f/146.0f)*rectMarcador.height);
		rectLocal = new Rect(rectMarcador.xMin + (28.0f/413.0f)*rectMarcador.width,rectMarcador.yMin + 0.5479452f * rectMarcador.height, (50.0f/413.0f)*rectMarcador.width,(56.0f/146.0f)*rectMarcador.height);
		rectVisitorResult = new Rect(rectMarcador.xMin + (216.0f/413.0f)*rectMarcador.width,rectMarcador.yMin + 0.60273975f * rectMarcador.height, (28.0f/413.0f)*rectMarcador.width,(40.0f/146.0f)*rectMarcador.height);
		rectLocalResult = new Rect(rectMarcador.xMin + (162.0f/413.0f)*rectMarcador.width,rectMarcador.yMin + 0.60273975f * rectMarcador.height, (28.0f/413.0f)*rectMarcador.width,(40.0f/146.0f)*rectMarcador.height);
		rectBanderaVisitor = new Rect(rectMarcador.xMin + (280.0f/413.0f)*rectMarcador.width,rectMarcador.yMin + 0.38356164f * rectMarcador.height, (53.0f/413.0f)*rectMarcador.width,(53f/413f)*rectMarcador.width);
		rectBanderaLocal = new Rect(rectMarcador.xMin + (77.0f/413.0f)*rectMarcador.width,rectMarcador.yMin + 0.38356164f * rectMarcador.height, (53.0f/413.0f)*rectMarcador.width,(53f/413f)*rectMarcador.width);
		
	    marcadorStyle = new GUIStyle();
		marcadorStyle.normal.background = rectangle;
		redStyle = new GUIStyle();
		redStyle.normal.background = roig;
		greenStyle = new GUIStyle();
		greenStyle.normal.background = verd;
		greyStyle = new GUIStyle();
		greyStyle.normal.background = gris;
		flagVisitorStyle = new GUIStyle();
		flagVisitorStyle.normal.background = flagV;
		flagLocalStyle = new GUIStyle();
		flagLocalStyle.normal.background = flagL;
		
		
		pauseTexture = (Texture2D) Resources.Load ("strikerGui/strikerHUD/boto_pause", typeof(Texture2D));
		pauseStyle = new GUIStyle (); 
		pauseStyle.normal.background = pauseTexture;
		
		backgroundPause = new GUIStyle();
		backgroundPause.normal.background = (Texture2D) Resources.Load ("newGUI/blackBackGround", typeof(Texture2D));
		
		pausePastillaTexture = (Texture2D) Resources.Load ("newGUI/pastilla_presentacio_partit", typeof(Texture2D));
		pastillaPauseStyle = new GUIStyle();
		pastillaPauseStyle.normal.background = pausePastillaTexture;
		// The panel is 40% of the screen height tall and that height times proporcioPastilla wide,
		// centred on screen; the button squares below are 20% of the height.
		pausePastillaRect = new Rect(Screen.width/2f - (Screen.height*0.4f*proporcioPastilla)/2,Screen.height/2f - (Screen.height*0.4f)/2,Screen.height*0.4f*proporcioPastilla,Screen.height*0.4f);
		pausePastillaPlay = (Texture2D) Resources.Load ("newGUI/boto_play", typeof(Texture2D));
		pausePastillaPlayRect = new Rect(Screen.width/2f - (Screen.height*0.3f), Screen.height/2f - (Screen.height*0.1f), Screen.height*0.2f, Screen.height*0.2f);
		pausePastillaExit = (Texture2D) Resources.Load ("newGUI/boto_exit", typeof(Texture2D));
		pausePastillaExitRect = new Rect(Screen.width/2f + (Screen.height*0.1f), Screen.height/2f - (Screen.height*0.1f), Screen.height*0.2f, Screen.height*0.2f);
		continuePastillaPlayRect = new Rect(Screen.width/2f - (Screen.height*0.1f), Screen.height/2f - (Screen.height*0.1f), Screen.height*0.2f, Screen.height*0.2f);
		
		
		
	}
	
	/// <summary>
	/// Unity passes true when the application is paused, so returning to it finds the match in the
	/// pause state.
	/// </summary>
	void OnApplicationPause(bool pause){
		if (pause) {
			this.pauseGame();
		}
	}
	
	private void pauseGame()
	{
		GlobalData.pauseState = true;
		if (pause_menu != null)
		{
			pause_menu.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the key the Android back button reports, so this pauses the match on that
		// platform only.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp (KeyCode.Escape)) {
			this.pauseGame();
		}
	}
	
	
	void OnGUI() {
		// Higher GUI.depth draws behind OnGUI scripts with lower depth.
		GUI.depth = 1000;
		GUI.Label(logoRect,string.Empty,logoStyle);
		
		if (!GlobalData.pauseState) {
		
		
	    GUI.Label(rectMarcador,string.Empty,marcadorStyle);
		GUI.Label(rectBanderaVisitor,string.Empty,flagVisitorStyle);
		GUI.Label(rectBanderaLocal,string.Empty,flagLocalStyle);
		
		for(int i=0;i<5;i++) {
		
			// Result 0 draws grey, 1 green and any other value red. Shots 0 to 4 are indexed, so
			// both result arrays need at least five entries.
			if(GlobalData.team0PenaltyResult[i]==0) {
				GUI.Label(rectBotoL[i],string.Empty,greyStyle);
			}else if(GlobalData.team0PenaltyResult[i]==1) {
				GUI.Label(rectBotoL[i],string.Empty,greenStyle);
			} else {
				GUI.Label(rectBotoL[i],string.Empty,redStyle);
			}
			
			if(GlobalData.team1PenaltyResult[i]==0) {
				GUI.Label(rectBotoV[i],string.Empty,greyStyle);
			}else if(GlobalData.team1PenaltyResult[i]==1) {
				GUI.Label(rectBotoV[i],string.Empty,greenStyle);
			} else {
				GUI.Label(rectBotoV[i],string.Empty,redStyle);
			}
		}
		
		localGoals = GlobalData.goals_1.ToString();
		visitorGoals = GlobalData.goals_2.ToString();
		
		GuiStaticFunctions.showLabel(rectLocal.x,rectLocal.y,rectLocal.width,rectLocal.height,24,GlobalData.team1.siglas_name.ToUpper(),true,GuiStaticFunctions.style_24);
		GuiStaticFunctions.showLabel(rectVisitor.x,rectVisitor.y,rectVisitor.width,rectVisitor.height,24,GlobalData.team2.siglas_name.ToUpper(),true,GuiStaticFunctions.style_24);
		GuiStaticFunctions.default_color = Color.white;
		
		GuiStaticFunctions.showLabel(rectLocalResult.x,rectLocalResult.y,rectLocalResult.width,rectLocalResult.height,24,localGoals,true,GuiStaticFunctions.style_24);
		GuiStaticFunctions.default_color = Color.white;
		GuiStaticFunctions.showLabel(rectVisitorResult.x,rectVisitorResult.y,rectVisitorResult.width,rectVisitorResult.height,24,visitorGoals,true,GuiStaticFunctions.style_24);
			
		
			if (!GlobalData.pauseState) {
				pauseStyle.normal.background = pauseTexture;
				// The pause button is a square one tenth of the screen width near the top-right
				// corner. A click only sets the pause state; nothing in this class clears it.
				if(GUI.Button (new Rect (Screen.width * 0.85f, Screen.width * 0.05f, Screen.width * 0.1f, Screen.width * 0.1f),string.Empty,pauseStyle)) {
					this.pauseGame();
				}
			}
	
		}
		
	}
}
