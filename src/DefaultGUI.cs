using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class DefaultGUI : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Shows a new tutorial caption; a null text is ignored. Clearing the hide phase and restarting
	/// time_tutorial_text makes OnGUI fade the caption in from zero. Setting is_tutorial_top keeps
	/// the tutorial layer above the golden-ball popup until any GUIObject button is clicked.
	/// </summary>
	public virtual void setTutorialText( string text )
	{
		if( text == null ) return;
		
		hiding_tutorial_text = false;
		tutorial_text_tut = text;
		showing_tutorial_text = true;
		time_tutorial_text = Time.time;
		
		tutorial_state.is_tutorial_top = true;
	}
	
	/// <summary>
	/// Places the tutorial arrow at a fixed screen point instead of over a button. getRectSize with
	/// zero width and height just turns an anchor plus reference offsets into pixels: LowerCenter
	/// with x 0 and y 100 on a 1280x720 screen (xp = yp = 1.333) gives the point (640, 586.7).
	/// flecha_autonoma makes OnGUI draw the arrow there itself.
	/// </summary>
	public virtual void setTutorialFlechaAutonoma( float x, float y, TextAnchor anchor )
	{
		Rect r = getRectSize( anchor, x, y, 0, 0 );
		
		tutorial_state.draw_flecha = true;
		tutorial_state.flecha_autonoma = true;
		tutorial_state.flecha_x = r.x;
		tutorial_state.flecha_y = r.y;
		
		tutorial_state.is_tutorial_top = true;
	}
	
	/// <summary>
	/// Text of the current tutorial caption; OnGUI keeps it fully shown for 0.07 seconds per
	/// character before fading it out.
	/// </summary>
	[NonSerialized]
	protected static string tutorial_text_tut = string.Empty;
	
	[NonSerialized]
	protected static float competition_menu_margin = 20;
	
	/// <summary>
	/// Half of this width is added to the x offsets of a GUIPopUp built with has_menu, shifting the
	/// box and its buttons 86 reference units right.
	/// </summary>
	[NonSerialized]
	protected static float competition_menu_width = 172;
	
	/// <summary>
	/// Skin shared by every scene; loadSkin treats null as not yet initialised, so the asset setup
	/// under that check runs once per application run.
	/// </summary>
	[NonSerialized]
	protected static GUISkin default_skin;
	
	/// <summary>
	/// Background drawn by showBG; its aspect ratio sizes bgRect and fullRect in Start.
	/// </summary>
	[NonSerialized] 
	private static Texture textfondo;
	
	/// <summary>
	/// Texture stretched over a rectangle and tinted through GUI.color to dim the screen behind
	/// popups and to paint the pijama bands.
	/// </summary>
	[NonSerialized]
	protected static Texture textoverlay;
	
	[NonSerialized] 
	protected static Texture fondo_blanco_px;
	
	/// <summary>
	/// Shared navigation buttons. botNext is rebuilt with the nextbutton style in every Start, so a
	/// style swap made by setBallButton lasts only for the current scene.
	/// </summary>
	[NonSerialized]
	protected static GUIObject botNext;
	
	[NonSerialized]
	protected static GUIObject botPrev;  
	
	[NonSerialized]
	protected static GUIObject botNextOK;
	
	[NonSerialized]
	protected static GUIObject botPrevCancel;
	
	[NonSerialized]
	protected static GUIObject botHome;
	
	[NonSerialized]
	protected static GUIObject botStore;
	
	[NonSerialized]
	protected static GUIObject botComp;
	
	[NonSerialized]
	protected static GUIObject cornerTop;
	
	[NonSerialized]
	protected static GUIObject cornerBottom;
	
	[NonSerialized]
	protected static GUIObject headerBar1;
	
	[NonSerialized]
	protected static GUIObject headerBar1b;
	
	[NonSerialized]
	protected static GUIObject footerBar;
	
	[NonSerialized]
	protected static GUILabel userBarName;
	
	/// <summary>
	/// Header items to the right of the name are each placed from the left edge of the item to
	/// their right, so loadSkin must build them right to left.
	/// </summary>
	[NonSerialized]
	protected static GUIObject userBarSeparator1;
	
	[NonSerialized]
	protected static GUIObject userBarMoneyIcon;
	
	[NonSerialized]
	protected static GUILabel userBarMoney;
	
	[NonSerialized]
	protected static GUIObject userBarSeparator2;
	
	[NonSerialized]
	protected static GUIObject userBarGoldenBallIcon;
	
	[NonSerialized]
	protected static GUILabel userBarGoldenBall;
	
	/// <summary>
	/// One arrow shared by all tutorial steps. Its x is set by GUIObject.setTutorial, its y by
	/// GUIObject.button or buttonShrink on the target object, or both by OnGUI when
	/// tutorial_state.flecha_autonoma is set.
	/// </summary>
	[NonSerialized]
	protected static GUIObject flecha_tutorial;
	
	[NonSerialized]
	protected static GUIObject entrenador_tutorial;
	
	[NonSerialized]
	protected static GUIObject sombra_tutorial;
	
	/// <summary>
	/// Caption state machine run from OnGUI: while showing and not hiding the caption fades in;
	/// after its reading time hiding becomes true and time_tutorial_text is reset so the fade-out
	/// is timed from then; when the fade-out ends the next entry starts or showing ends.
	/// </summary>
	[NonSerialized]
	protected static bool showing_tutorial_text;
	
	[NonSerialized]
	protected static bool hiding_tutorial_text;
	
	[NonSerialized]
	protected static float time_tutorial_text;
	
	[NonSerialized]
	protected static GUIPopUp botHomePopup;
	
	/// <summary>
	/// While true, OnGUI disables the GUI behind the home confirmation and skips the golden-ball
	/// popup and tutorial drawing; the popup's own buttons clear it.
	/// </summary>
	[NonSerialized]
	protected static bool botHomePopup_visible = false;
	
	/// <summary>
	/// Set by jumpScene: true when the jump starts from the store scene, false from any other.
	/// </summary>
	[NonSerialized]
	public static bool commingFromStore = false;
	
	/// <summary>
	/// scrollposition.x taken on the first startScroll of a scene; GUIPlayer.buttonShrinkScroll
	/// compares the live scroll position with it to place cards drawn in the scroll view.
	/// </summary>
	[NonSerialized]
	public static float initscrollposition;
	
	/// <summary>
	/// Screen size cached by the first loadSkin call; the layout code uses these values and does
	/// not reread the screen later.
	/// </summary>
	[NonSerialized]
	protected static float Screenwidth;
	
	[NonSerialized]
	protected static float Screenheight;
	
	/// <summary>
	/// Set by jumpScene and cleared by Start in the next scene; while true OnGUI draws the loading
	/// screen instead of the footer, popups and tutorial.
	/// </summary>
	[NonSerialized]
	protected static bool jumpingScene;
	
	public DateTime earth_birth_time;
	
	protected bool has_home_button = true;

	protected bool has_competition_button = false;

	/// <summary>
	/// Value given to GUI.depth on each OnGUI pass; the tutorial caption drops to depth 0 while it
	/// draws and then restores this value.
	/// </summary>
	protected float gui_depth = 100;
	
	/// <summary>
	/// Background rectangles from Start: full screen width, height kept to the texture's aspect;
	/// bgRect is centred vertically and fullRect is moved down by that margin once more.
	/// </summary>
	protected Rect bgRect;
	
	protected Rect fullRect;
	
	/// <summary>
	/// Whole-window rectangle used by every full-screen overlay.
	/// </summary>
	[NonSerialized] 
	protected static Rect fullWindowRect;
	
	protected string title;
	
	protected bool title_anim = false;
	
	protected bool hasTitle = false;
	
	protected bool hasTitle2 = false;
	
	protected bool hasFooter = false;
	
	/// <summary>
	/// When true OnGUI draws the loading screen on every pass even without a pending jump.
	/// </summary>
	protected bool forceLoading = false;
	
	/// <summary>
	/// Scene fade-in factor, driven from 0 to 1 over one second by the iTween started in Start
	/// through alphaUpdate; OnGUI writes it into GUI.color.a.
	/// </summary>
	private float alpha;
	
	private float jumpSceneAlpha;
	
	protected bool has_bg;
	
	protected bool has_corners;
	
	/// <summary>
	/// Pixels per reference unit on each axis. loadSkin sets finalh = 960 / aspect, so yp =
	/// Screenheight / finalh works out to Screenwidth / 960, the same value as xp: 1.333 on a
	/// 1280x720 screen.
	/// </summary>
	[NonSerialized]
	public static float xp;
	
	[NonSerialized] 
	public static float yp;
	
	/// <summary>
	/// startTime is read in Start from the real-time clock; OnGUI keeps diffTime as the real
	/// seconds since then.
	/// </summary>
	protected float startTime;
	
	protected float diffTime;
	
	/// <summary>
	/// Button pulse state: fireButtonAnim records the name and the start and end rects, iTween
	/// feeds intermediate rects to buttonUpdate, and buttonComplete clears the name.
	/// </summary>
	protected string anim_button_name = string.Empty;
	
	protected Rect anim_button_rect;
	
	protected Rect anim_button_init;
	
	protected Rect anim_button_final;
	
	/// <summary>
	/// Paged horizontal scrolling, active when has_scrolling is set. Offsets are pixels:
	/// scrollOffset is the settled offset, scrollCurrent the live drag distance, and a page is
	/// scrollWidth reference units wide, so page k sits at offset -k * scrollWidth * xp.
	/// </summary>
	protected bool has_scrolling;
	
	protected bool scrolling = false;
	
	/// <summary>
	/// Mouse x at the press that started the current drag.
	/// </summary>
	private float scrollStart = 0;
	
	/// <summary>
	/// When true, Update clamps the snapped page to lie scrollLimitLeft pages from the start and
	/// scrollLimitRight pages from the end of scrollCount pages.
	/// </summary>
	protected bool scrollLimited = true;
	
	protected float scrollDist = 0;
	
	protected float scrollOffset = 0;
	
	/// <summary>
	/// Extra shift, in reference units, added to the snap destination.
	/// </summary>
	protected float scrollOffsetDiff = 0;
	
	protected float scrollCurrent = 0;
	
	/// <summary>
	/// Page the scroll settled on, as a negated index: 0 for the first page, -2 for the third,
	/// because dragging left makes scrollOffset negative.
	/// </summary>
	protected int scrollCurrentSelection = 0;

	protected float scrollWidth;
	
	protected float scrollDest = 0;
	
	protected float scrollCount = 0;

    protected Vector2 scrollposition;
    
    /// <summary>
    /// scrollRect is the viewport in GUI coordinates; scrollRectMouse, built in startScroll, is the
    /// same area in Input coordinates, whose y axis starts at the bottom.
    /// </summary>
    protected Rect scrollRect;
	
	protected Rect scrollRectMouse;
	
	/// <summary>
	/// Content rectangle of the scroll view: all pages plus 1000 pixels of margin on each side.
	/// </summary>
	protected Rect scrollRect2;
	
	protected bool scrollRect2_exists = false;
	
	/// <summary>
	/// Drag velocity in pixels per second; after release it carries the scroll on while it decays.
	/// </summary>
	protected float scroll_speed = 0;
	
	protected int scrollLimitLeft = 0;
	
	protected int scrollLimitRight = 0;

	/// <summary>
	/// SQLite handle shared with GlobalData so the file is opened once.
	/// </summary>
	[NonSerialized] 
	public static SqliteDatabase database;
	
	/// <summary>
	/// Missions panel shared by all scenes; built in loadSkin, updated and drawn only in scenes
	/// with hasFooter.
	/// </summary>
	[NonSerialized] 
	protected static GUIMenuMission mission_menu;
	
	[NonSerialized] 
	public static GUIPremioBalones gb_rewards_menu;
	
	[NonSerialized] 
	protected static GUIPopUp popGoldenBalls;
	
	/// <summary>
	/// Skip request from the missions panel: its draw stores the cost and slot and sets
	/// solveSkipLevel, and Update in a footer scene then opens the golden-ball popup with referer
	/// skip_mission and clears the flag.
	/// </summary>
	[NonSerialized] 
	protected static int balonesSkipLevel;
	
	[NonSerialized] 
	protected static int indexSkipLevel;
	
	[NonSerialized] 
	protected static bool solveSkipLevel;

	/// <summary>
	/// One touch keyboard shared by all InputText fields; fieldSelected holds the number of the
	/// field that opened it, or -1 when none owns it.
	/// </summary>
	[NonSerialized]
	public static TouchScreenKeyboard keyboard;
	
	/// <summary>
	/// Tutorial flags shared by every scene; created once in Awake and copied by reference into
	/// each GUIObject at construction.
	/// </summary>
	[NonSerialized]
	public static TutorialState tutorial_state = null;
	
	private DefaultGUI.GUIObject escudo_title;
	
	private float lastCw;
	
	private GUIStyle scrollStyle;
	
	/// <summary>
	/// Index into tutorialData of the caption now shown.
	/// </summary>
	private int tutorial_current_label = 0;
	
	/// <summary>
	/// Tutorial entries for this scene's concrete class, or null when it has none.
	/// </summary>
	TutorialBeginner.TutorialData[] tutorialData;
	
	[NonSerialized]
	protected static int golden_balls_award_rest = 0;
	
	/// <summary>
	/// Golden-ball count shown in the header. updateGoldenBallsAward moves it toward
	/// GlobalData.golden_balls on each OnGUI pass, so changes count up or down instead of jumping.
	/// </summary>
	[NonSerialized]
	protected static int golden_balls_award_current = 0;
	
	[NonSerialized]
	public static GUILabel hintLabel;
	
	[NonSerialized]
	public static GUILabel loadingLabel;
	
	[NonSerialized]
	public static GUIObject hintBG;
	
	/// <summary>
	/// Scene to load once the loading screen is up; empty means no load is pending.
	/// </summary>
	[NonSerialized]
	private static string jumpDestScene = string.Empty;

	/// <summary>
	/// Scene that was active at the last jumpScene call made without ignore_referer.
	/// </summary>
	[NonSerialized]
	public static string previous_scene = string.Empty;

	/// <summary>
	/// Scene to return to from the store; a StadiumLevel scene is recorded as extratime_purchase
	/// instead.
	/// </summary>
	[NonSerialized]
	public static string lastSceneStore = string.Empty;

	protected string back_button = "exit";

	public DefaultGUI()
	{
		back_button = "exit";
	}

	[NonSerialized]
	public static int fieldSelected = -1;
		
	/// <summary>
	/// Locale keys of loading hints; Start picks one at random, or the first when no games are
	/// left.
	/// </summary>
	[NonSerialized]
	public static string[] loadingHints = new string[]{ "loading_hint_0", "loading_hint_1", "loading_hint_2", "loading_hint_3", "loading_hint_4", "loading_hint_5", "loading_hint_6", "loading_hint_8", "loading_hint_9", "loading_hint_10","loading_hint_11" };
	
    /// <summary>
    /// Reference layout size: width fixed at 960, height recomputed in loadSkin from the screen's
    /// aspect ratio.
    /// </summary>
    [NonSerialized]
    protected static float finalw = 960;

    [NonSerialized]
    protected static float finalh = 480;

	/// <summary>
	/// Tag naming what a golden-ball payment is for; balonesCallback dispatches on it after
	/// payment, and substractGoldenBalls receives it as its label.
	/// </summary>
	[NonSerialized]
	public static string referer_popGoldenBalls = string.Empty;

	/// <summary>
	/// Builds all shared GUI state. Order matters inside the once-only block: the locale before any
	/// getLiteral, screen size and scale factors before any widget because widgets size themselves
	/// through getRectSize, headerBar1b before the header labels, each header item before the one
	/// to its left, missions before the missions panel, and headerBar1 before GUIPremioBalones,
	/// whose shadow sits under it. The last two statements run on every call.
	/// </summary>
	public static void loadSkin()
	{
		if( default_skin == null ) {
			
			LocaleManager.loadCurrentLocale();
			
			mobileIntegration.inicializar( GlobalData.getUrlCurrent() );
			
			Screenwidth = Screen.width;
			Screenheight = Screen.height;
            // At 1280x720 aspecte is 1.777, finalh becomes 540 and xp = yp = 1.333; at 800x480
            // finalh is 576 and both are 0.833.
            float aspecte = Screenwidth / Screenheight;

            finalw = 960;
            finalh = finalw / aspecte;

            xp = Screenwidth / finalw;
            yp = Screenheight / finalh;
		 	
			default_skin = (GUISkin)Resources.Load("newGUI/default");
				
			// Font picked by screen width: 1024 pixels uses font1024, 1280 uses font1280, anything
			// above 1400 uses font1920.
			if( Screenwidth <= 720 ) {
				default_skin.font = (Font)Resources.Load("newGUI/font640");
			} else if( Screenwidth <= 920 ) {
				default_skin.font = (Font)Resources.Load("newGUI/font800");
			} else if( Screenwidth <= 1100 ) {
				default_skin.font = (Font)Resources.Load("newGUI/font1024");
			} else if( Screenwidth <= 1400 ) {
				default_skin.font = (Font)Resources.Load("newGUI/font1280");
			} else {
				default_skin.font = (Font)Resources.Load("newGUI/font1920");
			}
				
			// Dynamic styles scale linearly with screen width, 24 at 1280 pixels; the int cast
			// truncates, so 800 pixels gives 15 and 960 gives 18.
			int fsize = (int)(Screenwidth * 24 / 1280);
						
			default_skin.GetStyle("dinamiccenteredwhite").fontSize = fsize;
			default_skin.GetStyle("dinamiccenteredblack").fontSize = fsize;
			default_skin.GetStyle("dinamicrightblack").fontSize = fsize;
			default_skin.GetStyle("dinamicrightwhite").fontSize = fsize;
			

            if (esAS()) {
                textfondo = (Texture)Resources.Load("newGUI/fondo_strikersoccer_blanco02");
            }
            else {
                textfondo = (Texture)Resources.Load("newGUI/fondo_strikersoccer_blanco02");

			}

			textoverlay = (Texture)Resources.Load("newGUI/overlay");
			
			fondo_blanco_px = (Texture)Resources.Load("newGUI/fondo_blanco_px");
			
			fullWindowRect = new Rect(0, 0, Screen.width, Screen.height);
			
			// An empty texture path with a style takes the texture from the style's normal
			// background; offsets are reference units from the anchored corner.
			botPrev = new GUIObject("", TextAnchor.LowerLeft, 15, 10, default_skin.GetStyle("backbutton") );
			
			botNext = new GUIObject("", TextAnchor.LowerRight, 15, 10, default_skin.GetStyle("nextbutton") );
			
			// A null style loads the named texture and wraps it in a style of its own.
			botPrevCancel = new GUIObject("newGUI/boton_borrar", TextAnchor.LowerLeft, 15, 10, null );
						
			botNextOK = new GUIObject("newGUI/boton_cargar", TextAnchor.LowerRight, 15, 10, null );
			
			botHome = new GUIObject("", TextAnchor.UpperLeft, 2, -2, default_skin.GetStyle("iniciobutton") );
			
			botStore = new GUIObject("newGUI/boto_store2", TextAnchor.UpperRight, 2, 2, null );
			
			botComp = new GUIObject("", TextAnchor.UpperLeft, 5, 5, default_skin.GetStyle("competition_home"));
			
			cornerTop = new GUIObject("newGUI/corner_top", TextAnchor.UpperLeft, 0, 0, null );
			
			cornerBottom = new GUIObject("newGUI/corner_bot", TextAnchor.LowerRight, 0, 0, null );

			flecha_tutorial = new GUIObject("newGUI/flecha", TextAnchor.UpperLeft, 0 , 0, null );
			
			entrenador_tutorial = new GUIObject("newGUI/presi_avatar", TextAnchor.LowerLeft, 20 , 0, null );
			
			sombra_tutorial = new GUIObject("newGUI/richard_bar", TextAnchor.LowerCenter, 0 , -120, null );

			// Header and footer use forced width 960, so they span the full reference width with
			// height kept to the texture's aspect.
			headerBar1 = new GUIObject("newGUI/capcelera01", TextAnchor.UpperLeft, 0, 0, null, 960 );

			headerBar1b = new GUIObject("newGUI/capcelera01b", TextAnchor.UpperRight, 0, 0, null );
			
			footerBar = new GUIObject("newGUI/fondo_flechas", TextAnchor.LowerLeft, 0, 0, null, 960 );
			
			// Second footer texture; setTexture(1) in Start selects the first, and drawWithState
			// draws according to that state.
			footerBar.loadTexture2("newGUI/fondo_flecha_izq");
			
			// Missions must exist before GUIMenuMission.init, which reads the current missions and
			// rank.
			Missions.initMisiones();
			
			mission_menu = new GUIMenuMission();
			
			mission_menu.init();
			
			// GUILabel takes reference units, so pixel rects of widgets already built are divided
			// back by xp and yp. The name starts at headerBar1b's left edge, is a third of its
			// width, and is moved 65 units right a few lines below.
			userBarName = new GUILabel( TextAnchor.UpperLeft, PlayerPrefs.GetString("CareerPlayerName",LocaleManager.getLiteral("Player name")), "leftlabelwhite", headerBar1b.rect.xMin / xp, headerBar1b.rect.yMin / yp + 2, (headerBar1b.rect.width / (3 * xp)), headerBar1b.rect.height / yp - 2 );

			userBarGoldenBallIcon = new GUIObject("newGUI/fondo_balones", TextAnchor.UpperRight, 8, 15, null );
			
			// Each item is anchored UpperRight at (Screen.width - neighbour.xMin) / xp + 6, so its
			// right edge sits 6 reference units left of its neighbour: if the golden-ball icon
			// starts at x 1100 on a 1280-pixel screen, the separator's right edge lands at 1092.
			userBarSeparator2 = new GUIObject("newGUI/title_separator", TextAnchor.UpperRight, (Screen.width - userBarGoldenBallIcon.rect.xMin) / xp + 6, userBarGoldenBallIcon.rect.yMin / yp, null);
			
			// Re-centres the separator vertically on the icon, working in pixels.
			userBarSeparator2.rect.y = userBarGoldenBallIcon.rect.yMin + userBarGoldenBallIcon.rect.height / 2 - userBarSeparator2.rect.height / 2;
			
			userBarMoneyIcon = new GUIObject("newGUI/fondo_dinero", TextAnchor.UpperRight, (Screen.width - userBarSeparator2.rect.xMin) / xp + 6, userBarGoldenBallIcon.rect.yMin / yp, null  );
						
			userBarSeparator1 = new GUIObject("newGUI/title_separator", TextAnchor.UpperRight, (Screen.width - userBarMoneyIcon.rect.xMin) / xp + 6, userBarSeparator2.rect.yMin / yp, null);
					
			// userBarMoney shows the current rank name from Missions; updateRank rewrites it when
			// the rank changes.
			userBarMoney = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(Missions.actual_rank.name),"centeredlabelwhite", (userBarMoneyIcon.rect.xMin / xp), userBarMoneyIcon.rect.yMin / yp + 2, (userBarMoneyIcon.rect.width / xp), (userBarMoneyIcon.rect.height / yp) );

			// The text here is a placeholder; updateGoldenBalls at the end of this block replaces
			// it with the real count.
			userBarGoldenBall = new GUILabel( TextAnchor.UpperLeft, "10000","rightlabelblack", (userBarGoldenBallIcon.rect.xMin / xp), userBarGoldenBallIcon.rect.yMin / yp + 2, (userBarGoldenBallIcon.rect.width / xp - 45), (userBarGoldenBallIcon.rect.height / yp) );
			
			userBarName.rect.x += 65 * xp;
					
			hintBG = new GUIObject("newGUI/barra_botons_home", TextAnchor.MiddleLeft, 0, 0, null, 960 );
			
			// Hint text sits centred in the hint bar, 600 reference units wide and as tall as the
			// bar.
			hintLabel = new GUILabel( TextAnchor.MiddleCenter, string.Empty, "centeredlabel", 0, 0, 600 , hintBG.rect.height / yp );
			
			loadingLabel = new GUILabel( TextAnchor.LowerCenter, LocaleManager.getLiteral("Loading"), "centeredlabel", 0, 10, 600 , 40 );

			// Golden-ball confirmation popup; popupBalones fills its message.
			popGoldenBalls = new GUIPopUp(LocaleManager.getLiteral("store"),string.Empty,LocaleManager.getLiteral("YES"),LocaleManager.getLiteral("NO"),false);
			
			gb_rewards_menu = new GUIPremioBalones();
			
			botHomePopup = new GUIPopUp(LocaleManager.getLiteral("Home"),
				LocaleManager.getLiteral("sure_to_go_home"),
				LocaleManager.getLiteral("YES"),
				LocaleManager.getLiteral("NO"),
			    false); 
            
            // Caches label styles at fixed sizes for GuiStaticFunctions.
            GuiStaticFunctions.style_40 = GuiStaticFunctions.getStyle(40);
            GuiStaticFunctions.style_30 = GuiStaticFunctions.getStyle(30);
            GuiStaticFunctions.style_70 = GuiStaticFunctions.getStyle(70);
            GuiStaticFunctions.style_36 = GuiStaticFunctions.getStyle(36);
            GuiStaticFunctions.style_24 = GuiStaticFunctions.getStyle(24);
            GuiStaticFunctions.style_18 = GuiStaticFunctions.getStyle(18);

			// Starting the displayed count at the current balance means the header shows it
			// without a count-up on first load.
			golden_balls_award_current = GlobalData.golden_balls;
		
			updateGoldenBalls( golden_balls_award_current );
			
		}
		
		// Recomputed on every call, so each scene's Start re-places the back and next buttons from
		// their current textures.
		botPrev.rect = getRectText( botPrev.tx, TextAnchor.LowerLeft, 15, 10 );
		
		botNext.rect = getRectText( botNext.tx, TextAnchor.LowerRight, 15, 10 );
	}
	
	/// <summary>
	/// Stretches fondo_blanco_px over the whole window; OnGUI draws it right after showBG when
	/// has_bg is set.
	/// </summary>
	private void fillFondoBlanco()
	{
		GUI.DrawTexture( fullWindowRect, fondo_blanco_px );
	}
	
	/// <summary>
	/// Dims the whole screen with the overlay texture in black at 70 percent alpha, then restores
	/// the caller's GUI.color.
	/// </summary>
	public static void fillFondoNegro()
	{
		Color c = GUI.color;
		GUI.color = Color.black;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, (float) (0.7d));
		GUI.DrawTexture( fullWindowRect, textoverlay );
		GUI.color = c;
	}
	
	public virtual void OnApplicationQuit() {
		
	}
	
	/// <summary>
	/// Gives botNext the ball_button style; Start rebuilds botNext, so this lasts until the next
	/// scene.
	/// </summary>
	public virtual void setBallButton() {
		botNext = new GUIObject("", TextAnchor.LowerRight, 15, 10, default_skin.GetStyle("ball_button") );
	}
	
	public virtual void setEscudoTitle( string escudo_text ) {
		
	}

	/// <summary>
	/// Returns false, so loadSkin's check always takes its else branch.
	/// </summary>
	public static bool esAS() {
		return false;
	}

	/// <summary>
	/// Draws the background into fullRect, whose top is 2 * y0: on a 1280x720 screen a texture
	/// twice as wide as tall gives h 640, y0 40 and a top edge at 80.
	/// </summary>
	public virtual void showBG() {
		GUI.DrawTexture( fullRect, textfondo );
	}	
	
	public virtual void headerUpdate( float size ) {
	
	}
	
	/// <summary>
	/// Slides the corner pieces in from the screen edges: size 0 puts them just outside the screen,
	/// 1 at their resting place.
	/// </summary>
	public virtual void cornerUpdate( float size ) {
		
		cornerTop.animAppearLeft( size );
		
    	cornerBottom.animAppearRight( size );
		
	}

	/// <summary>
	/// iTween onupdate target named in Start; stores the fade-in factor read by OnGUI.
	/// </summary>
	public virtual void alphaUpdate( float size ) {
		
		alpha = size;
		
	}
	
	public static void jumpScene( string dest ) {
		jumpScene(dest,false);
	}
	
	/// <summary>
	/// Clears tutorial drawing, records the store return scene and the origin, stores dest and
	/// raises jumpingScene; the next OnGUI pass draws the loading screen and calls
	/// jumpSceneComplete, which loads the level. ignore_referer keeps previous_scene as it was, as
	/// the store redirects in this file do.
	/// </summary>
	public static void jumpScene( string dest, bool ignore_referer ) {
		MyUnitySingleton.stop_scroll_changed = false;
		
		// tutorial_state must already exist, so this needs Awake to have run.
		tutorial_state.draw_flecha = false;
		showing_tutorial_text = false;
		
		if( dest == "store" ) {
			lastSceneStore = Application.loadedLevelName;
			if( lastSceneStore.Contains("StadiumLevel") ) lastSceneStore = "extratime_purchase";
		}
		
		if( Application.loadedLevelName == "store" ) 
			commingFromStore = true;
		else 
			commingFromStore = false;
 		
		jumpDestScene = dest;
		jumpingScene = true;
		if( !ignore_referer )
			DefaultGUI.previous_scene = Application.loadedLevelName;
		
		// Closes the reward toast and missions panel so neither carries over.
		if( gb_rewards_menu.show ) gb_rewards_menu.show = false;
		
		if( mission_menu.show ) mission_menu.show = false;
	}
	
	public virtual void jumpSceneUpdate( float size ) {
		
		jumpSceneAlpha = size;
		
	}

	/// <summary>
	/// Loads the recorded scene once; clearing jumpDestScene keeps further OnGUI passes in the same
	/// frame from loading it again, while jumpingScene stays true so the loading screen keeps
	/// drawing until the new scene's Start clears it.
	/// </summary>
	public virtual void jumpSceneComplete() {
		
		if( jumpDestScene != string.Empty ) {
			Application.LoadLevel(jumpDestScene);
			jumpDestScene = string.Empty;
		}
		
	}

	/// <summary>
	/// Rereads the player name from PlayerPrefs, falling back to the localized default.
	/// </summary>
	public static void updateUserBarName() {
		userBarName.text = PlayerPrefs.GetString("CareerPlayerName",LocaleManager.getLiteral("Player name"));
	}
	
	/// <summary>
	/// Credits GlobalData and writes the new total into the header label.
	/// golden_balls_award_current is left unchanged, so the next updateGoldenBallsAward pass
	/// resumes the animated count from it.
	/// </summary>
	public static void addGoldenBalls( int gb ) {
		
		GlobalData.addGoldenBalls( gb );
		
		updateGoldenBalls();
	}
	
	/// <summary>
	/// Returns GlobalData's result for the spend; the header is refreshed either way.
	/// </summary>
	public static bool substractGoldenBalls( int gb, string lab ) {
		
		bool gb_done = GlobalData.substractGoldenBalls( gb, lab );
		
		updateGoldenBalls();
		
		return gb_done;
	}
	
	public static void updateGoldenBalls() {
		userBarGoldenBall.text = formatNumber(string.Empty + GlobalData.golden_balls);
	}

	public static void updateGoldenBalls( int num ) {
		userBarGoldenBall.text = formatNumber(string.Empty + num);
	}
	
	/// <summary>
	/// Eases the header count toward the real balance: each pass covers Time.deltaTime * 0.6 of the
	/// gap, about 0.02 at 30 frames per second, so from 0 to 3000 the first step is about 60.
	/// Rounding up while rising and truncating while falling moves at least one unit per pass, so
	/// the count reaches the target instead of stalling just short of it.
	/// </summary>
	public virtual void updateGoldenBallsAward() {
		
		if( GlobalData.golden_balls == golden_balls_award_current) return;
		
		float award = Mathf.Lerp( golden_balls_award_current, GlobalData.golden_balls, Time.deltaTime * 0.6f );
		golden_balls_award_current = golden_balls_award_current < GlobalData.golden_balls ? Mathf.CeilToInt( award ) : (int) award;
		
		updateGoldenBalls( golden_balls_award_current );
		
	}
	
	/// <summary>
	/// Runs before Start; creates the shared tutorial_state on first use and resets its per-scene
	/// flags. GUIObject constructors copy this reference, so it has to exist before loadSkin builds
	/// any widget.
	/// </summary>
	public virtual void Awake()
	{
		if( tutorial_state == null )
			tutorial_state = new TutorialState();
			
		tutorial_state.is_tutorial_top = false;
		tutorial_state.flecha_autonoma = false;
	}
	
	/// <summary>
	/// Shared scene setup: caps the frame rate, resets scroll state, loads or reuses the skin and
	/// database, sizes the background, runs CustomStart, starts the fade-in, picks a loading hint
	/// and starts this scene's tutorial if there is one.
	/// </summary>
	public virtual void Start()
	{
		jumpingScene = false;
		
		earth_birth_time = DateTime.Parse("2000-01-01 0:00:00");
		
		Application.targetFrameRate = 30;
		Tracker.trackPageView( Application.loadedLevelName );

		scrollLimited = true;

		scrollRect2_exists = false;

		// Placeholder press area in the bottom-left corner until startScroll sets the real one.
		scrollRectMouse = new Rect(0, 0, 10, 10);

		scrollRect = new Rect(0, 0, Screenwidth, Screenheight);
		
		scrollposition = new Vector2(0,0);

		scrollStyle = new GUIStyle();
		
		loadSkin();
		
		footerBar.setTexture( 1 );
		
		float w = Screenwidth;

		// Background height keeps the texture's aspect at full screen width; y0 is the vertical
		// margin, negative when the image is taller than the screen.
		float h = w * textfondo.height / textfondo.width;
			
		float y0 = (Screenheight - h) / 2;
			
		bgRect = new Rect(0, y0, w, h);

		fullRect = new Rect(0, 2 * y0, w, h);	

		// Reuses the database GlobalData already holds; otherwise initialises main, opens
		// main.bytes and hands the handle to GlobalData.
		if( database == null ) {
			
			if( GlobalData.database != null )
				database = GlobalData.database;
			else {
			
				SqliteDatabase.initializeDB("main");
	
				database = new SqliteDatabase();

				database.Open("main.bytes");
			
				GlobalData.database = database;
			}
						
		}
		
		// Title defaults; a CustomStart that assigns title turns hasTitle on through the check
		// after it.
		title_anim = false;
		
		hasTitle = false;
		
		hasTitle2 = true;
		
		// Recreated in every scene, undoing any setBallButton change from the previous one.
		botNext = new GUIObject("", TextAnchor.LowerRight, 15, 10, default_skin.GetStyle("nextbutton") );
		
		// Derived scenes configure themselves here, after the shared setup and before hasTitle is
		// derived.
		CustomStart();
		
		if( title != null )
			hasTitle = true;
		
		updateGoldenBalls();
		
		// Fades the scene in: iTween calls alphaUpdate with values from 0 to 1 over one second.
		iTween.ValueTo( gameObject, new Hashtable() { 
				{ "from", 0.0f }, 
				{ "to", 1.0f },
				{ "onupdate", "alphaUpdate" },
				{ "time", 1 },
				{ "easetype", "easeOutCubic" }
		    } );
		
		Banners.hideAd();

		startTime = Time.realtimeSinceStartup;
		// Random.Range with int bounds excludes the maximum, so the result is a valid index; with
		// no games left the first hint is forced.
		int hint = UnityEngine.Random.Range(0,loadingHints.Length);
		
		if( GlobalData.getCurrentGamesLeft() == 0 ) hint = 0;
		
		hintLabel.text = LocaleManager.getLiteral(loadingHints[hint]);
		
		// Opens the missions panel at once if completed missions are waiting to be shown.
		if( Missions.misiones_cumplidas.Count > 0 ) mission_menu.setShow(true); 
		
		updateUserBarName();
		
		InterstialManager.showInterstitial(InterstialManager.KeyPoint.OnShowScene);
		
		// Looks the tutorial up by runtime class name, so each derived scene gets its own; the
		// first entry is shown now and OnGUI chains the rest.
		tutorialData = TutorialBeginner.getCurrentTutorial( this.GetType().Name );
		tutorial_current_label = 0;
		
		if( tutorialData != null ){
			setTutorialText( LocaleManager.getLiteral( tutorialData[0].label ) );
			setTutorialFlechaAutonoma( tutorialData[0].x_flecha, tutorialData[0].y_flecha, tutorialData[0].anchor );
		}
	}

	/// <summary>
	/// Called by Update when the Android back key is released; empty here.
	/// </summary>
	public virtual void goBack() {
		
	}
	
	/// <summary>
	/// Per-frame input: Android back key, drag scrolling with momentum and page snapping, the
	/// CustomUpdate hook, then the missions panel in footer scenes.
	/// </summary>
	public virtual void Update()
	{	
		if( Application.platform == RuntimePlatform.Android ) {
			if( Input.GetKeyUp(KeyCode.Escape) ) goBack();
		}
		
		if( has_scrolling ) {
			// A press starts a drag only inside scrollRectMouse, which is in Input coordinates
			// like mousePosition.
			if (Input.GetMouseButtonDown(0) && scrollRectMouse.Contains(Input.mousePosition) )
			{
				scrolling = true;
				scrollStart = Input.mousePosition.x;
				
				MyUnitySingleton.stopScrollChanged();
			}
			
			if ( scrolling ) {
				
				scrollDist = Mathf.Abs( Input.mousePosition.x - scrollStart );
				if (Input.GetMouseButton(0)) {
					float lastc = scrollCurrent;
					// scrollCurrent is the distance from the press point, not a per-frame step;
					// the velocity is its change over this frame's time.
					scrollCurrent = Input.mousePosition.x - scrollStart;
					scroll_speed = (scrollCurrent - lastc) / Time.deltaTime;
				} else {
					// On release the drag distance is folded into scrollOffset so the content
					// stays where it was let go.
					scrolling = false;
					scrollOffset += scrollCurrent;
					scrollCurrent = 0;
				}
			} else {
				scrollDist = 0;
				// Nearest page as a non-positive index: with 300-unit pages at xp 1, an offset of
				// -650 gives round(-2.17) = -2.
				float cw = Mathf.Round(scrollOffset / (scrollWidth * xp));
	
				// Limited Check
				if( scrollLimited ) {
					// Left Check
					if( cw > -scrollLimitLeft ) {
						cw = -scrollLimitLeft;
						scroll_speed = 0;
						
						MyUnitySingleton.playStopScroll();
					}
					
					// Right Check
					if( cw < -(scrollCount - 1 - scrollLimitRight) ) {
						cw = -(scrollCount - 1 - scrollLimitRight);
						scroll_speed = 0;
						
						MyUnitySingleton.playStopScroll();
					}
				}
				
				// Momentum phase: above 100 * xp pixels per second the speed loses 10 percent per
				// frame and keeps moving the offset.
				if (Mathf.Abs(scroll_speed) > 100 * xp) {
					scroll_speed *= 0.9f;
					scrollOffset += scroll_speed * Time.deltaTime;
				} 
				else {
					scroll_speed = 0;
					lastCw = cw;
					scrollCurrentSelection = (int)cw;
					// Snap phase: the offset eases toward the page's position by 5 *
					// Time.deltaTime of the remaining gap, a sixth per frame at 30 frames per
					// second, and stops once within one pixel.
					scrollDest = cw * ( scrollWidth * xp ) + scrollOffsetDiff * xp;
					if( Mathf.Abs(scrollDest - scrollOffset) > 1 ) scrollOffset += Time.deltaTime * 50 * (scrollDest - scrollOffset) / 10;
					
					MyUnitySingleton.playStopScroll();
				}
			}
		}
		
		CustomUpdate();

		// Footer scenes turn a skip request from the missions panel into the golden-ball popup
		// here, outside OnGUI, and advance the panel's animations.
		if (hasFooter) {
			
			if( solveSkipLevel ) {
				
				popupBalones( balonesSkipLevel, "skip_mission", indexSkipLevel );
				
				solveSkipLevel = false;
			}

			mission_menu.update();
		}
	}
	
	/// <summary>
	/// Opens the scroll view; call it from OnGUI and close it with endScroll. The first call of a
	/// scene builds the input area, flipping y into Input coordinates, and the content rect. The
	/// position centres the current page: with offset 0, a 1280-pixel screen and a 400-pixel page
	/// it is -(640 - 200) + 1000 = 560, the 1000 matching the content's left margin.
	/// </summary>
	public virtual void startScroll()
	{
		if( !scrollRect2_exists ) {
			
			scrollRectMouse = new Rect(scrollRect.xMin, (Screenheight - scrollRect.yMax), scrollRect.width, scrollRect.height);
			
			scrollRect2 = new Rect(-1000, 0, scrollCount * scrollWidth * xp + 2000, scrollRect.height);
			
			scrollRect2_exists = true;

			scrollposition.x = -(scrollOffset + scrollCurrent + Screenwidth / 2 - scrollWidth * xp / 2 ) + 1000;
			
			initscrollposition = scrollposition.x; 
		}
		
		scrollposition.x = -(scrollOffset + scrollCurrent + Screenwidth / 2 - scrollWidth * xp / 2 ) + 1000;
		
		GUI.BeginScrollView(scrollRect, scrollposition, scrollRect2, scrollStyle, scrollStyle);
        
	}
	
	public virtual void endScroll()
	{
		GUI.EndScrollView();
	}

	/// <summary>
	/// Text field for touch screens: an invisible button opens the system keyboard, the text comes
	/// back from the keyboard on each pass while this field owns it, and a label draws it with a
	/// blinking cursor. The caller must store the returned string, and numfield must differ between
	/// fields on screen because ownership is tracked by that number.
	/// </summary>
	public static string InputText( string text, bool is_password, Rect rect, int numfield, string default_text ) {

		if( !TouchScreenKeyboard.visible ) fieldSelected = -1;

		// Zero alpha keeps the button invisible but clickable.
		GUI.contentColor = new Color(GUI.contentColor.r,GUI.contentColor.g,GUI.contentColor.b,0);
		GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b,0);

		if ( keyboard != null && fieldSelected == numfield ) 
			text = keyboard.text;

		if(GUI.Button(rect,string.Empty,"textfield") ) {
			
			// When another field owned the keyboard, a text equal to default_text is cleared and
			// the result is written into the open keyboard before a new one is opened.
			if( (fieldSelected != -1) && (fieldSelected != numfield) )	{
				if( text == default_text ) 
					text = string.Empty;
				keyboard.text = text;
			}
		
			keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false, is_password );
			fieldSelected = numfield;
		}

		GUI.contentColor = new Color(GUI.contentColor.r,GUI.contentColor.g,GUI.contentColor.b,1);
		GUI.backgroundColor = new Color(GUI.backgroundColor.r,GUI.backgroundColor.g,GUI.backgroundColor.b,1);

		// Cursor blink: the count of quarter seconds modulo 2 flips every 0.25 seconds.
		int i = (int)(Time.realtimeSinceStartup * 4);
		i %= 2;

		string cursor = string.Empty;
		if( fieldSelected == numfield && i != 0 ) cursor = "|";

		// Passwords show one asterisk per character.
		if( is_password )
			GUI.Label(rect,new string('*', text.Length) + cursor,"textfield");
		else
			GUI.Label(rect,text + cursor,"textfield");
			
		return text;
	}
	
	/// <summary>
	/// Draw pipeline of every scene, run for each GUI event: fade and skin, background and corners,
	/// the CustomGUI hook, the header, then either the loading screen or the footer with the
	/// missions panel, CustomPostGUI, the golden-ball popup, the tutorial layer and the home popup,
	/// in that order so later layers land on top.
	/// </summary>
	public virtual void OnGUI()
	{
		if( has_home_button )
		if( botHome.button() )
		{
			// Going home sets the world map state before jumping to the main menu.
			GlobalData.state = GameState.WORLD_MAP;
			
			jumpScene("main_menu");
			
			botHomePopup_visible = false;
		}

		updateGoldenBallsAward();
	
		diffTime = Time.realtimeSinceStartup - startTime;
		
		GUI.skin = default_skin;
    	
		GUI.depth = (int) gui_depth;
		
		Color c = GUI.color;
		
		c.a = alpha;
		
		GUI.color = c;

		// While an overlay is open, widgets drawn after this are inert; each overlay turns
		// GUI.enabled back on just before drawing itself.
		if( mission_menu.show || show_popGoldenBalls || botHomePopup_visible ) GUI.enabled = false;
		
		if( has_bg ) {
			showBG();
            
            fillFondoBlanco();
		}

		if( has_corners ) {
			
			cornerTop.draw();
			
			cornerBottom.draw();
			
		}
		
		CustomGUI();
        
		// Always Alpha
		c = GUI.color;
		c.a = alpha;
		GUI.color = c;
        
		if( hasTitle )
		{
			// The reward toast and header are drawn fully opaque, ignoring the scene fade.
			int TITLE_GB_DEPTH = 1;
			c = GUI.color;
			c.a = TITLE_GB_DEPTH;
			GUI.color = c;
			gb_rewards_menu.draw();
			
			int TITLE_DEPTH = 1;
			c = GUI.color;
			c.a = TITLE_DEPTH;
			GUI.color = c;
			
			headerBar1.draw();
			
			if( hasTitle2 )
			{
				headerBar1b.draw();
				
				if( userBarName.button() )
				{
					// Career options is told which scene to return to.
					CareerOptions.next_jump=Application.loadedLevelName;
					jumpScene("career_options");
				}
				
				userBarSeparator1.draw();
				
				// The rank label opens the missions panel.
				if( userBarMoney.button() ) mission_menu.setShow(true);
				
				userBarSeparator2.draw();
				
				// The golden-ball counter opens the store on its default tab, except from the
				// store itself.
				if( userBarGoldenBallIcon.button()) if(!Application.loadedLevelName.Equals("store")) {
					Store.selected_sub_type = 0;
					Store.selected_type = 0;
					Store.default_selected_type = 0;
					lastSceneStore = Application.loadedLevelName;
					jumpScene("store");
				}
				
				userBarGoldenBall.draw();
			}
			
			GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
			
			// The title starts 2 percent of the header width in when there is no home button and
			// 7.8 percent otherwise, about 100 pixels on a 1280-pixel header.
			GuiStaticFunctions.showLabel( headerBar1.rect.x + headerBar1.rect.width * (!has_home_button ? 0.02f:0.078f), headerBar1.rect.y, headerBar1.rect.width, headerBar1.rect.height, 30, title, true, GuiStaticFunctions.style_30);
            
            if (escudo_title != null)
                escudo_title.drawShrink( 30 );
		}
		
		//DRAW HOME BUTTON
		if( has_home_button ) if( botHome.button() ) botHomePopup_visible = true;
		
		if( jumpingScene || forceLoading ) {
			
			showLoading();
			
			// The loading screen is drawn first so it is on screen when the load is requested.
			if( jumpingScene ) jumpSceneComplete();
			
		}
		else
		{
			if (hasFooter) {
				// BARRA OVERLAY FOOTER
				float edgeDuration = 0.6f;
				// Overlay fade for the missions panel, timed from its last toggle: alphaDiff runs
				// from 0 to 1 over 0.6 seconds, the black overlay reaching 0.7 alpha while the
				// panel is open and falling back to 0 after it closes. alphaDiff is clamped to 1,
				// so this block runs on every pass.
				float alphaDiff = Time.time - mission_menu.time_show;
				if( !(alphaDiff <= edgeDuration) ) alphaDiff = edgeDuration;
				alphaDiff /= edgeDuration;
				
				if( mission_menu.show || (alphaDiff <= 1) ) {
					
					GUI.enabled = true;

					Color oldcolor = GUI.color;
					GUI.color = Color.black;
					if( !mission_menu.show )
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, (float) (0.7 * (1.0 - alphaDiff)));
					else
						GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b, (float) (0.7 * alphaDiff));
					
					GUI.DrawTexture( fullWindowRect, textoverlay );
					
					GUI.color = oldcolor;
				}
				
				// With the golden-ball popup open, the panel and footer are drawn disabled.
				if( show_popGoldenBalls ) GUI.enabled = false;
				
				mission_menu.draw();
				
				footerBar.drawWithState();
			}
			
			// Scene content that must sit above the footer but below the popups goes in this hook.
			CustomPostGUI();
			
			// The golden-ball popup is drawn only when neither the home popup nor a tutorial step
			// is on top.
			if( !botHomePopup_visible )
			if( !tutorial_state.is_tutorial_top )
			if( show_popGoldenBalls ) {

				GUI.enabled = true;
				
				popGoldenBalls.draw();

				if( popGoldenBalls.buttonOK() ) {

					show_popGoldenBalls = false;
					
					// With enough balls they are charged under the referer label and
					// balonesCallback completes the action; otherwise the player is sent to the
					// store without changing previous_scene.
					if( GlobalData.golden_balls >= cant_popGoldenBalls ) {
						substractGoldenBalls( cant_popGoldenBalls, referer_popGoldenBalls );
						balonesCallback();
						show_popGoldenBalls = false;
						referer_popGoldenBalls = string.Empty;
					} else {
						Store.selected_type = 0;
						Store.prev_scene = "competition_menu";
						jumpScene("store",true);
					}
				}
				if( popGoldenBalls.buttonNO() ) {
					show_popGoldenBalls = false;
					referer_popGoldenBalls = string.Empty;
				}
			}

			// Tutorial drawer
			if( tutorialData != null )
			if( !botHomePopup_visible )
			if( tutorial_state.is_tutorial_top )
			if( tutorial_state.draw_flecha || tutorial_state.flecha_autonoma ) {
				
				// The tutorial layer needs tutorial data, no home popup, a step on top and an
				// arrow request. A free-standing arrow sits 1.1 arrow heights above its point and
				// bobs by 10 * yp pixels with a period of about 0.63 seconds.
				if( tutorial_state.flecha_autonoma ) {
					flecha_tutorial.rect.x = tutorial_state.flecha_x - flecha_tutorial.rect.width / 2;
					flecha_tutorial.rect.y = tutorial_state.flecha_y - flecha_tutorial.rect.height * 1.1f - 10 * yp * Mathf.Sin( Time.time * 10);
				}
				
				flecha_tutorial.draw();
				
				if( showing_tutorial_text ) {
					GUI.depth = 0;
					
					float textTime = Time.time - time_tutorial_text;
		
					// Reading time is 0.07 seconds per character, 3.5 seconds for a 50-character
					// caption; then the hide phase starts and the clock restarts so the fade-out
					// is timed from now.
					if( !hiding_tutorial_text && !(textTime <= 0.07f * tutorial_text_tut.Length) ) {
						time_tutorial_text = Time.time;
						hiding_tutorial_text = true;
						textTime = Time.time - time_tutorial_text;
					}
					
					// textTime becomes a 0 to 1 fade over one second, reversed while hiding.
					float duration = 1.0f;
					if( !(textTime <= duration) ) textTime = duration;
					textTime /= duration;
					
					if( hiding_tutorial_text ) {
						
						textTime = 1.0f - textTime;
						
						// The clamp makes textTime exactly 0 at the end of the fade-out; then
						// setTutorialText starts the next entry and clears hiding, or the caption
						// ends after the last one.
						if( textTime == 0 ) {
							if( tutorialData.Length > tutorial_current_label + 1 ) {		
								tutorial_current_label++;
								setTutorialText( LocaleManager.getLiteral( tutorialData[tutorial_current_label].label ) );
								setTutorialFlechaAutonoma( tutorialData[tutorial_current_label].x_flecha, tutorialData[tutorial_current_label].y_flecha, tutorialData[tutorial_current_label].anchor );
							} else 
								showing_tutorial_text = false;
						}
					}
					
					// && binds tighter than ||: the avatar and its bar stay fully opaque between
					// captions and for every caption after the first, and fade with the text only
					// as the first caption appears and as a one-entry tutorial ends.
					if( hiding_tutorial_text && tutorialData.Length > tutorial_current_label + 1 || tutorial_current_label > 0 ) {
						sombra_tutorial.alpha = 1;
						entrenador_tutorial.alpha = 1;
					} else {
						sombra_tutorial.alpha = textTime;
						entrenador_tutorial.alpha = textTime;
					}
					
					sombra_tutorial.drawShrink(-100);
					
					entrenador_tutorial.draw();
					
					float oldalpha = GUI.color.a;
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, textTime);
					
					GuiStaticFunctions.default_color = Color.white;
					// The caption band fills the bottom 90 reference units of the screen.
					GuiStaticFunctions.showLabel( 0, Screenheight - 90 * yp, Screenwidth, 90 * yp, 28, tutorial_text_tut, false, GuiStaticFunctions.style_30 );
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
					
					GUI.depth = (int) gui_depth;						
				}
			}


			// The home confirmation is drawn last, on top of everything, with the GUI enabled for
			// its buttons.
			if( botHomePopup_visible ) {

				GUI.enabled = true;
				
				botHomePopup.draw();
				
				if( botHomePopup.buttonOK() ) {
					GlobalData.state = GameState.WORLD_MAP;
				
					jumpScene("main_menu");
					
					botHomePopup_visible = false;
				}
				
				if( botHomePopup.buttonNO() ) botHomePopup_visible = false;
			}
		}
		
	}
	
	/// <summary>
	/// Loading screen: forces full opacity so the fade does not affect it, then draws the overlay,
	/// background, corners, hint bar, the hint picked in Start and the loading label.
	/// </summary>
	public virtual void showLoading() {
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		
		GUI.DrawTexture( fullWindowRect, textoverlay );

		showBG();
		
		cornerTop.draw();
		cornerBottom.draw();
		
		hintBG.draw();
		
		hintLabel.draw();
		
		loadingLabel.draw();
	}
	
	public virtual void showLoadingHint() {
		
	}
		
	/// <summary>
	/// Hooks for derived scenes: CustomStart runs inside Start after the shared setup, CustomUpdate
	/// in Update after scrolling, CustomGUI in OnGUI between the background and the header, and
	/// CustomPostGUI after the footer, below the popups.
	/// </summary>
	public virtual void CustomStart() {
		
	}
	
	public virtual void CustomUpdate() {
		
	}
	
	public virtual void CustomGUI() {
		
	}
	
	public virtual void CustomPostGUI() {
		
	}
	
	public static Rect getRectText( Texture tex, TextAnchor anchor ) {
		return getRectText( tex, anchor, 0, 0 );
	}
	
	/// <summary>
	/// Rectangle sized to the texture scaled by xp and yp, or 350 by 40 reference units without a
	/// texture, placed by getRectSize.
	/// </summary>
	public static Rect getRectText( Texture tex, TextAnchor anchor, float offsetx, float offsety ) {
		float w = 0;
		float h = 0;
		
		if( tex == null ) {
			w = 350 * xp;
			h = 40 * yp;
		} else {
			w = tex.width * xp;
			h = tex.height * yp;
		}
		
		return getRectSize(anchor,offsetx,offsety,w,h);
	}
	
	/// <summary>
	/// Rectangle with a forced width in reference units and the height that keeps the texture's
	/// aspect: forced width 960 with a 1024x64 texture at xp 1.333 gives 1280 by 80 pixels. Without
	/// a texture it is a square of forced_width units.
	/// </summary>
	public static Rect getRectTextForced( Texture tex, TextAnchor anchor, float offsetx, float offsety, float forced_width ) {
		float w = 0;
		float h = 0;
		
		if( tex == null ) {
			w = forced_width * xp;
			h = forced_width * yp;
		} else {
			w = forced_width * xp;
			h = w * tex.height / tex.width;
		}
		
		return getRectSize(anchor,offsetx,offsety,w,h);
	}
	
	/// <summary>
	/// Places a w by h pixel rectangle against an anchor. Offsets are reference units scaled by xp
	/// and yp and measured inward from the anchored edge: on the Lower and Right sides they push up
	/// and left, on Upper and Left down and right, and for Center and Middle they add to the
	/// centred position. LowerRight, 100 by 50, offsets 15 and 10 at 1280x720 and xp 1.333 gives x
	/// 1160 and y about 656.7.
	/// </summary>
	public static Rect getRectSize( TextAnchor anchor, float offsetx, float offsety, 
						            float w, float h ) {
		
		Rect r = new Rect();
		
		float xpos = 0;
		
		float ypos = 0;
		
		switch( anchor ){
			case TextAnchor.LowerCenter: 
				xpos = (Screenwidth / 2) - (w / 2) + offsetx * xp;
				ypos = Screenheight - h - offsety * yp;
				break;
			case TextAnchor.LowerLeft: 
				xpos = offsetx * xp;
				ypos = Screenheight - h - offsety * yp;
				break;
			case TextAnchor.LowerRight: 
				xpos = Screenwidth - w - offsetx * xp;
				ypos = Screenheight - h - offsety * yp;
				break;
			
			case TextAnchor.MiddleCenter: 
				xpos = (Screenwidth / 2) - (w / 2) + offsetx * xp;
				ypos = (Screenheight / 2) - h/2 + offsety * yp;
				break;
			case TextAnchor.MiddleLeft: 
				xpos = offsetx * xp;
				ypos = (Screenheight / 2) - h/2 + offsety * yp;
				break;
			case TextAnchor.MiddleRight: 
				xpos = Screenwidth - w - offsetx * xp;
				ypos = (Screenheight / 2) - h/2 + offsety * yp;
				break;
			
			case TextAnchor.UpperCenter: 
				xpos = (Screenwidth / 2) - (w / 2) + offsetx * xp;
				ypos = offsety * yp;
				break;
			case TextAnchor.UpperLeft: 
				xpos = offsetx * xp;
				ypos = offsety * yp;
				break;
			case TextAnchor.UpperRight: 
				xpos = Screenwidth - w - offsetx * xp;
				ypos = offsety * yp;
				break;
		}
		
		r = new Rect( xpos, ypos, w, h );
		
		return r;
	}
	
	/// <summary>
	/// iTween onupdate target: applies each intermediate rect to botPrev or botNext according to
	/// anim_button_name.
	/// </summary>
	public virtual void buttonUpdate( Rect r ) {
		anim_button_rect = r;
		
		if(anim_button_name == "prev" ) botPrev.rect = r;
		else if(anim_button_name == "next" ) botNext.rect = r;
	}
	
	/// <summary>
	/// Button pulse: grows the rect by 15 reference units on every side over 0.2 seconds, then
	/// buttonFase2 shrinks it back over 0.3 seconds. A 100 by 50 rect at xp 1 grows to 130 by 80,
	/// moved 15 up and left.
	/// </summary>
	public virtual void fireButtonAnim( string bname, Rect initrect ) {
		anim_button_name = bname;
		anim_button_rect = initrect;
		anim_button_init = initrect;
		float margin = 15;
		anim_button_final = new Rect( initrect.xMin - margin*xp, initrect.yMin - margin*yp, initrect.width + 2 * margin * xp, initrect.height + 2 * margin * yp );
			
		iTween.ValueTo( gameObject, new Hashtable() { 
				{ "from", anim_button_init }, 
				{ "to", anim_button_final },
				{ "onupdate", "buttonUpdate" },
				{ "oncomplete", "buttonFase2" },
				{ "time", 0.2f },
				{ "easetype", "easeOutExpo" }
		    } );
			
	}
	
	/// <summary>
	/// Second half of the pulse; buttonComplete then clears the name so buttonUpdate stops moving
	/// the buttons.
	/// </summary>
	public virtual void buttonFase2() {
		
		iTween.ValueTo( gameObject, new Hashtable() { 
				{ "from", anim_button_final }, 
				{ "to", anim_button_init },
				{ "onupdate", "buttonUpdate" },
				{ "oncomplete", "buttonComplete" },
				{ "time", 0.3f },
				{ "easetype", "easeInOutQuad" }
		    } );
		
	}
	
	public virtual void buttonComplete() {
		
		anim_button_name = string.Empty;
		
	}
	
	/// <summary>
	/// Maps a one-letter role code to a localized name; any other code, including null, falls to
	/// Midfielder.
	/// </summary>
	public static string formatPosition( string code ) {
		
		string ret = string.Empty;		
		
		switch( code ) {
		case "G":	ret = "Goalkeeper";	break;
		case "D":	ret = "Defender";	break;
		case "M":ret = "Midfielder";break;
		case "F":	ret = "Forward";	break;
		default:	ret = "Midfielder";	break;
		}
		
		return LocaleManager.getLiteral(ret);
	}
	
	/// <summary>
	/// Scratch rect reused by the pijama helpers.
	/// </summary>
	[NonSerialized] 
	private static Rect pijama_rect;
	
	/// <summary>
	/// Default band colour: black at 10 percent alpha.
	/// </summary>
	public static void drawPijama( float x, float y, float w, float h ) {
		
		Color c = Color.black;
		
		c.a = (0.1f);
		
		drawPijama( x, y, w, h, c );
		
	}
	
	/// <summary>
	/// Tints the overlay texture with col over the rect, then restores GUI.color.
	/// </summary>
	public static void drawPijama( float x, float y, float w, float h, Color col ) {
		
		pijama_rect = new Rect(x,y,w,h);

		Color old_col = GUI.color;
		GUI.color = col;
		
		GUI.DrawTexture(pijama_rect, textoverlay);
		
		GUI.color = old_col;
		
	}
	
	/// <summary>
	/// Invisible button over a band: drawn at zero alpha so only the click remains.
	/// </summary>
	public static bool drawPijamaButton( float x, float y, float w, float h ) {
		
		pijama_rect = new Rect(x,y,w,h);
		
		Color old_col = GUI.color;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0);
		bool res = GUI.Button(pijama_rect, string.Empty);
		GUI.color = old_col;
		
		return res;
		
	}
	
	public static string formatCurrency(string num) {
		
		return "$" + formatNumber(num);
		
	}

	/// <summary>
	/// League rounds are numbered. Cup rounds map 1 or less to groups, 2 to 1/8, 3 to 1/4, 4 to
	/// semifinal, 5 to 50 to final and 51 to 100 to ended; anything above 100 returns null.
	/// </summary>
	public static string getRoundName( int num, bool league ) {
		
		if( league ) return "round " + num;
		
		if( num <= 1 ) return "groups";
		if( num <= 2 ) return "1/8";
		if( num <= 3 ) return "1/4";
		if( num <= 4 ) return "semifinal";
		if( num <= 50 ) return "final";
		if( num <= 100 ) return "ended";
			
		return null;
	}
	
	/// <summary>
	/// Pending golden-ball spend: amount, target object id and whether the popup is open, read by
	/// OnGUI and by GUIPopupIAP.
	/// </summary>
	[NonSerialized] 
	public static int cant_popGoldenBalls;
	
	[NonSerialized] 
	public static int object_popGoldenBalls;
	
	[NonSerialized] 
	public static bool show_popGoldenBalls;
	
	/// <summary>
	/// Asks to confirm spending cant balls on the purpose named by referer for object obj. A zero
	/// cost skips the popup and runs balonesCallback at once; otherwise OnGUI draws the popup and
	/// handles its buttons.
	/// </summary>
	public virtual void popupBalones( int cant, string referer, int obj ) {
		
		cant_popGoldenBalls = cant;
		popGoldenBalls.message = LocaleManager.getLiteral("sure_to_spend_gold","balones",cant+"");
		referer_popGoldenBalls = referer;
		object_popGoldenBalls = obj;
		
		if( cant == 0 ) {
			balonesCallback();
		} else {
			show_popGoldenBalls = true;
		}
		
	}
	
	/// <summary>
	/// Completes a paid action according to referer_popGoldenBalls, after the balls are charged or
	/// straight away for a zero cost; a referer matching no branch does nothing here.
	/// </summary>
	public virtual void balonesCallback() {
		
		if( referer_popGoldenBalls == "select_team" ) { 	// TEAM SELECTION FROM CAREER MODE
				
			// Unlocks the team by storing a flag under its id, then routes by game state.
			// jumpScene only schedules the load, so setting the team after it still happens before
			// the scene changes.
			PlayerPrefs.SetInt("team"+object_popGoldenBalls,1);
			PlayerPrefs.Save();
			
			if( GlobalData.state == GameState.GAME_TEAM_EDIT ) {
				jumpScene("team_edit");
				GlobalData.team1 = Team.loadTeam( database, object_popGoldenBalls );
			} else if( GlobalData.state == GameState.COMPETITION_MENU )	{
				jumpScene("match_options"); 
				GlobalData.currentcompetition.user_team = object_popGoldenBalls;
			}
		} else if( referer_popGoldenBalls == "compra_estrella" ) {	// COMPRA DE ESTRELLA
            
            // Moves the player into the user's team in the current saved game; lineup is set to
            // the number of players that team already has, placing the newcomer after them.
            Player p = Player.loadPlayer( database, object_popGoldenBalls );
            
            p.loadStats( database, GlobalData.currentcompetition.id, 0 );
            
			DataTable cant_de_player = database.ExecuteQuery("select count(*) as cn from players_stats where id_team=" + GlobalData.currentcompetition.user_team + " and id_saved_game=" + GlobalData.currentcompetition.id + ";");
			
			database.ExecuteNonQuery("update players_stats set id_team=" + GlobalData.currentcompetition.user_team +", lineup="+ cant_de_player.Rows[0]["cn"] +" where id=" + p.id + " and id_saved_game="+GlobalData.currentcompetition.id+";");
            
            PlayerCustomization.removeTexturePlayer( p, GlobalData.currentcompetition.id );
		} else if( referer_popGoldenBalls == "skip_mission" ) {	// SKIP MISION
			
			// Re-adds the mission in this slot with its quota raised by one.
			int mission_id = Missions.misiones_actuales[object_popGoldenBalls].id;
			
			// SAVE NEW QUOTA FOR CURRENT MISSION
			Missions.addMission( mission_id, Missions.misiones_actuales[object_popGoldenBalls].quota + 1, true );
		}
	}

	/// <summary>
	/// Formats seconds as [hh:]mm:ss, with hours only from 3600 on: 125 gives 02:05 and 3725 gives
	/// 01:02:05. Integer division happens before FloorToInt, so the floors change nothing.
	/// </summary>
	public virtual string formatTime( int seconds ) {

		string ret = string.Empty;
		
		int hour = Mathf.FloorToInt( seconds / 3600 );
		if( hour < 1 )
			ret += string.Empty;
		else if( hour < 10 )
			ret += "0" + hour + ":";
		else
			ret += hour + ":";

		int min = Mathf.FloorToInt( seconds / 60 ) % 60;
		if( min < 10 )
			ret += "0" + min;
		else
			ret += min;

		int sec = seconds % 60;
		if( sec < 10 )
			ret += ":0" + sec;
		else
			ret += ":" + sec;

		return ret;
	}

	// Sin extra_title
	public virtual DefaultGUI.GUIPopupIAP popupBalonesRich( float quant, string text, int object_id, string type, string image, bool op ) {
		
		return popupBalonesRich( quant, text, object_id, type, image, string.Empty, op );
		
	}
	
	// Con extra_title
	public virtual DefaultGUI.GUIPopupIAP popupBalonesRich( float quant, string text, int object_id, string type, string image, string extra_title, bool op ) {
		// The title is extra_title when given, else the text key; the description key is text plus
		// _desc.
		string tit = ( extra_title == string.Empty ) ? text : extra_title ;
		
		GUIPopupIAP ret = new GUIPopupIAP( this, LocaleManager.getLiteral(tit), LocaleManager.getLiteral(text + "_desc"), quant + string.Empty, type, image, op );
		
		ret.visible = true;
		
		// Records text as the referer along with the object and amount, so the popup's purchase
		// button charges and dispatches through balonesCallback for this item. The popup is
		// returned already visible; the caller keeps it and draws it on each pass.
		referer_popGoldenBalls = text;
		object_popGoldenBalls = object_id;
		
		cant_popGoldenBalls = (int)quant;
		
		return ret;
	}
	
	/// <summary>
	/// Same popup with the second option, which turns cancel into a watch-video button and adds a
	/// close button.
	/// </summary>
	public virtual DefaultGUI.GUIPopupIAP popupVolverTirarRuleta( float quant, string text, int object_id, string type, string image) {
		return popupBalonesRich(quant, text, object_id, type, image, string.Empty, true);
	}

	/// <summary>
	/// Shows the reward toast, which also credits the balls; the tracker label is event_reward
	/// followed by _ and the amount.
	/// </summary>
	public virtual void PayGoldenFromEvents( int quant ) {
		
		gb_rewards_menu.showBalones( quant, "event_reward", "_" + quant );
		
	}

	[System.Serializable]
	public partial class GUIObject
	{
		/// <summary>
		/// GUIObject is a widget with a pixel rect, a texture and a GUIStyle, drawn as an image,
		/// label or button at its own alpha. tx is the texture drawn; for style-based objects it is
		/// the style's normal background.
		/// </summary>
		public Texture tx;
		
		public Texture tx2;
		
		public Rect rect;
		
		public GUIStyle st;
		
		public string tx_path = string.Empty;
		
		/// <summary>
		/// 1 selects tx for drawWithState and setTexture; any other value selects tx2.
		/// </summary>
		public int state = 1;
		
		/// <summary>
		/// Button caption; cleared for texture-only objects.
		/// </summary>
		public string label;
		
		public Rect rect_shrink;
		
		/// <summary>
		/// Construction offsets in reference units, kept for the animAppear methods.
		/// </summary>
		public float offx;
		
		public float offy;

		/// <summary>
		/// At 0 or below most draw calls do nothing and the button methods return false.
		/// </summary>
		public float alpha = 1;
		
		private Rect renderRect;
		
		public bool is_tutorial = false;
		
		/// <summary>
		/// Copied from DefaultGUI.tutorial_state at construction, so objects built before Awake
		/// hold null.
		/// </summary>
		private TutorialState tutorial_state;
		
		/// <summary>
		/// When false, a click plays no click sound.
		/// </summary>
		public bool has_audio = true;
		
		/// <summary>
		/// Box of width by height reference units showing one of two plain textures, chosen by big.
		/// </summary>
		public GUIObject( TextAnchor anchor, float offsetx, float offsety, float width, float height, bool big ) {
			
			tutorial_state = DefaultGUI.tutorial_state;
			
			st = new GUIStyle();
			
			rect = DefaultGUI.getRectSize(anchor,offsetx,offsety,width * DefaultGUI.xp, height * DefaultGUI.yp );
			
			offx = offsetx;
			
			offy = offsety;
			
			if( big ) {
				
				tx_path = "newGUI/renderTextBig";

				tx = (Texture) Resources.Load( tx_path );                
				
			}
			else {
				
				tx_path = "newGUI/renderText";
				
				tx = (Texture) Resources.Load( tx_path );
				
			}
			
			renderRect = new Rect(0, 0, tx.width, tx.height);
			
			rect_shrink = new Rect(0, 0, 0, 0);

		}
		
		/// <summary>
		/// Same, but big loads the texture at rend_tex.
		/// </summary>
		public GUIObject( TextAnchor anchor, float offsetx, float offsety, float width, float height, bool big, string rend_tex ) {
			
			tutorial_state = DefaultGUI.tutorial_state;
			
			st = new GUIStyle();
			
			rect = DefaultGUI.getRectSize(anchor,offsetx,offsety,width * DefaultGUI.xp, height* DefaultGUI.yp);
			
			offx = offsetx;
			offy = offsety;
                           
			if( big ) {
				
				tx_path = rend_tex;
				
				tx = (Texture) Resources.Load( tx_path );
				
			}
			else {
				
				tx_path = "newGUI/renderText";
				
				tx = (Texture) Resources.Load( tx_path );
				
			}

			renderRect = new Rect(0, 0, tx.width, tx.height);
			
			rect_shrink = new Rect(0, 0, 0, 0);
			
		}

        public GUIObject( string tname, TextAnchor anchor, float offsetx, float offsety, GUIStyle style ) {
			
            createObject(tname, anchor, offsetx, offsety, style, 0);
            
		}
		
		public GUIObject( string tname, TextAnchor anchor, float offsetx, float offsety, GUIStyle style, float forced_width ) {
			
			createObject(tname, anchor, offsetx, offsety, style,forced_width);
			
		}
        
        /// <summary>
        /// These bodies are empty, so every field keeps its default, tutorial_state included;
        /// GUILabel chains to them and sets rect itself.
        /// </summary>
        public GUIObject( string t, string s, float x, float y, float w, float h ) {
			
		}
		
		public GUIObject( string t, string s, float x, float y, float w, float h, float forcew, float forceh ) {
			
		}

		public GUIObject( TextAnchor anchor, string t, string s, float x, float y, float w, float h ) {
			
		}
		
		/// <summary>
		/// With no style, the tname texture is loaded and wrapped in a new style and the label is
		/// cleared. With a style, the texture is the style's background and tname stays as the
		/// button caption, as for the popups' YES and NO buttons. GUIStyle is a class, so a skin
		/// style is shared, not copied: changes through st, like the soundbutton swap below, reach
		/// every user of that skin style.
		/// </summary>
		public virtual void createObject(string tname, TextAnchor anchor, float offsetx, float offsety, GUIStyle style, float forced_width) {
			tutorial_state = DefaultGUI.tutorial_state;

			label = tname;

            if (style == null) {

                tx_path = tname;
				
				tx = (Texture) Resources.Load( tx_path );

                label = string.Empty;
				
				st = new GUIStyle();
				
				st.normal.background = (Texture2D) tx;
                
			}
			else {
				
				st = style;
				
				tx = style.normal.background;
				
			}
			
			if( forced_width > 0 )
				rect = DefaultGUI.getRectTextForced(tx,anchor,offsetx,offsety, forced_width);
			else
				rect = DefaultGUI.getRectText(tx,anchor,offsetx,offsety);
			
			
			offx = offsetx;
			
			offy = offsety;
			
			// Change skin style
			if( st.name == "soundbutton" ) {
				
				tx_path = "newGUI/boton_sound";
				
				tx = (Texture) Resources.Load( tx_path );
				
				st.normal.background = (Texture2D) tx;
				st.hover.background = (Texture2D) tx;
				st.active.background = (Texture2D) tx;
				st.focused.background = (Texture2D) tx;
				
			}
			
		}

        public virtual void setTutorial( bool tut, TutorialState tutstat ) {
			setTutorial( tut, tutstat, 0, 0 );
		}
		
		/// <summary>
		/// Marks this object as the tutorial target: centres the shared arrow over it plus offx and
		/// stores the offsets, flecha_y being added to the arrow's y by button. Clearing
		/// flecha_autonoma stops OnGUI from placing the arrow itself.
		/// </summary>
		public virtual void setTutorial( bool tut, TutorialState tutstat, float offx, float offy ) {
			
			is_tutorial = tut;
			
			if( is_tutorial ){
				tutorial_state = tutstat;
				
				DefaultGUI.flecha_tutorial.rect.x = (rect.xMin + rect.xMax) / 2 - DefaultGUI.flecha_tutorial.rect.width / 2 + offx;
				
				tutorial_state.is_tutorial_top = true;
				
				tutorial_state.flecha_autonoma = false;
				tutorial_state.flecha_x = offx;
				tutorial_state.flecha_y = offy;
			}
		}
		
		/// <summary>
		/// Replaces the texture and the normal background; tex must be a Texture2D or null, or the
		/// cast throws.
		/// </summary>
		public virtual void setTexture1( Texture tex ) {
			tx = tex;
			st.normal.background = (Texture2D) tx;
		}
		
		/// <summary>
		/// Loads the alternate texture and resyncs tx with the current background.
		/// </summary>
		public virtual void loadTexture2(string tname) {
			tx2 = (Texture) Resources.Load( tname );
			tx = st.normal.background;
		}
		
		/// <summary>
		/// Sets all four style states so hover, press and focus show the same texture.
		/// </summary>
		public virtual void setTexture( int i ) {
			if( i == 1 ) {
				st.normal.background = (Texture2D) tx;
				st.hover.background = (Texture2D) tx;
				st.active.background = (Texture2D) tx;
				st.focused.background = (Texture2D) tx;
			} else {
				st.normal.background = (Texture2D) tx2;
				st.hover.background = (Texture2D) tx2;
				st.active.background = (Texture2D) tx2;
				st.focused.background = (Texture2D) tx2;
			}
			state = i;
		}
		
		
		/// <summary>
		/// Stretches the texture over the rect without keeping its aspect, at the object's alpha.
		/// </summary>
		public virtual void drawFill() {
			
			if( alpha <= 0 ) return;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.DrawTexture(rect,tx);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
		}
		
		/// <summary>
		/// Draws stretched, then a button over it. The press tint comes from a hit test in Input
		/// coordinates with y flipped by Screenheight, so it ignores any GUI.matrix in effect; r, g
		/// and b at 0.78 darken the button while held.
		/// </summary>
		public virtual bool drawFillButton() {
            drawFill();

			Color oldcolor = GUI.color;
			
			if (Input.GetMouseButton(0))
					if( Input.mousePosition.x > rect.x )
						if( Input.mousePosition.x < (rect.x + rect.width) )
							if( (Screenheight - Input.mousePosition.y) > rect.y )
								if( (Screenheight - Input.mousePosition.y) < (rect.y + rect.height) ) {
									GUI.color = new Color(0.78f, GUI.color.g, GUI.color.b, GUI.color.a);
									GUI.color = new Color(GUI.color.r, 0.78f, GUI.color.b, GUI.color.a);
									GUI.color = new Color(GUI.color.r, GUI.color.g, 0.78f, GUI.color.a);
								}
			
			bool done = GUI.Button(rect,string.Empty,st);

			GUI.color = oldcolor;
			
			return done;
		}
		
		/// <summary>
		/// Insets the rect by marg reference units at left and top and scales both sides by the
		/// width's factor: a 200 by 100 rect with marg 10 at xp 1 becomes 180 by 90 starting 10 in,
		/// so its bottom edge stays put. A negative marg grows it.
		/// </summary>
		public virtual void drawFillShrink( float marg ) {
			
			if( alpha <= 0 ) return;
			
			float shrin = (rect.width - 2 * marg * xp) / rect.width;
			
			rect_shrink.xMin = rect.xMin + marg * xp;
			rect_shrink.yMin = rect.yMin + marg * yp;
			rect_shrink.width = rect.width * shrin;
			rect_shrink.height = rect.height * shrin;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.DrawTexture(rect_shrink,tx);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
			
		}
		
		/// <summary>
		/// Draws the texture fitted inside the rect, keeping its aspect ratio.
		/// </summary>
		public virtual void draw() {
			
			if( alpha <= 0 ) return;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.DrawTexture(rect,tx,ScaleMode.ScaleToFit);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
		}
		
		/// <summary>
		/// Draws the texture tinted black at the object's alpha, then restores the previous colour.
		/// </summary>
		public virtual void drawShadow() {
			
			float oldalpha = GUI.color.a;			
			float r = GUI.color.r;
			float g = GUI.color.g;
			float b = GUI.color.b;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.color = new Color(0, GUI.color.g, GUI.color.b, GUI.color.a);
			GUI.color = new Color(GUI.color.r, 0, GUI.color.b, GUI.color.a);
			GUI.color = new Color(GUI.color.r, GUI.color.g, 0, GUI.color.a);
			
			GUI.DrawTexture(rect,tx,ScaleMode.ScaleToFit);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
						
			GUI.color = new Color(r, GUI.color.g, GUI.color.b, GUI.color.a);
			GUI.color = new Color(GUI.color.r, g, GUI.color.b, GUI.color.a);
			GUI.color = new Color(GUI.color.r, GUI.color.g, b, GUI.color.a);
			
		}
		
		/// <summary>
		/// Draws tx when state is 1 and tx2 otherwise.
		/// </summary>
		public virtual void drawWithState() {
			
			if( alpha <= 0) return;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.DrawTexture(rect,( state != 1 ) ? tx2 : tx,ScaleMode.ScaleToFit);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
		}
		
		/// <summary>
		/// Same inset geometry as drawFillShrink.
		/// </summary>
		public virtual void drawShrink( float marg ) {
			
			if( alpha <= 0 ) return;
			
			float shrin = (rect.width - 2 * marg * xp) / rect.width;
			
			rect_shrink.xMin = rect.xMin + marg * xp;
			rect_shrink.yMin = rect.yMin + marg * yp;
			rect_shrink.width = rect.width * shrin;
			rect_shrink.height = rect.height * shrin;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.DrawTexture(rect_shrink,tx);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
			
		}
		
		/// <summary>
		/// Rotates by rot degrees about the rect's centre: translate the centre to the origin,
		/// rotate about the back axis, translate back, draw shrunk and restore the matrix.
		/// </summary>
		public virtual void drawRotate( float shrink, float rot ) {
			
			Matrix4x4 matrizOriginal = GUI.matrix;

			float w = rect.x + rect.width / 2;
			float h = rect.y + rect.height / 2;
			
			GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, Vector3.one) * 
				         Matrix4x4.TRS(new Vector3(w,h,0), Quaternion.identity, Vector3.one) * 
				         Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(rot, Vector3.back), Vector3.one) *
				         Matrix4x4.TRS(new Vector3(-w,-h,0), Quaternion.identity, Vector3.one);
			
			drawShrink( shrink );
			
			GUI.matrix = matrizOriginal;
			
		}
		
		/// <summary>
		/// Draws the label text in the object's style, without a button.
		/// </summary>
		public virtual void drawlabel() {
			
			if( alpha <= 0 ) return;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.Label(rect,label,st);			
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
		
		}
		
		public virtual void draw(string tit) {
			
			if( alpha <= 0 ) return;
			
			float oldalpha = GUI.color.a;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			st.normal.background = (Texture2D) tx;
			
			GUI.Label(rect,tit,st);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
		}

		/// <summary>
		/// Draws the object as a button. While a tutorial step is on top and this object is its
		/// target, the shared arrow goes 1.1 arrow heights above the rect, bobbing and shifted by
		/// flecha_y, and draw_flecha is set. A click plays the sound unless has_audio is false and
		/// ends the tutorial step, whichever object was clicked.
		/// </summary>
		public virtual bool button() {
			bool res;
		    
		    if( alpha <= 0 ) return false;
			if( tutorial_state.is_tutorial_top ) {
				res = drawButton();
				
				if( is_tutorial ) {
					DefaultGUI.flecha_tutorial.rect.y = rect.yMin - DefaultGUI.flecha_tutorial.rect.height * 1.1f - 10 * DefaultGUI.yp * Mathf.Sin( Time.time * 10) + tutorial_state.flecha_y;
					
					tutorial_state.draw_flecha = true;
				}
            }
			else {
				
				res = drawButton();
				
			}
			
			if( res ) {
				if( has_audio ) MyUnitySingleton.playClickButton();
				is_tutorial = false;
				tutorial_state.is_tutorial_top = false;
			}
			
            return res;
		}
		
		/// <summary>
		/// oldcolor is taken after the object's alpha is applied, so restoring it removes only the
		/// press tint; the original alpha is put back after that.
		/// </summary>
		private bool drawButton() {
			
			bool res = false;
			
			float oldalpha = GUI.color.a;
			
			Color oldcolor = GUI.color;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			oldcolor = GUI.color;
			if (Input.GetMouseButton(0))
					if( Input.mousePosition.x > rect.x )
						if( Input.mousePosition.x < (rect.x + rect.width) )
							if( (Screenheight - Input.mousePosition.y) > rect.y )
								if( (Screenheight - Input.mousePosition.y) < (rect.y + rect.height) ) {
									GUI.color = new Color(0.78f, GUI.color.g, GUI.color.b, GUI.color.a);
									GUI.color = new Color(GUI.color.r, 0.78f, GUI.color.b, GUI.color.a);
									GUI.color = new Color(GUI.color.r, GUI.color.g, 0.78f, GUI.color.a);
								}
			
				
			res = GUI.Button(rect,label,st);
			
			GUI.color = oldcolor;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
			
			if( res ) {
				is_tutorial = false;
				tutorial_state.is_tutorial_top = false;
			}
			
			return res;
		}
		
		/// <summary>
		/// Like drawButton, but the button covers the shrunk rect and the tutorial flags are left
		/// to buttonShrink.
		/// </summary>
		public virtual bool drawButtonShrink( float marg ) {
			
			if( alpha <= 0 ) return false;
			
			float shrin = (rect.width - 2 * marg * xp) / rect.width;
			
			rect_shrink.xMin = rect.xMin + marg * xp;
			rect_shrink.yMin = rect.yMin + marg * yp;
			rect_shrink.width = rect.width * shrin;
			rect_shrink.height = rect.height * shrin;
			
			float oldalpha = GUI.color.a;
			Color oldcolor = GUI.color;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			oldcolor = GUI.color;
			if (Input.GetMouseButton(0))
					if( Input.mousePosition.x > rect.x )
						if( Input.mousePosition.x < (rect.x + rect.width) )
							if( (Screenheight - Input.mousePosition.y) > rect.y )
								if( (Screenheight - Input.mousePosition.y) < (rect.y + rect.height) ) {
									GUI.color = new Color(0.78f, GUI.color.g, GUI.color.b, GUI.color.a);
									GUI.color = new Color(GUI.color.r, 0.78f, GUI.color.b, GUI.color.a);
									GUI.color = new Color(GUI.color.r, GUI.color.g, 0.78f, GUI.color.a);
								}
			
			bool btn = GUI.Button(rect_shrink,label,st);
			
			GUI.color = oldcolor;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
			return btn;
			
		}
		
		/// <summary>
		/// Shrunk counterpart of button, with the same tutorial arrow and click handling.
		/// </summary>
		public virtual bool buttonShrink( float marg ) {
			
			if( alpha <= 0 ) return false;
			
			bool res;
						
			if( tutorial_state.is_tutorial_top ) {
				res = drawButtonShrink( marg );
				if( is_tutorial ) {
					DefaultGUI.flecha_tutorial.rect.y = rect.yMin - DefaultGUI.flecha_tutorial.rect.height * 1.1f - 10 * DefaultGUI.yp * Mathf.Sin( Time.time * 10) + tutorial_state.flecha_y;
					
					tutorial_state.draw_flecha = true;
				}
            }
			else {
				
				res = drawButtonShrink( marg );
				
			}
			
			if( res ) {
				if( has_audio )
				MyUnitySingleton.playClickButton();
				is_tutorial = false;
				tutorial_state.is_tutorial_top = false;
			}
			
            return res;
		}
		
		/// <summary>
		/// Slides in from the left: size 0 puts the rect one texture width left of its resting
		/// place and 1 at offx. For a 100-pixel texture at xp 1 and offx 0, size 0.5 spans -50 to
		/// 50.
		/// </summary>
		public virtual void animAppearLeft( float size ) {
			
			rect.xMin = (-1 + size) * tx.width * DefaultGUI.xp + offx * DefaultGUI.xp;
			rect.xMax = (0 + size) * tx.width * DefaultGUI.xp + offx * DefaultGUI.xp;
			
		}
		
		/// <summary>
		/// Mirror of animAppearLeft against the right screen edge.
		/// </summary>
		public virtual void animAppearRight( float size ) {
			
			rect.xMin = DefaultGUI.Screenwidth - size * tx.width * DefaultGUI.xp - offx * DefaultGUI.xp;
			rect.xMax = DefaultGUI.Screenwidth + (1 - size) * tx.width * DefaultGUI.xp - offx * DefaultGUI.xp;
			
		}
		
		/// <summary>
		/// Same slide along y, in from above or below the screen.
		/// </summary>
		public virtual void animAppearTop( float size ) {

			rect.yMin = (-1 + size) * tx.height * DefaultGUI.yp + offy * DefaultGUI.yp;
			rect.yMax = (0 + size) * tx.height * DefaultGUI.yp + offy * DefaultGUI.yp;
			
		}

		public virtual void animAppearBottom( float size ) {

			rect.yMin = DefaultGUI.Screenheight - size * tx.height * DefaultGUI.yp - offy * DefaultGUI.yp;
			rect.yMax = DefaultGUI.Screenheight + (1 - size) * tx.height * DefaultGUI.yp - offy * DefaultGUI.yp;
			
		}

		/// <summary>
		/// Centres the rect on a pixel point, using the texture size scaled by xp and yp rather
		/// than the rect's size.
		/// </summary>
		public virtual void moveTo(float x, float y) {

			rect.x = x - (tx.width / 2) * DefaultGUI.xp;
			rect.y = y - (tx.height / 2) * DefaultGUI.yp;

		}
		
		public virtual void moveToTop(float x, float y) {

			rect.x = x;
			rect.y = y;

		}
		
		public virtual void animAlpha( float size )
		{
			alpha = size;
		}

	}

	/// <summary>
	/// GUISelect is a labelled value picker whose previous and next buttons wrap around the values
	/// array.
	/// </summary>
	[System.Serializable]
	public class GUISelect
	{
		public GUIObject bprev;
		
		public GUIObject bnext;
		
		public string[] values;
		
		public int selectval;
		
		public string label;
		
		public Rect rlabel;
		
		public Rect rval;
		
		public GUIStyle st;
		
		public bool changed;
		
		public GUISelect( Rect r, string[] vals, int initsel, string lab ) {
			
			values = vals;
			selectval = initsel;
			
			label = lab;

			// The start index is clamped into the array.
			if( selectval < 0 ) selectval = 0;
			if( selectval >= values.Length ) selectval = values.Length - 1;

			bprev = new GUIObject("newGUI/boton_previous_petit", TextAnchor.UpperLeft, 0, 0, null );
			
			bnext = new GUIObject("newGUI/boton_next_petit", TextAnchor.UpperLeft, 0, 0, null );

			// The width left after the buttons is split 55 percent label, a 10 percent gap before
			// the previous button and 35 percent value: a 500-pixel row with two 50-pixel buttons
			// gives 220, 40 and 140.
			float tw = r.width - bprev.rect.width - bnext.rect.width;
			
			rlabel = new Rect(r.xMin, r.yMin, tw * 0.55f, bnext.rect.height);
			
			bprev.moveToTop( rlabel.xMax + tw * 0.1f, rlabel.yMin );
			
			rval = new Rect(bprev.rect.xMax, r.yMin, tw * 0.35f, bnext.rect.height);
			
			bnext.moveToTop( rval.xMax, rval.yMin);
			
			
			st = new GUIStyle();
			
			st.normal.textColor = Color.black;
			
		}
		
		/// <summary>
		/// Returns true on the pass a button was clicked; going below 0 wraps to the last value and
		/// past the end wraps to 0.
		/// </summary>
		public virtual bool draw() {

			changed = false;
			
			st.alignment = TextAnchor.MiddleRight;
			
			GUI.Label(rlabel, label, st);

			if( bprev.button() ) {
					selectval--;
					if( selectval < 0 )
						selectval = values.Length -1;
					
					changed = true;
			}
			
			st.alignment = TextAnchor.MiddleCenter;
			
			GUI.Label(rval, values[selectval], st);

			if( bnext.button() ) {
				selectval++;
					if( selectval >= values.Length )
						selectval = 0;
					
					changed = true;
			}
			
			return changed;
		}
		
		/// <summary>
		/// Clamps instead of wrapping: -1 becomes 0 and an index past the end becomes the last.
		/// </summary>
		public virtual void setValue( int val ) {

			selectval = val;
			if( selectval < 0 ) 
				selectval = 0;
			else if( selectval >= values.Length )
				selectval = values.Length - 1;
			
		}
		
		public virtual string getValue() {
			
			return values[selectval];
			
		}
		
	}
	
	/// <summary>
	/// GUIText is a label and an InputText field side by side, 55 and 45 percent of the row, 50
	/// reference units tall.
	/// </summary>
	[System.Serializable]
	public class GUIText
	{
		
		public string text;
		
		public string label;
		
		public Rect rlabel;
		
		public Rect rval;
		
		public GUIStyle st;
		
		public bool changed;
		
		public GUIText( Rect r, string inittext, string lab ) {
			
			text = inittext;
			
			label = lab;
			
			float tw = r.width;
			
			rlabel = new Rect(r.xMin, r.yMin, tw * 0.55f, 50 * yp );
			
			rval = new Rect(rlabel.xMax, r.yMin, tw * 0.45f, 50 * yp);
			
			st = new GUIStyle();
			
			st.normal.textColor = Color.black;
			
		}
		
		public virtual bool draw() {

			changed = false;
			
			st.alignment = TextAnchor.MiddleRight;
			
			GUI.Label(rlabel, label, st);
			
			// Every GUIText passes field number 1, so they share keyboard ownership; formatText
			// lets a derived class filter the typed text.
			text = formatText( InputText( text, false, rval, 1, string.Empty ) );
			
			return changed;
		}
		
		public virtual string formatText( string t ) {
			return t;
		}

	}
	
	/// <summary>
	/// GUINumericText keeps its text an integer between min and max.
	/// </summary>
	[System.Serializable]
	public class GUINumericText : GUIText
	{
		
		public int min;
		
		public int max;
		
		
		public GUINumericText( Rect r, int initval, string lab, int mi, int ma ) : base( r, string.Empty + initval, lab ) {
			
			min = mi;
			
			max = ma;
			
		}
		
		/// <summary>
		/// Out-of-range numbers are clamped and anything that does not parse, an empty string
		/// included, becomes min: with 0..99, 150 gives 99 and abc gives 0.
		/// </summary>
		public override string formatText( string t ) {
		
			int i;
			
			if( int.TryParse(t, out i) ) {
				
				if( i > max ) i = max;
				else if( i < min ) i = min;
				
				t = string.Empty + i;
       		} else {
				t = string.Empty + min;
			}
        
			return t;
		}
		
	}
	
	/// <summary>
	/// GUIStars is a 0 to 99 rating bar: grey track, coloured fill, optional cyan extension, frame
	/// and number, with an animated fill.
	/// </summary>
	[System.Serializable]
	public class GUIStars
	{
		
		public GUIObject bprev;
		
		public GUIObject bovr;
		
		public GUILabel label;
		
		public Rect bnext_r;
		
		public Texture bnext_t;
		
		public Rect bred_r;
		
		public bool has_red;
		
		public float val;
		
		public float val_red;
		
		public Color colorbar;

        public bool show_label = true;
        
        private bool animation;
		
		private float animation_time;
		
		private float animation_limit;
		
		private float animation_current;
		
		private float animation_base_width;
		
		public GUIStars(TextAnchor anchor, float offsetx, float offsety, float valor) {
			
			// val is the fill fraction, clamped to 0..1: 66 gives about 0.667.
			val = Mathf.Max(0,Mathf.Min(valor / 99, 1));
			
			colorbar = getColorBarra( valor );
			
			bovr = new GUIObject("newGUI/stars_ovr", anchor, offsetx, offsety, null );
			
			// The track sits 9 and 2 reference units inside the frame, and the number 25 units
			// right of the track.
			bprev = new GUIObject("newGUI/stars_grey", TextAnchor.UpperLeft, (bovr.rect.x / xp) + 9, (bovr.rect.y / yp) + 2, null );
		
			label = new GUILabel(TextAnchor.UpperLeft, Mathf.Floor(valor) + string.Empty, "dinamicrightwhite", (bprev.rect.x / xp) + 25, (bprev.rect.y / yp), (bprev.rect.width / xp), (bprev.rect.height / yp) );
			
			bnext_t = (Texture) Resources.Load( "newGUI/stars_gold" );
			
			bnext_r = new Rect( bprev.rect.x, bprev.rect.y, bnext_t.width * xp * val, bnext_t.height * yp );
			
			has_red = false;
			
			animation_base_width = bprev.rect.width;
			
		}
		
		/// <summary>
		/// Adds a cyan extension after the fill, capped so fill plus extension stays within the
		/// bar: with val 0.6 and red_value 50, 50 / 99 = 0.505 is cut to 0.4.
		/// </summary>
		public virtual void setRedPartValue( float red_value ) {
			
			has_red = true;
			val_red = Mathf.Min(red_value / 99, 1 - val);
			val_red = Mathf.Max(0,Mathf.Min(val_red, 1));
			bred_r = new Rect( bnext_r.xMin, bnext_r.yMin, bnext_r.width + bnext_t.width * xp * val_red, bnext_r.height );
			
		}
		
		/// <summary>
		/// Drawn back to front: track, cyan extension, coloured fill, frame, number.
		/// </summary>
		public virtual void draw() {
			
            updateAnim();

            bprev.draw();

            Color oldcolor = GUI.color;

            if (has_red) {
                GUI.color = Color.cyan;
                GUI.DrawTexture(bred_r, bnext_t);
            }
            
            GUI.color = colorbar;
            GUI.DrawTexture(bnext_r, bnext_t);

            GUI.color = oldcolor;

            bovr.draw();

            if (show_label)
                label.draw();

		}
		
		/// <summary>
		/// Starts animating the fill toward valor, capped at 99; a lower value restarts the count
		/// from 0.
		/// </summary>
		public virtual void updateStars( float valor ) {
			
			animation_current = val * 99;
			
			if( valor < animation_current ) 
				animation_current = 0;
			
			animation = true;
			
			if( valor > 99 ) valor = 99;
			
			animation_limit = valor;
			
			animation_time = Time.time;
			
		}
		
		/// <summary>
		/// Advances 20 units per second of elapsed time, so 40 to 70 takes 1.5 seconds. At the end
		/// val is updated and the cyan part recomputed against it.
		/// </summary>
		public virtual void updateAnim() {
			
			if( !animation ) return;
			
			animation_current += (Time.time - animation_time) * 20;	// Speed
			
			animation_time = Time.time;
			
			if( animation_current > animation_limit ) {
				animation_current = animation_limit;
				val = animation_current / 99;
				animation = false;
				setRedPartValue( val_red * 99 );
			}
		
			bnext_r.width = animation_base_width * ( animation_current / 99);
			
			colorbar = getColorBarra( animation_current );
			
			label.text = Mathf.Floor(animation_current) + string.Empty;
			
		}
		
		/// <summary>
		/// Bar colour from red through yellow to green. With ends 33 and 99 the centre is 66: 33 or
		/// less is red (1, 0), 49.5 is (1, 0.5), 66 is yellow (1, 1), 82.5 is (0.5, 1) and 99 or
		/// more is green (0, 1).
		/// </summary>
		public virtual Color getColorBarra( float valor ) {
            
            float finose = 33;
            float finovirgo = 99;
            
            float centro = (finovirgo+finose)/2;
            
            float red;

            if( valor < centro ) red = 255;
            else if (valor >= finovirgo) red = 0;
            else red = (-255.0f / (finovirgo - centro) * (valor - centro) + 255.0f);
            
            red = (red / 255.0f);
                                        
            float green;
            
            if( valor >= centro ) green = 255;
            else if (valor <= finose) green = 0;
            else green = (255.0f / (centro - finose) * (valor - finose) + 0);
            
            green = (green / 255.0f);
            
			return new Color(red,green	,0);
		}
	
	}
	
	/// <summary>
	/// GUIMiniStars is a number over a small bar drawn green at full width, with red covering the
	/// missing share on the right: 75 covers about the right 24 percent.
	/// </summary>
	[System.Serializable]
	public class GUIMiniStars
	{
		public Rect green_rect;
		
		public Rect red_rect;
		
		public Texture bar_text;
		
		public float val; // Normalized
		
		public float fullvalue;
		
		public GUILabel label;
		
		public GUIMiniStars(TextAnchor anchor, float offsetx, float offsety, float valor) {
			
			fullvalue = Mathf.Floor(valor);

			label = new GUILabel(anchor, fullvalue + string.Empty, "centeredlabel", offsetx, offsety, 80, 35 );
			
			val = Mathf.Max(0,Mathf.Min(valor / 99, 1));
				
			bar_text = (Texture) Resources.Load( "newGUI/starsmini_grey" );

			float w = bar_text.width * xp;
			float h = bar_text.height * yp;

			// The bar is centred under the label and aligned with its bottom edge.
			green_rect = new Rect(label.rect.x - (w - label.rect.width)/2, label.rect.yMax - h, w , h);
			
			red_rect = new Rect( green_rect.xMax - green_rect.width * (1-val), green_rect.y, green_rect.width * (1-val) , green_rect.height);

		}
		
		public virtual void draw() {
			
			label.draw();
			
			Color oldcolor = GUI.color;
			GUI.color = Color.green;
			GUI.DrawTexture(green_rect, bar_text);
			
			GUI.color = Color.red;
			GUI.DrawTexture(red_rect, bar_text);
			
			GUI.color = oldcolor;
			
		}
	
	}
	
	/// <summary>
	/// GUIPopUp is a modal box with dimmed backdrop, title, message and two buttons. It keeps no
	/// visibility of its own: the caller draws it and polls buttonOK and buttonNO on each pass
	/// while it should show; with enabled false it draws nothing and both buttons return false.
	/// </summary>
	[System.Serializable]
	public class GUIPopUp
	{
		public GUIObject backgr;
		
		public GUIObject textpop;
		
		public GUIObject button1;

        public GUIObject button2;
		
		public Rect text_rect;

        public Rect title_rect;
		
		public string title;
		
		public string message;

        public bool enabled = true;
		
		public GUIPopUp(string tit, string text, string text_OK, string text_NO, bool has_menu) {
			
			title = string.Empty;
			
			message = string.Empty;
			
			// has_menu moves the box and both buttons right by half of competition_menu_width.
			backgr = new GUIObject("newGUI/pastilla_popup", TextAnchor.MiddleCenter, ((has_menu) ? competition_menu_width/2 : 0) , 0, null);

			title_rect = new Rect(backgr.rect.x + 20 * xp, backgr.rect.y, backgr.rect.width, 45 * yp );
			
			text_rect = new Rect(backgr.rect.x + 20 * xp, backgr.rect.y + title_rect.height * 0.8f, backgr.rect.width * 0.9f, 80 * yp );
			
			message = text;
			
			title = tit;
			
			// Skin-styled buttons keep the caption passed in.
			button1 = new GUIObject( text_OK, TextAnchor.MiddleCenter, 240 + ((has_menu) ? competition_menu_width/2 : 0), 50, default_skin.GetStyle("buttontactic") );

			button2 = new GUIObject( text_NO, TextAnchor.MiddleCenter,  70 + ((has_menu) ? competition_menu_width/2 : 0), 50, default_skin.GetStyle("buttontactic") );

        }
		
		public virtual void draw() {

            if (!enabled)
                return;
            
            Color oldcolor = GUI.color;
			GUI.color = Color.black;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, (float) (0.7));
			
			GUI.DrawTexture( fullWindowRect, textoverlay );
			
			GUI.color = oldcolor;
			backgr.draw();

            GUI.Label(text_rect, message, "leftlabelblack");

			GUI.Label(title_rect, title, "leftlabelwhite");
		}
		
		public virtual bool buttonOK() {

            return enabled ? button1.button() : false;
			
		}
		
		public virtual bool buttonNO() {

			return enabled ? button2.button() : false;
			
		}

		
	}
	
	/// <summary>
	/// GUIPopUpSelect is a popup with a GUISelect picker between message and buttons; getValue and
	/// getIntValue read the picked entry.
	/// </summary>
	[System.Serializable]
	public class GUIPopUpSelect
	{
		public GUIObject backgr;
		
		public GUIObject textpop;
		
		public GUIObject button1;
		
		public GUIObject button2;
		
		public GUISelect selector;
		
		public Rect text_rect;
		
		public Rect title_rect;
		
		public Rect selector_rect;		

		public string title;
		
		public string message;
		
		public GUIPopUpSelect(string tit, string text, string text_OK, string text_NO, string[] data, int selected, string hint) {
			
			title = string.Empty;
			
			message = string.Empty;
			
			backgr = new GUIObject("newGUI/pastilla_results", TextAnchor.MiddleCenter, 70, 0, null);

			title_rect = new Rect(backgr.rect.x + 20 * xp, backgr.rect.y, backgr.rect.width, 45 * yp );
			
			text_rect = new Rect(backgr.rect.x + 20 * xp, backgr.rect.y + title_rect.height, backgr.rect.width, 45 * yp );

			selector_rect = new Rect(backgr.rect.xMax - 450 * xp, backgr.rect.y + 60 * yp, backgr.rect.width * 0.6f, 45 * yp );
			
			message = text;
			
			title = tit;

			selector = new GUISelect(selector_rect, data, selected, hint);

			button1 = new GUIObject( text_OK, TextAnchor.MiddleCenter, -180, 40, default_skin.GetStyle("buttontactic") );
			
			button2 = new GUIObject( text_NO, TextAnchor.MiddleCenter, 0, 40, default_skin.GetStyle("buttontactic") );
		}
		
		public virtual void draw() {
			
			Color oldcolor = GUI.color;
			GUI.color = Color.black;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, (float) (0.7));
			
			GUI.DrawTexture( fullWindowRect, textoverlay );
			
			GUI.color = oldcolor;
			backgr.draw();
			
			GUI.Label(text_rect, message, "leftlabelblack");

			GUI.Label(title_rect, title, "leftlabelwhite");
			
			selector.draw();
		}
		
		public virtual bool buttonOK() {

			return button1.button();
		}
		
		public virtual bool buttonNO() {
			
			return button2.button();
		}
		
		public virtual string getValue() {
			
			return selector.getValue();
		}
		
		public virtual int getIntValue() {
			
			// Drops the first character and the commas before parsing, so a value like $1,500
			// yields 1500.
			string numstr = selector.getValue().Remove(0, 1).Replace(",",string.Empty);
			
			return UnityScript.Lang.UnityBuiltins.parseInt(numstr);
		}
	}
	
	/// <summary>
	/// GUILabel draws text in a named skin style. Its constructors chain to the empty GUIObject
	/// ones and compute rect here: the first two relative to the centre of the screen or of a
	/// forced size, the third through getRectSize.
	/// </summary>
	[System.Serializable]
	public class GUILabel : GUIObject
	{
		public string style;
		
		public string text;
		
		public bool has_shadow;
	
		public GUILabel( string t, string s, float x, float y, float w, float h ) : base( t, s, x, y, w, h ) {
			
			// Offsets are reference units from the screen centre: x -100 on a 1280-pixel screen at
			// xp 1.333 starts at 506.7.
			rect = new Rect( DefaultGUI.Screenwidth * 0.5f + x * xp, DefaultGUI.Screenheight * 0.5f + y * yp,  w * xp, h * yp );
			
			text = t;
			style = s;
			
		}
		
		public GUILabel( string t, string s, float x, float y, float w, float h, float forcew, float forceh ) : base( t, s, x, y, w, h, forcew, forceh ) {
			
			rect = new Rect( forcew * 0.5f + x * xp, forceh * 0.5f + y * yp, w * xp, h * yp );
			
			text = t;
			style = s;
			
		}


		public GUILabel( TextAnchor anchor, string t, string s, float x, float y, float w, float h ) : base( anchor, t, s, x, y, w, h ) {
			
			rect = DefaultGUI.getRectSize(anchor,x,y, w * xp, h * yp);
			
			text = t;
			
			style = s;
			
		}


		public override void draw() {
			
			float oldalpha = GUI.color.a;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			// Shadow pass: the text is drawn black one scaled pixel left, right, up and down and
			// once more 2.5 pixels below, then the colour is set to white and the rect restored.
			if( has_shadow ) {
				
				float tx = rect.x;
				float ty = rect.y;

				float psx = DefaultGUI.xp;
				float psy = DefaultGUI.yp;
				
				GUI.color = new Color(0, GUI.color.g, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, 0, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, GUI.color.g, 0, GUI.color.a);
				
				rect.x = rect.x - psx;
				GUI.Label(rect,text,style);
				rect.x = rect.x + 2*psx;
				GUI.Label(rect,text,style);
				rect.x = rect.x - psx;
				rect.y = rect.y - psy;
				GUI.Label(rect,text,style);
				rect.y = rect.y + 2*psy;
				GUI.Label(rect,text,style);
				rect.y = rect.y + 1.5f*psy;
				GUI.Label(rect,text,style);
				
				GUI.color = new Color(1, GUI.color.g, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, 1, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, GUI.color.g, 1, GUI.color.a);
				
				rect.x = tx;
				rect.y = ty;
				
			}
			
			GUI.Label(rect,text,style);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
		}
		
		/// <summary>
		/// With a shadow, one black copy goes one scaled pixel down and right and GUI.color is left
		/// white; then the text is drawn in the given colour.
		/// </summary>
		public virtual void draw( Color color ) {
			
			if( has_shadow ) {
				
				GUI.color = new Color(0, GUI.color.g, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, 0, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, GUI.color.g, 0, GUI.color.a);
				
				rect.x = rect.x + 1 * xp;
				rect.y = rect.y + 1 * yp;
				GUI.Label(rect,text,style);
				
				GUI.color = new Color(1, GUI.color.g, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, 1, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, GUI.color.g, 1, GUI.color.a);
				
				rect.x = rect.x - 1 * xp;
				rect.y = rect.y - 1 * yp;
				
			}
			
			Color oldcolor2 = GUI.color;
			GUI.color = color;
			GUI.Label(rect,text,style);
			GUI.color = oldcolor2;
			
		}


		/// <summary>
		/// Button in the label's style under the text; unlike GUIObject.button it plays no sound
		/// and leaves the tutorial flags alone.
		/// </summary>
		public override bool button() {
			if( alpha <= 0 ) return false;
			bool ret = GUI.Button(rect,string.Empty,style);
			draw();
			return ret;
		}
		
	}
	
	/// <summary>
	/// GUIGoldCost is a price tag: money prices show the given text without the ball image, coin
	/// prices are formatted and shown with it, and a cost of exactly 0 draws nothing.
	/// </summary>
	[System.Serializable]
	public class GUIGoldCost
	{
		
		public GUIObject image;
		
		private GUILabel label;
		
		public string cost;
		
		private bool is_money;
		
        public GUIGoldCost( int c, TextAnchor anchor, float offx, float offy ) : this( c + string.Empty, anchor, offx, offy, false ) {
		}
		
		public GUIGoldCost( string c, TextAnchor anchor, float offx, float offy, bool _is_money ) {
			
			is_money = _is_money;
			
			cost = c;
			
			if( is_money ) image = new GUIObject("newGUI/goldenball_cost_money",anchor, offx, offy, null );
			else image = new GUIObject("newGUI/goldenball_cost_long",anchor, offx, offy, null );
			
			string sc = null;
			if( is_money ) sc = cost;
			else sc = formatNumber( cost );
			
			label = new GUILabel(TextAnchor.UpperLeft, sc, "leftlabelblack", (image.rect.x / xp)+35, (image.rect.y / yp), (image.rect.width / xp), (image.rect.height / yp) );
		}

		public virtual void draw() {
			if( cost == "0" ) return;
			if( !is_money ) image.draw();
			label.draw();
		}
		
	}
	
	/// <summary>
	/// GUIGold is a golden-ball icon with a counter that counts up or down at subiendo_speed per
	/// second and plays the money sound when it lands.
	/// </summary>
	[System.Serializable]
	public class GUIGold
	{
		public string style;
		
		private string text;
		
		public bool has_shadow;
		
		public float alpha = 1;
		
		public GUIObject image;
		
		public Rect text_rect;
		
		public bool subiendo;

		public bool bajando;
		
		public float valor_actual;
		
		public int valor_final;

		public float subiendo_speed = 12;

        public GUIGold( string t, float x, float y, float w, float h ) {
			
			style = "rightlabelblack";
			
			text = t;
			
			image = new GUIObject("newGUI/golden_ball",TextAnchor.UpperLeft, x, y - 4, null );
			
			text_rect = new Rect(x * xp, y * yp, w * xp, h * yp);

		}

		public virtual void animAlpha( float size ) {
			
			alpha = size;
			
		}

		public virtual void Text( string t ) {
			
			text = t;
			
		}
		
		public virtual void draw() {

			float oldalpha = GUI.color.a;
				
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			if( has_shadow ) {
				
				GUI.color = new Color(0, GUI.color.g, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, 0, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, GUI.color.g, 0, GUI.color.a);

				GUI.color = new Color(1, GUI.color.g, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, 1, GUI.color.b, GUI.color.a);
				GUI.color = new Color(GUI.color.r, GUI.color.g, 1, GUI.color.a);
								
			}

			image.drawShrink(3);

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, oldalpha);
			
		}
		
		/// <summary>
		/// Counting up to 30 at 12 per second takes 2.5 seconds; the text shows the rounded value
		/// on each pass.
		/// </summary>
		public virtual void drawWithText() {
			
			if( subiendo ) {
			
				valor_actual += subiendo_speed * Time.deltaTime;
				
				if( valor_actual >= valor_final ) {
					valor_actual = valor_final;
					
					subiendo = false;
					
					MyUnitySingleton.playMoneyAward();
				}
				
				text = DefaultGUI.formatNumber(string.Empty + Mathf.Round(valor_actual));
				
			}
			
			if( bajando ) {
			
				valor_actual -= subiendo_speed * Time.deltaTime;
				
				if( valor_actual <= valor_final ) {
					valor_actual = valor_final;
					
					bajando = false;
					
					MyUnitySingleton.playMoneyAward();
				}
				
				text = DefaultGUI.formatNumber(string.Empty + Mathf.Round(valor_actual));
				
			}
			
		
			draw();
			
			GUI.Label(text_rect, text, style);
			
		}

		/// <summary>
		/// Counts from 0 up to val; 0 just shows 0.
		/// </summary>
		public virtual void setSubiendo( int val ) {
				
			if( val == 0 ) {
			
				text = "0";
			
			} else {
				
				valor_actual = 0;
				
				valor_final = val;
				
				subiendo = true;
				
			}

		}

		/// <summary>
		/// Counts from val down to 0; 0 just shows 0.
		/// </summary>
		public virtual void setBajando( int val ) {

			if( val == 0 ) {

				text = "0";
				
			} else {
				
				valor_actual = val;
				
				valor_final = 0;
				
				bajando = true;
				
			}
				
		}

	}
	

	/// <summary>
	/// GUIMenuMission is the missions panel that slides up from the footer, with three mission
	/// slots, their skip buttons and the rank progress; update plays a completion sequence for each
	/// entry queued in Missions.misiones_cumplidas.
	/// </summary>
	[System.Serializable]
	public class GUIMenuMission
	{
		public GUIObject box;

		public GUIObject box2;

		public GUIObject face;

		public GUILabel lab_missions;

		public float shrink = 50;

		/// <summary>
		/// Fade of the completed mission's row. update takes it down past -0.5 at one unit per
		/// second, swaps the mission, then up past 1.5, so the row is invisible for about one
		/// second around the swap and fully shown for half a second at each end.
		/// </summary>
		public float alpha = 1.5f;

		/// <summary>
		/// Per-slot widgets, indexed by slot 0 to 2 like Missions.misiones_actuales.
		/// </summary>
		GUILabel[] lab_progress;
		GUILabel[] lab_desc;
		GUILabel[] lab_limit;
		GUIObject[] icon;
		GUIObject[] skip;
        
        GUIPopUp completionPopup;
		
		private int yp2 = 90;

		private GUIObject boton_close;
		
		private GUILabel level_title;
		
		private GUILabel level_progress;
		
		private GUIStars stars;
		
		private GUIObject estrella;
		
		private DefaultGUI parent;
		
		public GUIObject mission_bg;
		
		public bool show = false;
		
		/// <summary>
		/// Time of the last open or close, which drives the 0.6-second slide and the overlay fade
		/// in OnGUI.
		/// </summary>
		public float time_show;
		
		private bool hiding = false;
		
		private bool showing = false;
		
		private bool ended = false;
		
		public GUIMenuMission() {
		}

        public virtual void setShow(bool s)
        {
            time_show = Time.time;
            show = s;
        }
		
		public virtual void setHide() {
			setShow(false);
		}
		
		public virtual void setShow() {
			setShow(true);
		}

        /// <summary>
        /// Builds the panel from the current missions and rank. time_show is set 1000 seconds back
        /// so the slide starts finished. The arrays are sized to the full mission list but only
        /// slots 0 to 2 are filled; an empty slot keeps null widgets but still takes its row.
        /// </summary>
        public virtual void init() {
            time_show = Time.time - 1000;
            
			mission_bg = new GUIObject("newGUI/fondo_misiones", TextAnchor.LowerCenter, 0, -17, null, 628 );
			
			mission_bg.has_audio = false;

			boton_close = new GUIObject("newGUI/triangulo_misiones", TextAnchor.UpperCenter, 0, mission_bg.rect.yMin / yp + 6, null );
			
			lab_missions = new GUILabel(TextAnchor.UpperCenter, LocaleManager.getLiteral("Missions"),"centeredlabelwhite", 0, mission_bg.rect.yMin / yp + 22, 300, 20);
			
			estrella = new GUIObject("newGUI/estrella", TextAnchor.UpperLeft, 0, 0, null );
			
			box = new GUIObject("newGUI/pastilla_misiones", TextAnchor.UpperCenter, 0, mission_bg.rect.yMin / yp + 62, null);

			box2 = new GUIObject("newGUI/pastilla_misiones02", TextAnchor.UpperCenter, 0, mission_bg.rect.yMin / yp + 396, null);
			
			lab_desc = new GUILabel[Missions.lista_misiones.Count];
			lab_progress = new GUILabel[Missions.lista_misiones.Count];
			lab_limit = new GUILabel[Missions.lista_misiones.Count];
			icon = new GUIObject[Missions.lista_misiones.Count];
			skip = new GUIObject[Missions.lista_misiones.Count];
            
            int misiones_actuales = 0;

			float y = box.rect.yMin / yp;
						
			Missions.Mission m0 = null;
			for( int i = 0; i < 3; i++ ) {
                
				m0 = Missions.misiones_actuales[i];

				if( m0 == null ) {
					misiones_actuales++;
					y += box.rect.height / yp + 14;
				} else {
							
					icon[misiones_actuales] = new GUIObject(m0.image, TextAnchor.UpperLeft, box.rect.xMin / xp + 10, y + 10, null);

                    lab_desc[misiones_actuales] = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(m0.description), "leftlabelblack", box.rect.xMin / xp + 95, y, 200, box.rect.height / yp);

                    string progressStr = string.Empty;
                    if (m0.quota > 1) progressStr = LocaleManager.getLiteral("faltan: ") + (m0.quota - m0.val);

                    lab_progress[misiones_actuales] = new GUILabel(TextAnchor.UpperLeft, progressStr, "centeredlabel", box.rect.xMin / xp + 305, y, 90, box.rect.height / yp);
					lab_limit[misiones_actuales] = new GUILabel(TextAnchor.UpperLeft, m0.stars + string.Empty, "centeredlabel", box.rect.xMin / xp + 500, y - 25, 70, box.rect.height / yp);

					skip[misiones_actuales] = new GUIObject(LocaleManager.getLiteral("skip"), TextAnchor.UpperLeft, box.rect.xMin / xp + 420, y + 50, default_skin.GetStyle("buttontactic") );

                    misiones_actuales++;

					y += box.rect.height / yp + 14;
				}

			}
			
			face = new GUIObject("logros/icon_"+Missions.actual_rank.id, TextAnchor.UpperCenter, -224, mission_bg.rect.yMin / yp + 361, null);
			
			level_title = new GUILabel(TextAnchor.UpperLeft,
				LocaleManager.getLiteral("Level") + " " + Missions.actual_rank.id + ": " + LocaleManager.getLiteral(Missions.actual_rank.name),
				"leftlabelblack", box2.rect.xMin / xp + 55, box2.rect.yMin / yp + 8, 205, 35);
			
			level_progress = new GUILabel(TextAnchor.UpperLeft, Missions.actual_stars + "/" + Missions.actual_rank.stars,
				"leftlabelblack", box2.rect.xMin / xp + 415, box2.rect.yMin / yp + 8, 70, 35);
			
			// Rank progress as a percentage by integer division: 7 of 20 stars gives 35.
			int limite = 100 * Missions.actual_stars / Missions.actual_rank.stars;
			
			stars = new GUIStars(TextAnchor.UpperLeft, box2.rect.xMin / xp + 220, box2.rect.yMin / yp + 12, limite);
			
			stars.show_label = false;
			
			completionPopup = new GUIPopUp(LocaleManager.getLiteral("Missions"),LocaleManager.getLiteral("all_missions_complete_popup"),
				                           LocaleManager.getLiteral("restart"),"NO", false);
		}

        /// <summary>
        /// Draws the panel pushed down by 408 * yp pixels times the slide, from 408 to 0 over 0.6
        /// seconds when opening and back when closing; the translation covers everything drawn
        /// until the matrix is reset to identity.
        /// </summary>
        public virtual void draw() {
            
			float duration = 0.6f;

			float aDiff = Time.time - time_show;
		
            if( !(aDiff <= duration) ) aDiff = duration;

            aDiff /= duration;

            float y0 = 0;
            
            if( !show ) y0 = aDiff * 408 * yp;
            else y0 = (1 - aDiff) * 408 * yp;
            
            GUI.matrix = Matrix4x4.TRS(new Vector3(0, y0, 0), Quaternion.identity, Vector3.one);

			for( int i = 0; i < 3; i++ ) {
				
				if( Missions.misiones_actuales[i] == null ) {
					continue;
				}
				
				// A skip costs (mission stars + rank stars) * Coins.skip_mission_base; the request
				// is left for Update, which opens the popup.
				if( skip[i].button() ) {
					
					balonesSkipLevel = Missions.misiones_actuales[i].stars * Coins.skip_mission_base;
					
					balonesSkipLevel += Missions.actual_rank.stars * Coins.skip_mission_base;
					
					indexSkipLevel = i;
					
					solveSkipLevel = true;
				}
			}
			
			bool over_bg = false;
			
			// The panel toggles only when the pointer x is inside its middle 80 percent and no
			// completed missions are queued; elsewhere it is just drawn.
			float bg_margin = mission_bg.rect.width * 0.1f;
			
			if( Input.mousePosition.x > mission_bg.rect.xMin + bg_margin && Input.mousePosition.x < mission_bg.rect.xMax - bg_margin ) over_bg = true;
			
			if( over_bg ) {
				if( mission_bg.button() && Missions.misiones_cumplidas.Count <= 0 ) {
					
						time_show = Time.time;
						show = !show;
						
						if( show ) {
							MyUnitySingleton.playShowMission();
							mission_bg.is_tutorial = false;
						}
						else {
							MyUnitySingleton.playHideMission();
						}
				}
			}
			else
				mission_bg.draw();

            boton_close.draw();

            lab_missions.draw();

			// Only do Animation IF hide or show != end
			if( !show && !( aDiff < 1 ) ) {
				
				GUI.matrix = Matrix4x4.identity;
				
			} else {
			
				// Three slot backgrounds, each 14 reference units below the previous, placed again
				// from the panel top on every pass.
				box.rect.y = mission_bg.rect.yMin + 62 * yp;
				box.draw();
				box.rect.y = box.rect.y + (box.rect.height + 14 * yp);
				box.draw();
				box.rect.y = box.rect.y + (box.rect.height + 14 * yp);
				box.draw();
				
				box2.draw();
				
				// The row of the first queued completed mission takes the current fade alpha.
				if( Missions.misiones_cumplidas.Count > 0 ) {
					int i = Missions.misiones_cumplidas[0];
					lab_desc[i].alpha = alpha;
					lab_limit[i].alpha = alpha;
					lab_progress[i].alpha = alpha;
					icon[i].alpha = alpha;
					skip[i].alpha = alpha;
				}
				
				int misiones_actuales = 0;
				float yt = Screenheight / 2 - box.rect.height / 2 + 45 * yp;
				for( int i = 0; i < 3; i++ ) {
					
					if( Missions.misiones_actuales[i] == null ) {
						misiones_actuales++;
						yt += yp2;
						continue;
					} 

					lab_progress[misiones_actuales].draw();
					
					lab_desc[misiones_actuales].draw();
					
					estrella.rect.y = lab_limit[misiones_actuales].rect.y + lab_limit[misiones_actuales].rect.height/2 - estrella.rect.height/2;
				
					// Stars are centred on the limit label's x: three 20-pixel stars start at -30,
					// -10 and 10 from it.
					float cc = -Missions.misiones_actuales[i].stars * estrella.rect.width/2;
					
					for( int eu = 0; eu < Missions.misiones_actuales[i].stars ; eu++ ) {
						estrella.rect.x = cc + lab_limit[misiones_actuales].rect.x + estrella.rect.width * eu;
						estrella.alpha = lab_limit[misiones_actuales].alpha;
						estrella.draw();
					}
						
					icon[misiones_actuales].draw();

					skip[misiones_actuales].drawlabel();
					
					misiones_actuales++;
					yt += yp2;
				}
				
				face.drawShrink(30);

				level_title.draw();
				
				level_progress.draw();
				
				estrella.rect.x = level_progress.rect.x - estrella.rect.width*1.1f;
				estrella.rect.y = level_progress.rect.y + level_progress.rect.height/2 - estrella.rect.height/2;
				estrella.draw();
				
				stars.draw();
				
				GUI.matrix = Matrix4x4.identity;
				
				// When every mission is done and the panel is open, restart clears and rebuilds
				// the missions and this panel, then hides it.
				if( Missions.missions_complete && show ) {
					
					completionPopup.draw();
					
					if( completionPopup.buttonOK() ) {
						
						Missions.missions_complete = false;
						
						Missions.cleanMissions();
						
						Missions.initMisiones();
						
						init();
						
						setShow(false);
					}
	                
					if( completionPopup.buttonNO() ) {
						setShow(false);
					}
				}
			}
		}
		
		/// <summary>
		/// One step of the completion sequence, in priority order: fade the row out, swap in the
		/// next mission and fade in, then drop the mission from the queue and hide the panel once
		/// the queue is empty. A queued mission starts the sequence only while the panel is open;
		/// otherwise updated missions just get their progress texts refreshed.
		/// </summary>
		public virtual void update() {

			if( hiding ) {
				
			    alpha -= 1 * Time.deltaTime;
				
				if( alpha < -0.5f ) {
				    changeMission();
				}
							
			} else if( showing ) {
				
  				alpha += 1 * Time.deltaTime;

				if( alpha > 1.5f ) {
				    ended = true;
				    showing = false;
				}
							
			} else if( ended ) {
				
				Missions.misiones_cumplidas.RemoveAt(0);
				
				ended = false;

				if( Missions.misiones_cumplidas.Count == 0 ) {
					setHide();
				}
			} else if( Missions.misiones_cumplidas.Count > 0 && show ) {
				//START ANIM ALPHA MISSION COMPLETED
				hiding = true;
				
				MyUnitySingleton.playMissionComplete();
			} else if( Missions.misiones_actualizadas ) {
				updateMissionsValues();
				Missions.misiones_actualizadas = false;
			}
			
		}
		
		/// <summary>
		/// Waits time seconds, then invokes callback; this class is not a MonoBehaviour, so a
		/// caller has to run it with StartCoroutine.
		/// </summary>
		public virtual IEnumerator delayFunction(float time, System.Action callback)
		{
			yield return new WaitForSeconds(time);
			callback();
		}

		public virtual void startAnimAlphaMission(float size) {
			
			alpha = size;

		}
		
		/// <summary>
		/// Clears the completed mission and gets its slot back, refreshes the rank, shows a
		/// level-up reward when Missions reports one, and rewrites the slot's texts and icon, or
		/// blanks them when no mission replaces it; then the row fades back in.
		/// </summary>
		public virtual void changeMission() {
					
			int num = Missions.cleanMissionCompleted();
										
			updateRank();
            if (Missions.gold_award > 0) {

				MyUnitySingleton.playLevelUp();
				
				DefaultGUI.gb_rewards_menu.showBalones(Missions.gold_award, "level_up", string.Empty);
 
            }

			if( Missions.misiones_actuales[num] != null ) {
				
				lab_desc[num].text = LocaleManager.getLiteral(Missions.misiones_actuales[num].description);
				
				string q = string.Empty;
				
				if( Missions.misiones_actuales[num].quota > 1 ) q = LocaleManager.getLiteral("faltan: ") + (Missions.misiones_actuales[num].quota - Missions.misiones_actuales[num].val);
				
				lab_progress[num].text = q;
				
				string limits = string.Empty;
				
				// The limit text is one asterisk per star.
				for( int i = 0; i < Missions.misiones_actuales[num].stars; i++ )
                    limits = limits + "*";
				
				lab_limit[num].text = limits;
				
				// The icon is rebuilt in place by turning its pixel rect back into reference
				// units.
				icon[num] = new GUIObject(Missions.misiones_actuales[num].image, TextAnchor.UpperLeft, icon[num].rect.x / xp, icon[num].rect.y / yp, null);
				
			} else {
				lab_desc[num].text = string.Empty;
				lab_progress[num].text = string.Empty;
				lab_limit[num].text = string.Empty;
			}

			hiding = false;
			showing = true;
		}
		
		/// <summary>
		/// Refreshes the header rank name, rank icon, title and progress, and animates the star bar
		/// to the new percentage.
		/// </summary>
		public virtual void updateRank() {
			
			DefaultGUI.userBarMoney.text = LocaleManager.getLiteral(Missions.actual_rank.name);
			
            face = new GUIObject("logros/icon_" + Missions.actual_rank.id, TextAnchor.UpperCenter, -224, mission_bg.rect.yMin / yp + 361, null);
            
            level_title.text = LocaleManager.getLiteral("Level") + " " + Missions.actual_rank.id + ": " + LocaleManager.getLiteral(Missions.actual_rank.name);
			
			level_progress.text = Missions.actual_stars + "/" + Missions.actual_rank.stars;
			
			int limite = 100 * Missions.actual_stars / Missions.actual_rank.stars;
			
			stars.updateStars( limite );
		}
		
		/// <summary>
		/// Rewrites only the remaining-count texts; a quota of 1 shows nothing.
		/// </summary>
		public virtual void updateMissionsValues() {
			Missions.Mission m0 = null;
			for( int i = 0; i < 3; i++ ) {
				
				m0 = Missions.misiones_actuales[i];
				
				if( m0 == null ) {
					continue;
				}
				
				string q = string.Empty;
				
				if( m0.quota > 1 ) q = LocaleManager.getLiteral("faltan: ") + (m0.quota - m0.val);

				lab_progress[i].text = q;

			}			
		}
	}
	
	/// <summary>
	/// RowFeeder opens a gap below one row across several parallel lists of GUIObjects, moving
	/// later rows down by up to 100 * yp pixels at 400 pixels per second and closing at 800. In a
	/// list marked pijama, the chosen row's height also grows to fill the gap.
	/// </summary>
	[System.Serializable]
	public class RowFeeder
	{
		public int element;

		public int new_element;
		
		/// <summary>
		/// Original y of each row. AddList rebuilds it from the list just added, so every list is
		/// moved using the positions of the last one.
		/// </summary>
		public UnityScript.Lang.Array minx;
		
		public UnityScript.Lang.Array lists;
		
		public float actualx;
		
		public float maxx;
		
		public bool growing;
		
		public bool decreasing;
		
		public float speed; // strip Pixels per second

		public int pijama;

		public float base_height;

        public RowFeeder()
        {
			element = -1;
			
			new_element = -1;
			
			minx = new UnityScript.Lang.Array();
			
			lists = new UnityScript.Lang.Array();

            maxx = 100 * yp;
			
			speed = 400;
			
			pijama = -1;
		}
		
		public virtual void AddList( GUIObject[] l1 ) {
			AddList(l1, false);
		}
		
		/// <summary>
		/// Registers a list; with is_pijama its first row's height becomes the base height of the
		/// growing band.
		/// </summary>
		public virtual void AddList( GUIObject[] l1, bool is_pijama ) {
			
			lists.Add(l1);
			
			minx = new UnityScript.Lang.Array();
			
			float m = 0;
			
			for( int i = 0; i < l1.Length; ++i )
			{
				
				if( l1[i] != null ) {
					
					m = l1[i].rect.y;
					
					minx.Add( m );
					
				}
				
			}
			
			
			if( is_pijama ) {
				
				pijama = lists.Count - 1;
				
				m = l1[0].rect.height;
				
				base_height = m;
				
			}
			
		}
		
		/// <summary>
		/// Call once per frame; advances whichever animation is running.
		/// </summary>
		public virtual void update() {

            if (growing) {
                grow();
            }
            else if(decreasing == true)
            {
                decrease();
            }
            
		}
		
		/// <summary>
		/// Opens the gap under row el. If a gap is open it closes first and el is remembered; when
		/// closing ends el opens unless it is the same row, so calling twice with one row toggles
		/// it closed.
		/// </summary>
		public virtual void startGrowing( int el ) {
			
			if( actualx > 0 ) {
				
				decreasing = true;
				new_element = el;
				
			} else {
				
				growing = true;
				element = el;
			
			}
			
		}
		
		/// <summary>
		/// Moves every row after element down by the current gap from its original y, in every
		/// list.
		/// </summary>
		private void grow()
		{
			if( actualx < maxx ) {
				
				actualx += speed * Time.deltaTime; 
			
			} else {
				actualx = maxx;
				growing = false;
			}
			
			GUIObject[] l;

			float left;

			for( int i0 = 0; i0 < lists.Count; i0++ ) {

				l = lists[i0] as GUIObject[];
				
				if( l == null ) {
					continue;
				}
				
				for( int i = element + 1; i < l.Length; ++i )
				{
					left = (float)System.Convert.ChangeType(minx[i], typeof(float));
				
					l[i].rect.y = left + actualx;
				}
				
			}
			
			if( pijama >= 0 ) {
				
				(lists[pijama] as GUIObject[])[element].rect.height = actualx + base_height;
				
			}
		}

		/// <summary>
		/// Closes the gap twice as fast as it opened, then starts any pending row.
		/// </summary>
		private void decrease()
		{
			if( actualx > 0 ) {
				
				actualx -= 2 * speed * Time.deltaTime;
					
			} else {
				actualx = 0;
				decreasing = false;
			}
			
			GUIObject[] l;

			float left;

			for( int i0 = 0; i0 < lists.Count; i0++ ) {

				l = lists[i0] as GUIObject[];

				if( l == null ) {
					continue;
				}

				for( int i = element + 1; i < l.Length; ++i )
				{
					left = (float)System.Convert.ChangeType(minx[i], typeof(float));

					l[i].rect.y = left + actualx;
				}

			}
			
			
			if( pijama >= 0 ) {
				
				(lists[pijama] as GUIObject[])[element].rect.height = base_height + actualx;
				
			}
			
			if( !decreasing ) {
				if( new_element != -1 ) {
					if( element != new_element ) {
						
						startGrowing( new_element );
												
					}
					new_element = -1;
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// GUIPremioBalones is a reward panel that slides down from above the top-right corner, stays
	/// about five seconds and slides back up.
	/// </summary>
	[System.Serializable]
	public class GUIPremioBalones
	{
		
		private GUIObject sombramenu;
		
		private GUIObject cajamenu;

        private GUIObject button_accept;
        
		private GUILabel text;
		
		private GUILabel text_gb;
		
		private GUIObject gbicon;
		
		public bool show;
		
		private float showTime;
		
		private bool hidding;
		
		private int award;
		
		public GUIPremioBalones() {
			
			cajamenu = new GUIObject("newGUI/taula_stats", TextAnchor.UpperRight, 10, -160, null);
			
			// Shadow strip under the header, as wide as the panel less 4 scaled pixels.
			sombramenu = new GUIObject("newGUI/sombramenu", TextAnchor.UpperLeft, (cajamenu.rect.x / xp) + 2, headerBar1.rect.yMax / yp, null);
			
			sombramenu.rect.width = cajamenu.rect.width - 4 * xp;
			
			text = new GUILabel(TextAnchor.UpperLeft, "ola ke ase", "leftlabelblack", (cajamenu.rect.xMin / xp) + 20, (sombramenu.rect.yMax / yp) - 5, cajamenu.rect.width / xp - 40, 50);
		
			gbicon = new GUIObject("newGUI/golden_ball2", TextAnchor.UpperLeft, (cajamenu.rect.xMin / xp) + 20, cajamenu.rect.yMax / yp - 55, null);
			
			text_gb = new GUILabel(TextAnchor.UpperLeft, "+3,000", "leftlabelblack", (gbicon.rect.xMax / xp) + 10, (gbicon.rect.yMin / yp), 100, (gbicon.rect.height / yp));
			
			button_accept = new GUIObject(LocaleManager.getLiteral("Accept"), TextAnchor.UpperLeft, (cajamenu.rect.xMax / xp) - 175, cajamenu.rect.yMax / yp - 55, default_skin.GetStyle("buttongolden") );

        }
		
		/// <summary>
		/// Credits balones at once and shows the panel. golden_balls_award_current is set to the
		/// balance before the credit, so updateGoldenBallsAward counts the header up from the old
		/// total to the new one.
		/// </summary>
		public virtual void showBalones( int balones, string lab, string extra ) {
			
			Tracker.trackCoinsRewardEvent( lab + extra, balones );
			
			award = balones;
			
			text_gb.text = "+" + DefaultGUI.formatNumber( balones + string.Empty );

            text.text = LocaleManager.getLiteral(lab);

            show = true;
			
			showTime = Time.time;
			
			hidding = false;
			
			golden_balls_award_current = GlobalData.golden_balls;
			
			GlobalData.addGoldenBalls( balones );
			
			golden_balls_award_rest += award;
			
			MyUnitySingleton.playMoneyAward();
			
		}

		/// <summary>
		/// Slides 150 reference units over 0.6 seconds each way; the shadow fades with it and is
		/// drawn after the matrix reset, so it stays still. Hiding starts 5 seconds after showTime,
		/// which includes the slide-in.
		/// </summary>
		public virtual void draw() {
			
			if( !show ) return;

			float edgeDuration = 0.6f;
			
			float alphaDiff = Time.time - showTime;
			
			if( !(alphaDiff <= edgeDuration) ) alphaDiff = edgeDuration;

			alphaDiff /= edgeDuration;

			float diffsize = 0;

            float topen = 5f;
			
			if( !hidding ) {
				
				diffsize = -(1 - alphaDiff) * 150 * yp;
                sombramenu.alpha = alphaDiff;
						
			} else {
				
				diffsize = -alphaDiff * 150 * yp;
                sombramenu.alpha = 1 - alphaDiff;
						
			}

			GUI.matrix = Matrix4x4.TRS(new Vector3(0, diffsize, 0), Quaternion.identity, Vector3.one);

            cajamenu.draw();

            text.draw();

            gbicon.draw();

            text_gb.draw();

			GUI.matrix = Matrix4x4.identity;
			
            sombramenu.drawFill();
			
			if( hidding && !(alphaDiff < 1) ) show = false;
			
			if( !hidding) {
				
				float tt = Time.time - showTime;
				
				if( !(tt <= topen) ) {
					
					showTime = Time.time;
					hidding = true;
					
				}
				
			}
			
		}

	}
	
	/// <summary>
	/// TutorialState holds flags shared by the scene and all GUIObjects. is_tutorial_top marks a
	/// step in progress and any GUIObject click clears it; draw_flecha asks for the arrow. With
	/// flecha_autonoma, flecha_x and flecha_y are the screen point OnGUI puts the arrow at;
	/// otherwise they are the offsets stored by setTutorial.
	/// </summary>
	[System.Serializable]
	public class TutorialState
	{
		public bool is_tutorial_top;
		public bool draw_flecha;
		public bool flecha_autonoma;
		public float flecha_x;
		public float flecha_y;
		
		public TutorialState()
		{
		}
	}
	
	[System.Serializable]
	public class GUIPlayer
	{
		/// <summary>
		/// Inset of the photo in reference units, used both for drawing and clicking.
		/// </summary>
		private float faceShrink = 20;
		/// <summary>
		/// The player.
		/// </summary>
		public Player player;
		/// <summary>
		/// The photo.
		/// </summary>
		public GUIObject photo;
		/// <summary>
		/// The back.
		/// </summary>
		public GUIObject back;
		
		public GUIObject back_average;
		
		public Rect dorsal_rect;
		public string dorsal = "1";
		
		public GUIObject average;
		
		public GUIObject sanction;
		/// <summary>
		/// The lesion.
		/// </summary>
		public GUIObject lesion;
		
		public GUIObject light;
		
		public Color average_color;

		public int animation = 0; // 0 - sin animacion
								 // 1 - Anim barra avg
								 // 2 - Anim de avg subiendo
								 // 3 - Anim sancion
								 // 4 - Anim Lesion
								 // 5 - Anim de avg bajando
		public float animation_time;
	
		public float animation_limit;
		
		public float animation_current;
		
		public float animation_base_width;

		/// <summary>
		/// Builds the card: photo, role plate, average bar scaled to average / 99 at double height,
		/// number, and sanction and injury icons. The sanction icon shows for a sanction of 1 or
		/// more or 3 or more yellow cards, switching image when sanction is above 0; the injury
		/// icon shows for injured of 1 or more.
		/// </summary>
		public GUIPlayer( Player pl, float x, float y, Texture2D tex ) {
			
			player = pl;
			player.Average();
			
			photo = new GUIObject("newGUI/boto_powerup_equipo_on", TextAnchor.UpperLeft, x, y, null );
			photo.setTexture1( tex );

			back = new GUIObject("newGUI/pastilla_jugador_alineacion", TextAnchor.UpperLeft, (photo.rect.x / xp) + faceShrink, (photo.rect.y / yp) + 88, null);

            back_average = new GUIObject("newGUI/avg_back", TextAnchor.UpperLeft, (photo.rect.x / xp) + faceShrink + 52, (photo.rect.y / yp) + 64, null);
			
			dorsal_rect = new Rect(back.rect.xMin, back.rect.yMin, 22 * xp, 22 * yp);
			dorsal = "" + player.dorsal;

            average = new GUIObject("newGUI/fondo_energia", TextAnchor.UpperLeft, back.rect.xMin / xp + 23, back.rect.yMin / yp + 1, null );
			animation_base_width = average.rect.width;
			average.rect.width = average.rect.width * player.average / 99;
			average.rect.height = average.rect.height * 2;
			
			average_color = getColorBarra( player.average );
			
			animation_current = player.stamina;
			
			string spr = "icon_tarjetas01";
			
			if( player.sanction > 0 )
				spr = "icon_tarjetas02";
			
			sanction = new GUIObject("newGUI/" + spr, TextAnchor.UpperLeft, photo.rect.xMax / xp - 55, photo.rect.yMin / yp + 25, null );
			
            lesion = new GUIObject("newGUI/icon_lesion", TextAnchor.UpperLeft, photo.rect.xMin / xp, photo.rect.yMin / yp + 25, null );
			
			if( player.injured < 1 ) lesion.alpha = 0;
			
			if( player.sanction < 1 && player.yellow_cards < 3 ) sanction.alpha = 0;

            light = new GUIObject("newGUI/luz_alineacion01", TextAnchor.UpperLeft, x -50, y - 68, null );
			
			setPastilla( getPastillaPosition() );
		}
	
		/// <summary>
		/// Starts the animation.
		/// </summary>
		/// <param name='limit'>
		/// Limit.
		/// </param>
		public virtual void startAnimation( float limit ) {
			
			// Phase 1 grows the bar toward limit, capped at 99, at one unit per second of elapsed
			// time; phase 2 then pulses it for half a second.
			animation = 1;
			
			if( limit > 99 ) limit = 99;
			
			animation_limit = limit;
			
			animation_time = Time.time;
			
		}
		
		/// <summary>
		/// Starts another phase directly, such as 3 or 4 to fade the sanction or injury icon out
		/// over one second.
		/// </summary>
		public virtual void startAnimationType( int type ) {
			
			animation = type;
			
			animation_time = Time.time;
			
		}
		
		/// <summary>
		/// Gets the color barra.
		/// </summary>
		/// <returns>
		/// The color barra.
		/// </returns>
		/// <param name='valor'>
		/// Valor.
		/// </param>
		public virtual Color getColorBarra( float valor ) {
            
            // Same red-yellow-green ramp as GUIStars.getColorBarra.
            float finose = 33;
            float finovirgo = 99;
            
            float centro = (finovirgo+finose)/2;
            
            float red;

			if( valor < centro ) red = 255;
			else if (valor >= finovirgo) red = 0;
			else red = (-255.0f / (finovirgo - centro) * (valor - centro) + 255.0f);

            red = (red / 255.0f);
                                        
            float green;
            
            if( valor >= centro ) green = 255;
			else if (valor <= finose) green = 0;
			else green = (255.0f / (centro - finose) * (valor - finose) + 0);
            
            green = (green / 255.0f);
            
			return new Color(red,green	,0);
		}
		
		/// <summary>
		/// Sets the pastilla.
		/// </summary>
		/// <param name='tex'>
		/// Tex.
		/// </param>
		public virtual void setPastilla( Texture tex ) {
			
			back.setTexture1( tex );
			
		}

		public virtual void setPastilla() {
			
			back.setTexture1( getPastillaPosition() );
			
		}
		
		
		/// <summary>
		/// Gets the pastilla.
		/// </summary>
		/// <returns>
		/// The pastilla.
		/// </returns>
		public virtual Texture getPastilla() {
			
			return back.tx;
			
		}
		
		/// <summary>
		/// Updates the animation of the players stats.
		/// </summary>
		public virtual void updateAnim() {
			
			if( animation == 1 ) // Animate Widget AVG
			{
				
				// Elapsed seconds times one, so going from 60 to 70 takes ten seconds.
				animation_current += (Time.time - animation_time) * 1;	// Speed
			
				animation_time = Time.time;
			
				if( animation_current > animation_limit ) {
					
					animation = 2;
				
					animation_current = animation_limit;
				
				}
				
				average.rect.width = animation_base_width * ( animation_current / 99);
	
				average_color = getColorBarra( animation_current );
			
			} 
			
			// Phases 2 and 5 end after half a second; 3 and 4 fade their icon over one second.
			if( animation == 2 ) { // Fase avg subida
				
				if( (Time.time - animation_time) > 0.5 )
					animation = 0;
				
			} else if( animation == 3 ) { // Sanction
				
				sanction.alpha = 1 - (Time.time - animation_time);
				
				if( sanction.alpha <= 0 ) {
					
					sanction.alpha = 0;
					animation = 0;
					
				}
				
			} else if( animation == 4 ) { // Lesion
				
				lesion.alpha = 1 - (Time.time - animation_time);
				
				if( lesion.alpha <= 0 ) {
					
					lesion.alpha = 0;
					animation = 0;
					
				}
				
			} else if( animation == 5 ) { // Fase avg bajada
				
				if( (Time.time - animation_time) > 0.5 )
					animation = 0;
				
			}
			
		}

		public virtual void draw() {
			
			updateAnim();
			
			photo.drawShrink(faceShrink);
			
			back.draw();

			GUI.color = average_color;
			
			// In phase 2 the bar grows by up to 10 reference units per side and back: sin(t * pi /
			// 0.5) peaks a quarter second in and returns to 0 at half a second.
			if( animation == 2 )
				average.drawShrink( -10 * Mathf.Sin( (Time.time - animation_time) * Mathf.PI / 0.5f ) );
			else
				average.drawFill();
			
			GUI.color = Color.white;
			
			sanction.drawShrink(15);
			lesion.drawShrink(15);
			
			back_average.draw();	
		
			GUI.Label( dorsal_rect, dorsal, "dinamiccenteredwhite");
            GUI.Label( back_average.rect, ""+player.average, "dinamiccenteredblack");

		}
		
		/// <summary>
		/// The light's inset pulses between 55 and 75 units behind the card.
		/// </summary>
		public virtual void drawLight() {
			
			light.drawShrink(65 - 10 * Mathf.Sin( Time.time * 10));
			
			draw();
			
		}
		
		/// <summary>
		/// Same drawing as draw, with the photo as the clickable part.
		/// </summary>
		public virtual bool button() {
			
			updateAnim();
			
			bool ret = photo.buttonShrink(faceShrink);
			
			back.draw();

			GUI.color = average_color;
			
			if( animation == 2 )
				average.drawFillShrink( -10 * Mathf.Sin( (Time.time - animation_time) * Mathf.PI / 0.5f ) );
			else
				average.drawFill();
			
			GUI.color = Color.white;
			
			sanction.drawShrink(15);
			lesion.drawShrink(15);
			
			back_average.draw();

            GUI.Label( dorsal_rect, dorsal, "dinamiccenteredwhite");
            GUI.Label( back_average.rect, ""+player.average, "dinamiccenteredblack");
			
			return ret;
		}
		
		/// <summary>
		/// Draws the card at twice the scale under a translation built from the screen centre, the
		/// card's position and how far the view has scrolled since initscrollposition, then
		/// restores the matrix.
		/// </summary>
		public virtual bool buttonShrinkScroll( Vector2 scroll ) {
			
            Matrix4x4 mtOld = GUI.matrix;
			
			int scale = 2;
			
			float ty = DefaultGUI.Screenheight / scale + photo.rect.y;
			float tx = DefaultGUI.Screenwidth / scale + (DefaultGUI.initscrollposition - (scroll.x - photo.rect.x));

            GUI.matrix = Matrix4x4.TRS(new Vector3(-tx, -ty, 0), Quaternion.identity, new Vector3(scale, scale, scale));

			bool ret = button();
			
			GUI.matrix = mtOld;
			
			return ret;
		}
        
		/// <summary>
		/// The light's inset pulses between 45 and 55 units.
		/// </summary>
		public virtual bool buttonLight() {
			
			light.drawShrink(50 - 5 * Mathf.Sin( Time.time * 10));
			
			return button();
		}
		
		public virtual void changePlayer( Player pl, Texture2D tex, Texture2D pastilla ) {
			
			player = pl;
			
			photo.setTexture1( tex );
			
			dorsal = "" + player.dorsal;
			
			setPastilla( pastilla );
			
            average = new GUIObject("newGUI/fondo_energia", TextAnchor.UpperLeft, back.rect.xMin / xp + 23, back.rect.yMin / yp + 1, null );
			animation_base_width = average.rect.width;
			average.rect.width = average.rect.width * player.average / 99;
			average.rect.height = average.rect.height * 2;
			
			average_color = getColorBarra( player.average );
			
			string spr = "icon_tarjetas01";
			
			if( player.sanction > 0 )
				spr = "icon_tarjetas02";
			
			sanction = new GUIObject("newGUI/" + spr, TextAnchor.UpperLeft, photo.rect.xMax / xp - 60, photo.rect.yMin / yp + 28, null );

			lesion = new GUIObject("newGUI/icon_lesion", TextAnchor.UpperLeft, photo.rect.xMax / xp - 60, photo.rect.yMin / yp + 50, null );
			
			if( player.injured < 1 ) lesion.alpha = 0;
			
			if( player.sanction < 1 && player.yellow_cards < 3 ) sanction.alpha = 0;

			setPastilla( getPastillaPosition() );
			
		}
		
		/// <summary>
		/// Plate texture by role letter G, D, M or F; a player who cannot play, or has any other
		/// role, gets the sancionat plate.
		/// </summary>
		private Texture2D getPastillaPosition() {
			
			Texture2D pastilla = null;
			
			if( player.canPlay() ) {
				
				if( player.rol.Equals("G") ) {
					
					pastilla = (Texture2D) Resources.Load("newGUI/pastilla_alineacion_portero");
					
				} else if( player.rol.Equals("D") ) {
					
					pastilla = (Texture2D) Resources.Load("newGUI/pastilla_alineacion_defensa");
					
				} else if( player.rol.Equals("M") ) {
					
					pastilla = (Texture2D) Resources.Load("newGUI/pastilla_alineacion_migcampista");
					
				} else if( player.rol.Equals("F") ) {
				
					pastilla = (Texture2D) Resources.Load("newGUI/pastilla_alineacion_davanter");
				
				} else {
					
					pastilla = (Texture2D) Resources.Load("newGUI/pastilla_alineacion_sancionat");
					
				}
				
			} else {
				
				pastilla = (Texture2D) Resources.Load("newGUI/pastilla_alineacion_sancionat");
				
			}
			
			return pastilla;
			
		}
	
	}
	
	/// <summary>
	/// GUIPopupIAP is a purchase popup with icon, title, description, cost and two buttons, either
	/// for spending coins (type coins) or for a store product; draw returns true when a purchase
	/// went through or was requested.
	/// </summary>
	[System.Serializable]
	public class GUIPopupIAP
	{
		
		public GUIObject bg;
		
		public GUIObject creueta;
		
		public GUILabel title;
		
		public GUILabel desctiption;
		
		public GUIObject icon;

        public GUIObject button_cancel;

        public GUIObject button_ok;

		public float quant = 0;
		
		public string quant_iap = "0€";
		
		public string type = "coins";
		
		public string title_label;
		
		public bool popupoption2;
		
		public GUIGoldCost cost;
		
		public DefaultGUI parent;
		
		public bool canRetry = false;
		
		public bool visible = false;
		
		public InAppBase.InAppProduct product;

        /// <summary>
        /// Coin popup: p is parsed as the coin amount only when ty is coins.
        /// </summary>
        public GUIPopupIAP(DefaultGUI par, string t, string d, string p, string ty, string i, bool op) {
			
			parent = par;
			
			title_label = t;
			
			type = ty;
			
			if( type == "coins" ) quant = UnityScript.Lang.UnityBuiltins.parseInt(p);
			
			popupoption2 = op;
			
			this.createGUI(t,d,i);
			
		}
		
		/// <summary>
		/// Product popup: shows the product's price string and localized texts.
		/// </summary>
		public GUIPopupIAP( DefaultGUI par, InAppBase.InAppProduct prod ) {

			parent = par;
			product = prod;
			quant_iap = prod.price;
			type = prod.name_id;
			title_label = prod.name_literal;
			this.createGUI(LocaleManager.getLiteral(prod.name_literal),LocaleManager.getLiteral(prod.desc_literal),prod.icon);
		}
		
		private void createGUI( string t, string d, string i ) {
			
			canRetry = false;
			
			
			bg = new GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, 0, 0, null );
			
			creueta = new GUIObject("newGUI/boton_borrar2", TextAnchor.MiddleCenter, (bg.rect.width / 2) / xp - 18, - (bg.rect.height / 2)/yp + 28, null );
			
            // Layout is in reference units from the background's corner; several vertical offsets
            // divide by xp, which equals yp as loadSkin sets them.
            title = new GUILabel(TextAnchor.UpperLeft, t, "leftlabelwhite", (bg.rect.xMin / xp) + 14, (bg.rect.yMin / xp) + 12, 333, 34);
			
			string q = "0";
			
			if( type == "coins" ) q = Mathf.Floor(quant) + "";
			else q = quant_iap;
			
			// Non-coin types show the price text as money.
			cost = new GUIGoldCost( q, TextAnchor.UpperLeft, (bg.rect.xMin / xp) + 145, (bg.rect.yMin / xp) + 240, type != "coins" );
			
			desctiption = new GUILabel(TextAnchor.UpperLeft, d, "leftlabelblack", bg.rect.xMin / xp + 150, bg.rect.yMin / xp + 10, 190, 250);
			
			icon = new GUIObject(i, TextAnchor.UpperLeft, (bg.rect.xMin / xp) + 15, (bg.rect.yMin / yp) + 65, null );
				
			// popupoption2 turns the left button into watch-video and enables the close cross.
			if( popupoption2 ) {
				
				button_cancel = new GUIObject( LocaleManager.getLiteral("watch_video"), TextAnchor.UpperLeft, (bg.rect.xMin / xp) + 15, (bg.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic") );
				
				button_ok = new GUIObject( LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, (bg.rect.xMin / xp) + 185, (bg.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic") );
				
			} else {
				
				button_cancel = new GUIObject( LocaleManager.getLiteral("cancel"), TextAnchor.UpperLeft, (bg.rect.xMin / xp) + 15, (bg.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic") );
				
				button_ok = new GUIObject( LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, (bg.rect.xMin / xp) + 185, (bg.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic") );
				
			}
			
			visible = false;
			
		}
		
		public virtual bool draw() {

			if( visible ) {
				
				Color oldcolor = GUI.color;
				GUI.color = Color.black;
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, (float) (0.7));
				
				GUI.DrawTexture( fullWindowRect, textoverlay );
				
				GUI.color = oldcolor;
				
				bg.draw();
				
				icon.draw();
				
				title.draw();
				
				desctiption.draw();
				
				cost.draw();
				
				if( popupoption2 ) if( creueta.button() ) visible = false;
				
				// With option 2, cancel hides the popup and plays a rewarded video when one is
				// available; its callback sets canRetry.
				if( button_cancel.button() ) {
					if( !popupoption2 ) {
						
						visible = false;
						
					} else {
						
						visible = false;
						
						if( AdVideoManager.isAwardedVideoAvailable("RetryLottery") ) {
							AdVideoManager.ShowAwardedVideo("RetryLottery", (name, n) => {
								canRetry = true;
							});
						}
						
					}
				}
				
				if( button_ok.button() ) {
					
					visible = false;
					
					// Coins: when the balance covers DefaultGUI.cant_popGoldenBalls it is charged
					// under the title and the parent's balonesCallback acts on
					// referer_popGoldenBalls; otherwise the store opens and false is returned.
					// Other types request the store purchase.
					if( type == "coins" ) {
						
						
						if( GlobalData.golden_balls >= DefaultGUI.cant_popGoldenBalls ) {
							
							DefaultGUI.substractGoldenBalls( DefaultGUI.cant_popGoldenBalls, title_label );
							
							parent.balonesCallback();	
							
							return true;
						} else {
							Store.selected_type = 0;
				
							Store.prev_scene = Application.loadedLevelName;
							
							GlobalData.closeGame = true;
			
							jumpScene("store",true);
							return false;
						}
						
					} else {
						
						if( product != null )
							InAppBase.GetInstance().RequestPurchase(product.name_id);
						
					}
					
					return true;
				}
				
			}
			
			// When nothing was bought, returns canRetry, which stays true on every later call once
			// a rewarded video has finished.
			return canRetry;
		}
	}
	
	/// <summary>
	/// GUIPopupBuyMatches shows two purchase panels, one raising the games limit and one refilling
	/// games, with a countdown to the next free game; createGUI must run before draw.
	/// </summary>
	[System.Serializable]
	public class GUIPopupBuyMatches
	{
		
		public GUIObject buy_bg1;
		
		public GUILabel buy_title1;
		
		public GUIGoldCost buy_cost1;
		
		public GUILabel buy_desctiption1;
		
		public GUIObject buy_icon1;

        public GUIObject buy_button_ok1;

        public GUIObject buy_bg2;
		
		public GUILabel buy_title2;
		
		public GUIGoldCost buy_cost2;
		
		public GUILabel buy_desctiption2;
		
		public GUILabel buy_time2;

        public GUILabel buy_games2;
		
		public GUIObject buy_icon2;

        public GUIObject buy_button_ok2;

        public GUIObject but_video;

		public InAppBase.InAppProduct iapIncrease;
		
		public InAppBase.InAppProduct iapRefill;
		
		private GUIObject close_card_view;
		
		public bool visible = false;
		
		private int games_left_limit = GlobalData.default_games_left_limit;
		
		private int games_left_num;
		
		private DateTime last_time;
		
		public GUIPopupBuyMatches( DateTime lt ) {
			
			iapIncrease = InAppBase.GetInstance().getProductByNameID( InAppSSAmerica.increase_limit );
			
			iapRefill = InAppBase.GetInstance().getProductByNameID( InAppSSAmerica.refill_games );
			
			visible = false;
			
			last_time = lt;
			
			// Limit saved after a purchase, else the default.
			games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit", GlobalData.default_games_left_limit);
			
			games_left_num = GlobalData.getCurrentGamesLeft();
		}
		
		/// <summary>
		/// Builds both panels, looking products up again if they were null at construction. With an
		/// award video available the refill panel gets a watch-video button beside purchase;
		/// otherwise purchase is centred.
		/// </summary>
		public virtual void createGUI() {
			
			buy_bg1 = new GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, -220, 0, null );
			
			if( iapIncrease == null ) iapIncrease = InAppBase.GetInstance().getProductByNameID( InAppSSAmerica.increase_limit );
			
			if( iapRefill == null ) iapRefill = InAppBase.GetInstance().getProductByNameID( InAppSSAmerica.refill_games );
			
			buy_title1 = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(iapIncrease.name_literal), "leftlabelwhite", (buy_bg1.rect.xMin / xp) + 14, (buy_bg1.rect.yMin / xp) + 12, 333, 34);
			
			buy_cost1 = new GUIGoldCost(iapIncrease.price, TextAnchor.UpperLeft, (buy_bg1.rect.xMin / xp) + 115, (buy_bg1.rect.yMin / xp) + 250, true );
			
			buy_desctiption1 = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(iapIncrease.desc_literal), "leftlabelblack", buy_bg1.rect.xMin / xp + 150, buy_bg1.rect.yMin / xp + 10, 190, 250);
			
			buy_icon1 = new GUIObject(iapIncrease.icon, TextAnchor.UpperLeft, (buy_bg1.rect.xMin / xp) + 15, (buy_bg1.rect.yMin / yp) + 85, null );
			
			buy_button_ok1 = new GUIObject( LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, (buy_bg1.rect.xMin / xp) + 100, (buy_bg1.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic"));
			
			buy_bg2 = new GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.MiddleCenter, 220, 0, null );
			
			buy_title2 = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(iapRefill.name_literal), "leftlabelwhite", (buy_bg2.rect.xMin / xp) + 14, (buy_bg2.rect.yMin / xp) + 12, 333, 34);
			
			buy_cost2 = new GUIGoldCost(iapRefill.price, TextAnchor.UpperLeft, (buy_bg2.rect.xMin / xp) + 115, (buy_bg2.rect.yMin / xp) + 250, true );
			
			buy_desctiption2 = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral(iapRefill.desc_literal), "leftlabelblack", buy_bg2.rect.xMin / xp + 150, buy_bg2.rect.yMin / xp + 10, 190, 250);
			
			buy_games2 = new GUILabel(TextAnchor.UpperLeft, games_left_num + " " +  LocaleManager.getLiteral("Games left"), "leftlabelblack", buy_bg2.rect.xMin / xp + 150, buy_bg2.rect.yMin / xp + 170, 190, 50);
			
			buy_time2 = new GUILabel(TextAnchor.UpperLeft, LocaleManager.getLiteral("Full"), "leftlabelblack", buy_bg2.rect.xMin / xp + 150, buy_bg2.rect.yMin / xp + 200, 190, 50);
			
			buy_icon2 = new GUIObject(iapRefill.icon, TextAnchor.UpperLeft, (buy_bg2.rect.xMin / xp) + 15, (buy_bg2.rect.yMin / yp) + 85, null );

            if (VideoHelper.IsThereAwardVideo())
            {

                buy_button_ok2 = new GUIObject(LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, (buy_bg2.rect.xMin / xp) + 10, (buy_bg2.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic"));

                but_video = new GUIObject(LocaleManager.getLiteral("watch_video"), TextAnchor.UpperLeft, (buy_bg2.rect.xMin / xp) + 190, (buy_bg2.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic"));

            }
            else
            {

                buy_button_ok2 = new GUIObject(LocaleManager.getLiteral("purchase"), TextAnchor.UpperLeft, (buy_bg2.rect.xMin / xp) + 100, (buy_bg2.rect.yMax / yp) - 77, default_skin.GetStyle("buttontactic"));

                but_video = null;
            }
			
			close_card_view = new GUIObject("newGUI/boton_borrar", TextAnchor.UpperRight, 10,40, null );
			
		}
		
		public virtual bool draw() {
			
			if( !visible ) return false;
			
			DefaultGUI.fillFondoNegro();
			
			if( close_card_view.buttonShrink(10) ) visible = false;
			
			// The increase panel is disabled once the stored limit is above the default.
			if( GlobalData.default_games_left_limit < games_left_limit ) GUI.enabled = false;
			
			buy_bg1.draw();
			
			buy_title1.draw();
			
			buy_cost1.draw();
			
			buy_desctiption1.draw();
			
			buy_icon1.draw();
			
			
			if( buy_button_ok1.button() ) {
				
				if( iapIncrease != null )
					InAppBase.GetInstance().RequestPurchase(iapIncrease.name_id);
				
				return true;
			}
			
			GUI.enabled = true;

			// The refill panel is disabled when games are full; otherwise the countdown advances.
			if( games_left_num >= games_left_limit )
				GUI.enabled = false;
			else
				updateTime();

			buy_bg2.draw();
			
			buy_title2.draw();
			
			buy_cost2.draw();
			
			buy_desctiption2.draw();
			
			buy_time2.draw();

			buy_games2.draw();
			
			buy_icon2.draw();
			
			
			if( buy_button_ok2.button() ) {
				
				if( iapRefill != null )
					InAppBase.GetInstance().RequestPurchase(iapRefill.name_id);
				
				return true;
			}


            if( VideoHelper.IsThereAwardVideo() && but_video != null && but_video.button() ) {

                VideoHelper.RefillVideo();

                return true;
            }
			
			
			return false;
		}
		
		/// <summary>
		/// Counts down 30 minutes from last_time: after 1000 seconds it shows 13:20. When the time
		/// runs out a game is added to the local count and the clock restarts, and the label reads
		/// Full once the limit is reached.
		/// </summary>
		private void updateTime() {
			
			double seconds = DateTime.Now.Subtract(last_time).TotalSeconds;
			
			seconds = 30 * 60 - seconds;
			
			if( seconds <= 0 ) {
				
				seconds = 30 * 60;
				last_time = DateTime.Now;
				
				games_left_num++;

				buy_games2.text = games_left_num + " " +  LocaleManager.getLiteral("Games left");
				
			}
			
			int minutes = (int) Mathf.Floor( (float) (seconds / 60));
			
			seconds = seconds - minutes * 60;
			
			int seconds2 = (int)Mathf.Floor( (float) seconds);
			
			if( games_left_num >= games_left_limit )
				buy_time2.text = LocaleManager.getLiteral("Full");
			else
				buy_time2.text = (minutes < 10 ? "0" : "") + minutes + ":" + (seconds2 < 10 ? "0" : "") + seconds2;
			
		}
		
	}
}
