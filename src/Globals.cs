/*
 * Runs a football match scene on top of a native simulation library. Each Update sends touch or
 * joystick input, ticks the simulation, reads every actor's position and animation state into two
 * shared arrays, and poses the instantiated players, keepers, referees and ball from them. OnGUI
 * draws the scoreboard, buttons and event banners and reacts to the game code that Update stores
 * in result, while processState plays the matching sounds. Start runs initScene, initGuiObjects
 * and initLogic in that order. Goals start a replay that feeds recorded frames through the same
 * posing path, and pause, halftime and match end move through GlobalData flags.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using System;
using System.Collections.Generic;
public class Globals : MonoBehaviour {
	//define states
	public const int STOPPED = 0;
	public const int RUNNING = 1;
	public const int JUMPING = 2;
	public const int SHOOTING = 3;
	public const int TACKLE = 4;
	public const int CELEBRATION = 5;
	public const int ONFLOOR = 6;
	public const int BAND = 7;
	public const int WAIT_BAND = 8;
	public const int STOPPED_WITH_BALL = 9;
	public const int RUNNING_WITH_BALL = 10;
	public const int PUSH = 11;
	public const int FLOOR = 12;
	public const int SORROW = 13;
	public const int IDLEWALL = 14;
	public const int SHOOT_BAND = 15;
	public const int ENCOUNTER = 16;
	public const int STEAL = 17;
	public const int TIRED = 18;
	public const int WALK = 19;
	public const int MIDWALK = 20;
	public const int TURN = 21;
	//define keeper states
	public const int KEEPER_STOPPED = 0;
	public const int KEEPER_STOPPED_WITH_BALL = 1;
	public const int KEEPER_RUNNING = 2;
	public const int KEEPER_RUNNING_WITH_BALL = 3;
	public const int KEEPER_JUMPING = 4;
	public const int KEEPER_JUMPING_RIGHT = 5;
	public const int KEEPER_JUMPING_LEFT = 6;
	public const int KEEPER_SHOOTING = 7;
	public const int KEEPER_TACKLE = 8;
	public const int KEEPER_ONFLOOR = 9;
	public const int KEEPER_LATERAL_MOVEMENT = 10;
	public const int KEEPER_CELEBRATION = 11;
	public const int KEEPER_SORROW = 12;
	public const int KEEPER_SHORT_JUMP_RIGHT = 13;
	public const int KEEPER_SHORT_JUMP_LEFT = 14;
	public const int KEEPER_TAKE_BALL_FROM_FLOOR = 15;

	//define game states
	public const int GAME_START = 0;
	/// <summary>
	/// The GAME_* codes are the values getState returns. Update stores the code in result and
	/// game_state, and both processState and the state switch in OnGUI branch on them.
	/// </summary>
	public const int GAME_PLAYING = 1;
	public const int GAME_END = 2;
	public const int GAME_PAUSE = 3;
	public const int GAME_FREEKICK = 4;
	public const int GAME_THROWIN = 5;
	public const int GAME_GOAL = 6;
	public const int GAME_GOALKICK = 7;
	public const int GAME_CORNER = 8;
	public const int GAME_WAITING = 9;
	public const int GAME_FAULT = 10;
	public const int GAME_PENALTY = 11;
	public const int GAME_HALFTIME = 12;
	public const int GAME_OFFSIDE = 13;
	public const int GAME_YELLOW = 14;
	public const int GAME_RED = 15;

	//status to the server tracker
	private const int waitingTracker = 0;
	private const int waitingMatch = 1;
	private const int tryingConnection = 2;
	private const int waitingConnection =  3;
	private const int signaling = 4;
	private const int synchronizing = 5;
	private const int testSynch = 6;
	private const int onGame = 7;
	private const int canNotConectToTracker = 8;
	private const int canNotConectToPeer = 9;
	private const int Disconected = 10;
	private const int socketCreationProblem = 11;
	private const int errorWithSignalingTracker = 12;
	private const int errorWithSignaling = 13;
	private const int errorSynchronizing = 14;

	#region tutorial_constants
	//states
	private const int MOVEMENT_TUTORIAL=0;
	/// <summary>
	/// Tutorial step codes as returned by getCurrentTutorialState. configureTutorialMark switches
	/// on the pending message step and processGUITutorialState on the current step.
	/// </summary>
	private const int PASS_TUTORIAL=1;
	private const int LONG_PASS_TUTORIAL=2;
	private const int CROSS_BALL_TUTORIAL_1=3;
	private const int CROSS_BALL_TUTORIAL_2=4;
	private const int SHOOT_TUTORIAL=5;
	private const int SOFT_STEAL_TUTORIAL=6;
	private const int HARD_STEAL_TUTORIAL=7;
	private const int END_TUTORIAL=8;
	private const int MATCH_TUTORIAL=9;
	//messages
	private const string movementTutorialText = "tutorial_joystick";
	/// <summary>
	/// Locale keys resolved through LocaleManager.getLiteral for the on-screen instructions. Both
	/// cross-ball steps share one key, and END_TUTORIAL shows matchTutorialText.
	/// </summary>
	private const string passTutorialText = "tutorial_pass";
	private const string longPassTutorialText = "tutorial_long_pass";
	private const string crossBallTutorialText = "tutorial_cross";
	private const string shootTutorialText = "tutorial_shoot";
	private const string softStealTutorialText = "tutorial_steal";
	private const string hardStealTutorialText = "tutorial_tackle";
	private const string matchTutorialText = "tutorial_ready";
	#endregion

	/// <summary>
	/// Last game code handled by processState; starting at -1 makes the first real code count as a
	/// change.
	/// </summary>
	private int previousState = -1;
	/// <summary>
	/// Flat buffer filled by getState: four floats (x, z, look-at x, look-at z) per player, keeper
	/// and referee, then ball x, y, z, then the arrow position and look-at point, in the order
	/// setPuppetsFrame reads them.
	/// </summary>
	private float[] positionsAndDirections;
	/// <summary>
	/// One animation code per actor, filled by getState: index 0-9 home players, 10 home keeper,
	/// 11-20 visitors, 21 visitor keeper, 22-24 referees.
	/// </summary>
	private int[] states;
	private float inputX;
	private float inputY;
	private bool shoot;
	private bool pass;
	private Joystick joystick;
	/// <summary>
	/// Game code from the latest getState call; OnGUI compares it with previousStateOnGUI so each
	/// HUD notification fires once per change.
	/// </summary>
	private int result;
	private int lastResult;
	
	//works only for KIDS
	public GameObject[] tallMidLittle;
	public GameObject gk;
	public GameObject gkVisitor;
	public GameObject refereeGO;
	/// <summary>
	/// Written in Update only while the code is GAME_PLAYING, so outside play these statics keep
	/// the last values seen. player_controlled_id is the home side's controlled slot from
	/// getIdPlayerControlled(0).
	/// </summary>
	public static int player_controlled_id = -1;
	public static int player_controlled_action = -1;
	public static int player_keeper_action = -1;
	/// <summary>
	/// Mirrors result on every frame that reaches getState.
	/// </summary>
	public static int game_state = -1;

	#region player
	//-------------team0---------	
	//first value is always 0 beacause team0 == team of the player
	private GameObject[] team0Richard;
	/// <summary>
	/// Parallel to team0Richard: the AnimationController of each instantiated home player, used by
	/// setPuppetsFrame to apply states and to find a player holding the ball.
	/// </summary>
	private AnimationController[] team0Script;
	private personalizer auxPersonalizerScript;
	private PlayerCustomization auxCustome;
	//-------------team1---------
	private GameObject[] team1Richard;
	private AnimationController[] team1Script;
	//-------------keeper0---------
	private GameObject[] keeper0Richard;
	private AnimationController[] keeper0Script;
	//-------------keeper1---------
	private GameObject[] keeper1Richard;
	private AnimationController[] keeper1Script;
	//---------------referee-----------
	private GameObject[] refereesRichard;

	private AnimationController[] refereesScript;

	private GameObject ball;
	private Transform subball;
	/// <summary>
	/// Two particle children of the ball whose renderers Update turns on only while fireBall()
	/// reports true.
	/// </summary>
	GameObject ballParticle =  null, ballParticle2 = null;
	/// <summary>
	/// Shadow child of the ball; setPuppetsFrame shrinks it as the ball rises and keeps it at
	/// ground height under the ball.
	/// </summary>
	GameObject shadowBall;

	/// <summary>
	/// Optional scene object found by name in initScene. Its renderer is shown during replay
	/// playback and hidden when the replay ends, and every use checks it for null.
	/// </summary>
	private Transform sostre = null;

	/// <summary>
	/// Objects tagged arrow. initScene hides index 1, and setPuppetsFrame places index 0 at the
	/// destination read from the state buffer.
	/// </summary>
	GameObject[] arrows;
	Transform arrowP;
	/// <summary>
	/// Hand bone transforms found under player_root__CA/ball_root; Update sends their world
	/// positions to setKeepersHandPosition every frame.
	/// </summary>
	Transform keeper0Hands;
	Transform keeper1Hands;
	GameObject individu;
	Vector3 auxV3, diffV3;
	float last_dist;
	/// <summary>
	/// Width-to-height ratio used to size pausePastillaRect: a height of 0.4 of the screen gives a
	/// width 3.5751295 times that.
	/// </summary>
	readonly float proporcioPastilla = 3.5751295f;
	#endregion

	//end of match textures
	public Texture2D you_win;
	public Texture2D you_lose;
	public Texture2D drawn_match;

	private AudioController audioController;
	private ShootGUI shootGUI;

	//FPS
	private double lastInterval;
	private int frames;
	private float fps;
	private float currentTime;
	private float milisGUI;
	private float milisLib;
	private float milisUpdate;
	private float milisGUImax;
	private float milisLibmax;
	private float milisUpdatemax;
	private float totalTimeGUI;
	private float totalTimeLib;
	private float totalTimeUpdate;
	/// <summary>
	/// Set by closeGameLibrary once the native library is closed. While true, OnGUI returns right
	/// after its transition check and Update returns right after polling isFreeKickMode.
	/// pauseContinueButton clears it again.
	/// </summary>
	private bool dontCallDLL;

	/// <summary>
	/// World placement and scale of the tutorial marker for each step, applied by
	/// configureTutorialMark.
	/// </summary>
	private Vector3 movementTutorialPosition = Vector3.zero;
	private Vector3 movementTutorialScale = new Vector3(25.0f, 10.0f, 25.0f);

	private Vector3 passTutorialPosition = new Vector3(0.0f, 0.0f, 250.0f);
	private Vector3 passTutorialScale = new Vector3(10.0f, 10.0f, 10.0f);
	
	private Vector3 longPassTutorialPosition = new Vector3(0.0f, 0.0f, 300.0f);
	private Vector3 longPassTutorialScale = new Vector3(10.0f, 10.0f, 10.0f);

	private Vector3 crossBallTutorialPosition = new Vector3(340.0f, 0.0f, 590.0f);
	private Vector3 crossBallTutorialScale = new Vector3(20.0f, 20.0f, 20.0f);

	private Vector3 shootTutorialPosition = Vector3.zero;
	private Vector3 shootTutorialScale = new Vector3(10.0f, 10.0f, 10.0f);

	private Vector3 softStealTutorialPosition = Vector3.zero;
	private Vector3 hardStealTutorialPosition = Vector3.zero;

	/// <summary>
	/// Seconds per timing window in Update; at 1.0 the fps field equals the number of frames
	/// counted in the last second.
	/// </summary>
	public float updateInterval = 1.0F;
	/// <summary>
	/// Text log of slow moments: Update appends the match second with fps and timing figures when a
	/// window drops below 20 fps, or when a single updateState takes over 10 ms.
	/// </summary>
	private string overloads = String.Empty;
	/// <summary>
	/// Real time at which the last HUD icon was chosen; OnGUI draws hudNotificationsStyle for 1.5 s
	/// after it. Starting at -1 keeps anything from showing before the first event.
	/// </summary>
	private float timeStartNotification= -1f;
	private Vector3 guiArrowAux = Vector3.zero;
	/// <summary>
	/// Last tutorial step seen; it decides which overlays and instruction text
	/// processGUITutorialState draws.
	/// </summary>
	private int currentState = -1;
	/// <summary>
	/// Tutorial step whose message is pending, or -1 once a touch has dismissed it. While it is not
	/// -1, Update sends neutral inputs to the library.
	/// </summary>
	private int messageTutorial = -1;
	bool fpsOneTime = true;

	//GUI VARS
	bool gameClosed = false;
	//constant to know when the match is going to be ended
	public static bool nogui = false;
	private Texture2D marcador;
	private Rect rect_marcador;
	private GUIStyle buttonstyle;
	private string minutes;
	private Rect rect_minutes;
	private string seconds;
	private Rect rect_seconds;
	private Rect rect_two_points;
	private string visitorGoals;
	private string localGoals;
	private Rect visitorRect;
	private Rect localRect;
	private Rect visitorNameRect;
	private Rect localNameRect;
	private Rect visitorFlagRect;
	private Rect localFlagRect;
	private GUIStyle localFlagStyle;
	private GUIStyle visitorFlagStyle;
	/// <summary>
	/// HUD icons keyed by resource name, filled in initGuiObjects. OnGUI indexes it with literal
	/// keys, so every key used there must be in the handles list.
	/// </summary>
	private Dictionary<string,Texture2D>dictionary;
	private GUIStyle hudNotificationsStyle;
	private Rect hudNotificationsRect;
	/// <summary>
	/// Real-time reference for the halftime and end-of-match sequences. After the result texture is
	/// shown it is pushed 1000 s ahead so that block fires only once.
	/// </summary>
	float timeEndGame;
	/// <summary>
	/// 0 in the first half, 1 after GAME_HALFTIME or in extra time. It also picks which team's
	/// controlled player is named on the left, so the sides swap at halftime.
	/// </summary>
	int current_half;
	private GUIStyle backgroundPause;
	
	private Texture2D pauseTexture;
	private Texture2D kamcordTexture;
	private Texture2D kamcordRecTexture;
	private Texture2D kamcordLabelTexture;
	private GUIStyle pauseStyle;
	private Rect pauseRect;
	private Rect kamcordRect;
	private Rect kamcordLabelRect;

	/// <summary>
	/// True once the share button has been pressed during a replay. OnGUI then blinks the recording
	/// icon, and Update opens the recorder view when the replay ends.
	/// </summary>
	private bool recording_video = false;
	//BUTTON STYLE FOR PASTILLA PAUSA
	private Texture2D pausePastillaTexture;
	private GUIStyle pastillaPauseStyle;
	private Rect pausePastillaRect;
	
	
	private Texture2D pausePastillaPlay;
	private Rect pausePastillaPlayRect;
	
	private Texture2D pausePastillaExit;
	private Rect pausePastillaExitRect;
	
	//joystickborder
	public Texture2D joystickBorder;
	private Rect joystickBoderRect;
	private GUIStyle joystickBorderStyle;
	
	public GameObject goal;
	/// <summary>
	/// Real time after which the goal animation object is hidden. processState sets it 1.2 s ahead
	/// on a goal, and GAME_END sets it to the moment of the whistle.
	/// </summary>
	private float goalTime;
	/// <summary>
	/// Set to 1 by GAME_FAULT, moved to 2 if GAME_FREEKICK follows, and reset to 0 on GAME_PLAYING.
	/// </summary>
	private int fingerMode;
	/// <summary>
	/// Polled from isFreeKickMode each Update. While true, Update hands the view to the freekick
	/// camera and OnGUI hides the buttons and joystick border.
	/// </summary>
	private bool freeKickMode;

	CameraFreekick cameraFreekick;
	/// <summary>
	/// Created on the first Update with the shared buffers and fed one frame per simulated Update
	/// through setFrame; playback reads the frames back by index.
	/// </summary>
	Replay replaySystem;
	/// <summary>
	/// True from a goal, or from the pause menu's replay request, until playback ends or is
	/// skipped. While true, OnGUI shows the share controls and Update plays recorded frames instead
	/// of simulating.
	/// </summary>
	private bool replayState;
	/// <summary>
	/// Real time at which replay playback begins, or 0 when none is pending; a goal schedules a
	/// replay only when it is 0.
	/// </summary>
	private float replayStartTime;
	/// <summary>
	/// Index of the next recorded frame to show during playback.
	/// </summary>
	private int replayCount;
	/// <summary>
	/// Replay cameras in pairs: 00 then 01 when the ball is at positive z, 10 then 11 otherwise.
	/// The second of a pair takes over when replayCount reaches replaySystem.size().
	/// </summary>
	public GameObject cameraRepeat00;
	public GameObject cameraRepeat01;
	public GameObject cameraRepeat10;
	public GameObject cameraRepeat11;

	
	// global button icon textures for all languages
	Texture2D passGUIText;
	Rect passGUIRect;
	GUIStyle passGUIStyle;
	Texture2D shotGUIText;
	Rect shotGUIRect;
	GUIStyle shotGUIStyle;
	Texture2D stealGUIText;
	Texture2D tackleGUIText;
	/// <summary>
	/// Scratch point in GUI coordinates (y down), used to test touches against the button rects.
	/// </summary>
	Vector2 vector2Buttons;
	/// <summary>
	/// Copy of GUI.color whose alpha shows the press state: 0.75 while pressed, 0.5 otherwise, and
	/// reset to 1 after drawing.
	/// </summary>
	Color color2Buttons;
	
	#region arrowGUI
	public GameObject areaToMarkTutorial;
	/// <summary>
	/// Instance of areaToMarkTutorial made in initScene. Whether its first child's renderer is
	/// enabled decides whether the tutorial arrow is drawn.
	/// </summary>
	private Transform areaToMarkTransformTutorial = null;

	public Texture2D arrowGUITextRight;
	/// <summary>
	/// Rotated and mirrored copies of arrowGUITextRight, built at start by
	/// generateTexturesArrowGUI.
	/// </summary>
	private Texture2D arrowGUITextLeft;
	private Texture2D arrowGUITextUp;
	private Texture2D arrowGUITextDown;
	private Rect arrowGUIRect;
	private GUIStyle arrowGUIStyle;
	/// <summary>
	/// Scene object named Main Camera, used to project arrow targets into screen space.
	/// </summary>
	private	GameObject cameraAux;
	#endregion
	private GameObject pause_menu;
	/// <summary>
	/// Last game code OnGUI reacted to. It is kept apart from previousState so the HUD and the
	/// sound cues each see every change once.
	/// </summary>
	private int previousStateOnGUI;
	
	
	private Texture2D joystickTutorialOverlayGUIText = null;
	private Rect joystickTutorialOverlayGUIRect;
	
	private GUIStyle joystickTutorialOverlayGUIStyle;
	
	private Texture2D buttonTutorialOverlayGUIText = null;
	private Rect buttonShotTutorialOverlayGUIRect;
	private Rect buttonPassTutorialOverlayGUIRect;
	
	private GUIStyle buttonTutorialOverlayGUIStyle;
	private Rect auxRect;
	private float time_messageTutorial = 0.0f;
	//status
	private float career_fail_timer = 0.0f;
	/// <summary>
	/// bAdVisible is raised at start, on goals and at halftime, and OnGUI lowers it 10 s after
	/// lastTimeAd.
	/// </summary>
	private float lastTimeAd = 0.0f;
	bool bAdVisible = false;
	/// <summary>
	/// Match clock in whole seconds, refreshed in OnGUI from getMatchTime while the game is not
	/// paused.
	/// </summary>
	int matchTime;
	public GameObject textgen;
	public	Transform transition_flag1;
	public 	Transform transition_flag2;	
	public	Transform transition_clash;
	/// <summary>
	/// True while the flag-clash transition is showing; this makes repeated calls to
	/// fireTransitionAnim and endTransitionAnim do nothing.
	/// </summary>
	bool fireTransBool = false;
	float timeStart;
	bool cameraStart = false;
	GameObject currentReplayCam = null;

	/// <summary>
	/// Player costumes are applied on the first Update rather than in Start; this flag limits that
	/// to one pass.
	/// </summary>
	bool initialized = false;
	#region fps_watching_vars
	/// <summary>
	/// Average FPS sampled over 4 s of frame time starting 8 s after Start, then held at that
	/// value.
	/// </summary>
	float fpsTime = 0.0f;
	int fpsFrames = 0;
	float fpsAverage = 0.0f;
	#endregion
	
	#region lastGoal
	private Rect lastGoalRect;
	private GUIStyle lastGoalStyle;
	/// <summary>
	/// lastGoalTime is when the current fade began. lastGoalShow is true while the banner is on
	/// screen, and lastGoalHide once it is fading out.
	/// </summary>
	private float lastGoalTime;
	private bool lastGoalShow;
	private bool lastGoalHide;
	
	private Texture2D lastGoalBackground;
	private Texture2D lastGoalPlayer;
	private Color lastGoalColor;
	
	private Rect lastGoalMarcadorRect;
	private Rect lastGoalLocalFlagRect;
	private Rect lastGoalLocalNameRect;
	private Rect lastGoalVisitorFlagRect;
	private Rect lastGoalVisitorNameRect;
	
	private Rect lastGoalPlayerNameRect;
	private Rect lastGoalPlayerPictRect;
	private Texture2D lastGoalPlayerPictText;
	
	private Texture2D lastGoalCardText;
	private Rect lastGoalCardRect;
	
	/// <summary>
	/// Team index, player slot, player id and minute shown on the banner; the slot can arrive
	/// negative, which startLastGoal resolves.
	/// </summary>
	private int lastGoalIDTeam;
	private int lastGoalIDPlayer;
	private int lastGoalIDPlayerReal;
	private int lastGoalMinute;
	private string lastGoalPlayerName;
	/// <summary>
	/// 0 for a goal, 1 for a red card, 2 for a yellow card; any value above 0 also draws a card
	/// picture.
	/// </summary>
	private int lastGoalType;
	#endregion

	/// <summary>
	/// Only the pausing transition acts: it opens the pause menu with fresh stats and disables the
	/// joystick. Returning to the app leaves the game paused until a menu button is used.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if( ! pause )
		{
			return;
		}
		GlobalData.pauseState = true;
		pause_menu.SetActive(true);
		updateStatsVars();
		if( joystick != null )
		{
			joystick.Disable();
		}
	}
	
	#region tutorial_messages
	/// <summary>
	/// Runs each Update in tutorial mode, after getState. A new step from the library re-arms that
	/// step's message, and any touch clears messageTutorial, which both stops the marker updates
	/// and lets Update pass real inputs.
	/// </summary>
	private void processTutorialState()
	{
		int temp = getCurrentTutorialState();
		if( currentState != temp )
		{
			messageTutorial = temp;
			currentState = temp;
			time_messageTutorial = Time.time;
		}

		// While getClaquetes is true, the transition is stopped, rewound and started again on each
		// call.
		if (getClaquetes()) 
		{
			endTransitionAnim();
			fireTransitionAnim();		
		}
		// The marker is configured before the touch check, so the step's marker is placed even on
		// the frame a touch dismisses the message.
		configureTutorialMark();
		if( Input.touchCount > 0 )
		{
			messageTutorial = -1;
		}
	}
	/// <summary>
	/// Moves and scales the world marker for the pending step. Only MOVEMENT_TUTORIAL enables the
	/// marker's own renderer; from CROSS_BALL_TUTORIAL_2 on, the child renderer is turned off,
	/// which also stops showTutorialGUIArrow from drawing.
	/// </summary>
	private void configureTutorialMark()
	{
		switch(messageTutorial)
		{
		case MOVEMENT_TUTORIAL:
			areaToMarkTransformTutorial.renderer.enabled = true;
			areaToMarkTransformTutorial.localScale = movementTutorialScale;
			areaToMarkTransformTutorial.position = movementTutorialPosition;
			break;
		case PASS_TUTORIAL:
			areaToMarkTransformTutorial.localScale = passTutorialScale;
			areaToMarkTransformTutorial.position = passTutorialPosition;
			break;
		case LONG_PASS_TUTORIAL:
			areaToMarkTransformTutorial.localScale = longPassTutorialScale;
			areaToMarkTransformTutorial.position = longPassTutorialPosition;
			break;
		case CROSS_BALL_TUTORIAL_1:
			areaToMarkTransformTutorial.localScale = crossBallTutorialScale;
			areaToMarkTransformTutorial.position = crossBallTutorialPosition;
			break;
		case CROSS_BALL_TUTORIAL_2:
			areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			break;
		case SHOOT_TUTORIAL:
			areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			break;
		case SOFT_STEAL_TUTORIAL:
			areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			break;
		case HARD_STEAL_TUTORIAL:
			areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			break;
		case END_TUTORIAL:
			areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			break;
		case MATCH_TUTORIAL:
			areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			// With the state TUTORIAL, closeGame(false) marks the game cancelled, sets the state
			// to MENU and leaves for main_menu.
			closeGame(false);
			break;
		}
	}
	
	/// <summary>
	/// Draws the tutorial HUD in place of the match HUD. It switches on currentState, not
	/// messageTutorial, so the button overlay and instruction keep showing after the message is
	/// dismissed until the step changes.
	/// </summary>
	private void processGUITutorialState()
	{
		GUI.Label(joystickBoderRect,"",joystickBorderStyle);
		// Pulse factor of 1.5 plus 0.1·sin(4πt): it swings between 1.4 and 1.6 twice per second.
		float sin = 1.0f + 0.1f * Mathf.Sin(4.0f*Mathf.PI*Time.timeSinceLevelLoad) +0.5f;
		switch(currentState)
		{
		case MOVEMENT_TUTORIAL:
			// The joystick hint pulses only while the stick is near centre, with both axes under
			// 0.1.
			if(Mathf.Abs(inputX)<0.1f && Mathf.Abs(inputY)<0.1f)
			{
				// Multiplying every edge by sin scales both position and size; re-centring on the
				// original rect keeps only the size change. With sin 1.5, a 100-pixel overlay
				// becomes 150 pixels about the same centre.
				auxRect = joystickTutorialOverlayGUIRect;
				auxRect.xMin *= sin;
				auxRect.xMax *= sin;
				auxRect.yMin *= sin;
				auxRect.yMax *= sin;
				auxRect.center = joystickTutorialOverlayGUIRect.center;
				GUI.Label(auxRect,"",joystickTutorialOverlayGUIStyle);
			}
			
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(movementTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case PASS_TUTORIAL:
			passGUIStyle.normal.background = passGUIText;
			// The pass button is drawn here because OnGUI returns after this method in tutorial
			// mode and never reaches showGUIButtons.
			if( pass ) { color2Buttons.a = 0.75f; } else { color2Buttons.a = 0.5f; }
			GUI.color = color2Buttons;
			GUI.Label(passGUIRect,"",passGUIStyle);
			
			color2Buttons.a = 1.0f;
			GUI.color = color2Buttons;
			
			auxRect = buttonPassTutorialOverlayGUIRect;
			auxRect.xMin *= sin;
			auxRect.xMax *= sin;
			auxRect.yMin *= sin;
			auxRect.yMax *= sin;
			auxRect.center = buttonPassTutorialOverlayGUIRect.center;
			GUI.Label(auxRect,"",buttonTutorialOverlayGUIStyle);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(passTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case LONG_PASS_TUTORIAL:
			passGUIStyle.normal.background = passGUIText;
			if( pass ) { color2Buttons.a = 0.75f; } else { color2Buttons.a = 0.5f; }
			GUI.color = color2Buttons;
			GUI.Label(passGUIRect,"",passGUIStyle);
			color2Buttons.a = 1.0f;
			GUI.color = color2Buttons;
			
			auxRect = buttonPassTutorialOverlayGUIRect;
			auxRect.xMin *= sin;
			auxRect.xMax *= sin;
			auxRect.yMin *= sin;
			auxRect.yMax *= sin;
			auxRect.center = buttonPassTutorialOverlayGUIRect.center;
			GUI.Label(auxRect,"",buttonTutorialOverlayGUIStyle);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(longPassTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case CROSS_BALL_TUTORIAL_1:
			if(Mathf.Abs(inputX)<0.1f && Mathf.Abs(inputY)<0.1f)
			{
				auxRect = joystickTutorialOverlayGUIRect;
				auxRect.xMin *= sin;
				auxRect.xMax *= sin;
				auxRect.yMin *= sin;
				auxRect.yMax *= sin;
				auxRect.center = joystickTutorialOverlayGUIRect.center;
				GUI.Label(auxRect,"",joystickTutorialOverlayGUIStyle);
			}
			
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(crossBallTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case CROSS_BALL_TUTORIAL_2:
			passGUIStyle.normal.background = passGUIText;
			if( pass ) { color2Buttons.a = 0.75f; } else { color2Buttons.a = 0.5f; }
			GUI.color = color2Buttons;
			GUI.Label(passGUIRect,"",passGUIStyle);
			color2Buttons.a = 1.0f;
			GUI.color = color2Buttons;
			
			auxRect = buttonPassTutorialOverlayGUIRect;
			auxRect.xMin *= sin;
			auxRect.xMax *= sin;
			auxRect.yMin *= sin;
			auxRect.yMax *= sin;
			auxRect.center = buttonPassTutorialOverlayGUIRect.center;
			GUI.Label(auxRect,"",buttonTutorialOverlayGUIStyle);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(crossBallTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case SHOOT_TUTORIAL:
			shotGUIStyle.normal.background = shotGUIText;
			if( shoot ) { color2Buttons.a = 0.75f; } else { color2Buttons.a = 0.5f; }
			GUI.color = color2Buttons;
			GUI.Label(shotGUIRect,"",shotGUIStyle);
			color2Buttons.a = 1.0f;
			GUI.color = color2Buttons;
			
			auxRect = buttonShotTutorialOverlayGUIRect;
			auxRect.xMin *= sin;
			auxRect.xMax *= sin;
			auxRect.yMin *= sin;
			auxRect.yMax *= sin;
			auxRect.center = buttonShotTutorialOverlayGUIRect.center;
			GUI.Label(auxRect,"",buttonTutorialOverlayGUIStyle);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(shootTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case SOFT_STEAL_TUTORIAL:
			// The soft-steal step reuses the pass button slot with the steal icon and the pass
			// touch flag.
			passGUIStyle.normal.background = stealGUIText;
			if( pass ) { color2Buttons.a = 0.75f; } else { color2Buttons.a = 0.5f; }
			GUI.color = color2Buttons;
			GUI.Label(passGUIRect,"",passGUIStyle);
			color2Buttons.a = 1.0f;
			GUI.color = color2Buttons;
			
			auxRect = buttonPassTutorialOverlayGUIRect;
			auxRect.xMin *= sin;
			auxRect.xMax *= sin;
			auxRect.yMin *= sin;
			auxRect.yMax *= sin;
			auxRect.center = buttonPassTutorialOverlayGUIRect.center;
			GUI.Label(auxRect,"",buttonTutorialOverlayGUIStyle);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(softStealTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case HARD_STEAL_TUTORIAL:
			// The tackle step reuses the shot button slot with the tackle icon and the shoot touch
			// flag.
			shotGUIStyle.normal.background = tackleGUIText;
			if( shoot ) { color2Buttons.a = 0.75f; } else { color2Buttons.a = 0.5f; }
			GUI.color = color2Buttons;
			GUI.Label(shotGUIRect,"",shotGUIStyle);
			color2Buttons.a = 1.0f;
			GUI.color = color2Buttons;
			
			auxRect = buttonShotTutorialOverlayGUIRect;
			auxRect.xMin *= sin;
			auxRect.xMax *= sin;
			auxRect.yMin *= sin;
			auxRect.yMax *= sin;
			auxRect.center = buttonShotTutorialOverlayGUIRect.center;
			GUI.Label(auxRect,"",buttonTutorialOverlayGUIStyle);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(hardStealTutorialText),false,GuiStaticFunctions.style_36);
			break;
		case END_TUTORIAL:
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.2f,36,LocaleManager.getLiteral(matchTutorialText),false,GuiStaticFunctions.style_36);
			break;
		}
		// The arrow runs for every step and returns at once when the marker child is hidden.
		showTutorialGUIArrow();
	}
	
	/// <summary>
	/// Projects the tutorial marker through the main camera and draws an edge arrow toward it only
	/// when it falls outside the camera's pixel area.
	/// </summary>
	private void showTutorialGUIArrow()
	{
		if( areaToMarkTransformTutorial.GetChild(0).renderer.enabled == false )
		{
			return;
		}
		
		guiArrowAux = cameraAux.camera.WorldToScreenPoint(areaToMarkTransformTutorial.position);
		float x = guiArrowAux.x;
		// Screen space has y growing upward and GUI space has it growing downward, hence the flip.
		float y = Screen.height-guiArrowAux.y;
		
		if ( guiArrowAux.x < 0 || 
		    guiArrowAux.x > cameraAux.camera.pixelWidth || 
		    guiArrowAux.y < 0 || 
		    guiArrowAux.y > cameraAux.camera.pixelHeight )
		{
			// The horizontal tests set x and a texture first; the vertical tests run after and
			// override the texture, so a marker off a corner gets the up or down arrow.
			if( guiArrowAux.x < 0 )
			{
				arrowGUIStyle.normal.background = arrowGUITextLeft;
				x = 0.02f*Screen.width;	
			}
			if( guiArrowAux.x > cameraAux.camera.pixelWidth )
			{
				arrowGUIStyle.normal.background = arrowGUITextRight;
				x = 0.91f*Screen.width;
			}
			if( guiArrowAux.y < 0 )
			{
				arrowGUIStyle.normal.background = arrowGUITextUp;
				y = 0.91f*Screen.height;
			}
			if(  guiArrowAux.y > cameraAux.camera.pixelHeight )
			{
				arrowGUIStyle.normal.background = arrowGUITextDown;
				y = 0.02f*Screen.height;
			}
			arrowGUIRect.x = x;
			arrowGUIRect.y = y;
			arrowGUIRect.height = Screen.height*0.07f;
			arrowGUIRect.width = Screen.height*0.07f;
			GUI.Label(arrowGUIRect,"",arrowGUIStyle);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Rebuilds the shared goal lists from the library and recounts each player's goals. Entries
	/// for team 0 credit GlobalData.team1 and all others team2; a negative player index credits
	/// nobody. Example: teams {0,1,0} with players {3,-2,3} give team1 player 3 two goals and no
	/// one on team2.
	/// </summary>
	private void updateGoals()
	{
		// getGoalsStats fills caller-supplied arrays, so all three are sized to getTotalGoals
		// first.
		int goals = getTotalGoals();
		GlobalData.stats_goals_minutes = new int[goals];
		GlobalData.stats_goals_teams = new int[goals];
		GlobalData.stats_goals_player = new int[goals];
		getGoalsStats(GlobalData.stats_goals_minutes,GlobalData.stats_goals_teams,GlobalData.stats_goals_player);
		// Each squad has 10 field players, the same count every per-player loop in this class
		// uses.
		for(int i=0; i<10; i++)
		{
			GlobalData.team1.players[i].goals = 0; 
			GlobalData.team2.players[i].goals = 0;	
		}
		for(int i=0; i<GlobalData.stats_goals_minutes.Length; i++)
		{
			if( GlobalData.stats_goals_teams[i] == 0 )
			{
				if( GlobalData.stats_goals_player[i] >= 0 )
				{
					GlobalData.team1.players[GlobalData.stats_goals_player[i]].goals++;
				}
			}
			else
			{
				if( GlobalData.stats_goals_player[i] >= 0 )
				{
					GlobalData.team2.players[GlobalData.stats_goals_player[i]].goals++;
				}
			}
		}
	}
	
	/// <summary>
	/// Copies match totals from the library into GlobalData.team1 (library team 0) and team2 (team
	/// 1). Sums are zeroed and rebuilt on each call, so repeated calls give the same totals rather
	/// than adding up. It runs when the pause menu opens, at halftime and match end, and for the
	/// career card checks.
	/// </summary>
	private void updateStatsVars()
	{
		GlobalData.team1.faults = 0;
		GlobalData.team1.redCards = 0;
		GlobalData.team1.yellowCards = 0;
		GlobalData.team1.totalShots = 0;
		GlobalData.team1.gateShots = 0;
		GlobalData.team1.totalPasses = 0;
		GlobalData.team1.successfullPasses = 0;
		GlobalData.team2.faults = 0;
		GlobalData.team2.redCards = 0;
		GlobalData.team2.yellowCards = 0;
		GlobalData.team2.totalShots = 0;
		GlobalData.team2.gateShots = 0;
		GlobalData.team2.totalPasses = 0;
		GlobalData.team2.successfullPasses = 0;

		GlobalData.team1.goals = getLocalGoals();
		GlobalData.team1.corners = getCorners(0);
		GlobalData.team1.outsides = getOutsides(0);
		GlobalData.team1.possession = getPossession(0);
		GlobalData.team2.goals = getVisitorGoals();
		GlobalData.team2.corners = getCorners(1);
		GlobalData.team2.outsides = getOutsides(1);
		GlobalData.team2.possession = getPossession(1);
		
		for(int i=0; i<10; i++)
		{
			//team1
			GlobalData.team1.faults += getFaults(0,i);
			int temp = getRedCards(0,i);
			// red_cards_init holds the cards a player brought into the match, while the library
			// counts only this match: 1 before and 1 now shows 2.
			GlobalData.team1.players[i].red_cards = GlobalData.team1.players[i].red_cards_init + temp;
			GlobalData.team1.redCards += temp;
			temp = getYellowCards(0,i);
			GlobalData.team1.players[i].yellow_cards = GlobalData.team1.players[i].yellow_cards_init + temp;
			GlobalData.team1.yellowCards += temp;
			GlobalData.team1.players[i].stamina = (int)getEnergy(0,i);
			GlobalData.team1.totalShots += getTotalShots(0,i);
			GlobalData.team1.gateShots += getTotalShotsToGate(0,i);
			GlobalData.team1.totalPasses += getTotalPasses(0,i);
			// Successful passes are stored per player as assists and summed into the team total.
			GlobalData.team1.players[i].assists =  getSuccessfulPasses(0,i);
			GlobalData.team1.successfullPasses += GlobalData.team1.players[i].assists;
			
			//team2
			GlobalData.team2.faults += getFaults(1,i);
			temp = getRedCards(1,i);
			GlobalData.team2.players[i].red_cards = GlobalData.team2.players[i].red_cards_init + temp;
			GlobalData.team2.redCards += temp;
			temp = getYellowCards(1,i);
			GlobalData.team2.players[i].yellow_cards = GlobalData.team2.players[i].yellow_cards_init+ temp;
			GlobalData.team2.yellowCards += temp;
			GlobalData.team2.players[i].stamina = (int)getEnergy(1,i);
			
			GlobalData.team2.totalShots += getTotalShots(1,i);
			GlobalData.team2.gateShots += getTotalShotsToGate(1,i);
			GlobalData.team2.totalPasses += getTotalPasses(1,i);
			GlobalData.team2.players[i].assists =  getSuccessfulPasses(1,i);
			GlobalData.team2.successfullPasses += GlobalData.team2.players[i].assists;
			
		}
		// Career goal offsets are added to the library counts, the same adjustment the scoreboard
		// makes in OnGUI.
		if(GlobalData.state == GameState.CAREER)
		{
			GlobalData.team1.goals += CareerConfig.goals_offset_1;
			GlobalData.team2.goals += CareerConfig.goals_offset_2; 
		}
		updateGoals();
	}
	
	#region GUI_Functions
	/// <summary>
	/// Builds the left, up and down arrows from the right-pointing texture pixel by pixel, so that
	/// texture must be readable. Left mirrors x; up and down swap x and y, writing into textures
	/// with the source's own width and height. Apply uploads each result.
	/// </summary>
	private void generateTexturesArrowGUI()
	{
		arrowGUITextLeft = new Texture2D(arrowGUITextRight.width,arrowGUITextRight.height);
		arrowGUITextUp = new Texture2D(arrowGUITextRight.width,arrowGUITextRight.height);
		arrowGUITextDown = new Texture2D(arrowGUITextRight.width,arrowGUITextRight.height);
		for( int y=0; y<arrowGUITextRight.height; y++)
		{
			for( int x=0; x<arrowGUITextRight.width;x++)
			{
				arrowGUITextUp.SetPixel(y,arrowGUITextRight.height-x,arrowGUITextRight.GetPixel(x,y));
				arrowGUITextLeft.SetPixel(arrowGUITextRight.width-x,y,arrowGUITextRight.GetPixel(x,y));
				arrowGUITextDown.SetPixel(arrowGUITextRight.width-y,x,arrowGUITextRight.GetPixel(x,y));
			}
		}
		arrowGUITextUp.Apply();
		arrowGUITextLeft.Apply();
		arrowGUITextDown.Apply();
	}
	
	/// <summary>
	/// Draws the two touch buttons only for 2BUTTONS and KIDS control. With the ball they show pass
	/// and shoot, without it steal and tackle, while the touch rects in Update stay the same.
	/// GUI.color ends opaque so later drawing is not dimmed.
	/// </summary>
	private void showGUIButtons()
	{
		if (replayState) {
			return;		
		}
		if (freeKickMode) {
			return;		
		}
		if (GlobalData.Control != "2BUTTONS" && GlobalData.Control != "KIDS") {
			return;		
		}
		if( getControlledHasBall() ) 
		{
			passGUIStyle.normal.background = passGUIText;
			shotGUIStyle.normal.background = shotGUIText;
		} 
		else 
		{
			passGUIStyle.normal.background = stealGUIText;
			shotGUIStyle.normal.background = tackleGUIText;
		}
		
		if( pass ) {
			color2Buttons.a = 0.75f;
		}
		else {
			color2Buttons.a = 0.5f;
		}
		
		GUI.color = color2Buttons;		
		GUI.Label(passGUIRect,"",passGUIStyle);
		if( shoot ) {
			color2Buttons.a = 0.75f;
		}
		else {
			color2Buttons.a = 0.5f;
		}
		GUI.color = color2Buttons;
		GUI.Label(shotGUIRect,"",shotGUIStyle);
		color2Buttons.a = 1.0f;
		GUI.color = color2Buttons;
	}
	
	/// <summary>
	/// Reports the shot target to ShootGUI each frame and draws an edge arrow when arrow 0 is off
	/// screen. forward is 1 when the arrow lies at lower z than the ball, otherwise -1.
	/// </summary>
	private void showGUIArrow()
	{
		if (replayState) {
			return;		
		}
		if (arrows == null) {
			return;
		}
		// With the main camera disabled, nothing is projected or reported to ShootGUI.
		if (cameraAux.camera.enabled == false) {
			return;
		}
		guiArrowAux = cameraAux.camera.WorldToScreenPoint(arrows[0].transform.position);
		float x = guiArrowAux.x;
		float y = Screen.height - guiArrowAux.y;
		float forward = -1.0f;
		Vector3 t = arrows[0].transform.position;
		if( t.z - ball.transform.position.z < 0 )
		{
			forward = 1.0f;
		}
		shootGUI.isShooting(shoot,arrows[0].transform.position,forward);
		
		if (guiArrowAux.x < 0 || 
		    guiArrowAux.x > cameraAux.camera.pixelWidth || 
		    guiArrowAux.y < 0 || 
		    guiArrowAux.y > cameraAux.camera.pixelHeight) 
		{
			if( guiArrowAux.x < 0 )
			{
				arrowGUIStyle.normal.background = arrowGUITextLeft;
				x = 0.02f*Screen.width;	
			}
			if( guiArrowAux.x > cameraAux.camera.pixelWidth )
			{
				arrowGUIStyle.normal.background = arrowGUITextRight;
				x = 0.91f*Screen.width;
			}
			if( guiArrowAux.y < 0 )
			{
				arrowGUIStyle.normal.background = arrowGUITextUp;
				y = 0.91f*Screen.height;
			}
			if(  guiArrowAux.y > cameraAux.camera.pixelHeight )
			{
				arrowGUIStyle.normal.background = arrowGUITextDown;
				y = 0.02f*Screen.height;
			}
			arrowGUIRect.x = x;
			arrowGUIRect.y = y;
			arrowGUIRect.height = Screen.height*0.07f;
			arrowGUIRect.width = Screen.height*0.07f;
			GUI.Label(arrowGUIRect,"",arrowGUIStyle);
		}
	}
	#endregion
	
	/// <summary>
	/// Draws the match HUD and reacts to game-code changes. Order matters: the transition check
	/// runs even after the library is closed, tutorial mode draws only its own HUD, and the
	/// end-of-match block returns before the state switch, so once endGameState is set no more
	/// notifications fire.
	/// </summary>
	void OnGUI () {
		float time2 = Time.realtimeSinceStartup;
		if( getClaquetes() )
		{
			endTransitionAnim();
			fireTransitionAnim();		
		}
		// After closeGameLibrary, or while a reload for extra time is pending, no further library
		// call is made this frame.
		if( dontCallDLL || GlobalData.extraTimeState ) { return; }
		if( GlobalData.state == GameState.TUTORIAL )
		{
			processGUITutorialState();
			return;
		}
		if( Time.time - lastTimeAd > 10.0f && bAdVisible)
		{
			bAdVisible = false;
		}
		
		if( ! GlobalData.pauseState )
		{
			int actual_time =getMatchTime();
			// The clock is read as milliseconds: 754000 gives matchTime 754, shown as 12:34.
			matchTime = actual_time/1000;
			
			GUI.Label(rect_marcador,"",buttonstyle);
			GUI.Label(localFlagRect,"",localFlagStyle);
			GUI.Label(visitorFlagRect,"",visitorFlagStyle);
			
			GuiStaticFunctions.showLabel(localNameRect.x,localNameRect.y,localNameRect.width,localNameRect.height,24,GlobalData.team1.siglas_name.ToUpper(),true,GuiStaticFunctions.style_24);
			GuiStaticFunctions.showLabel(visitorNameRect.x,visitorNameRect.y,visitorNameRect.width,visitorNameRect.height,24,GlobalData.team2.siglas_name.ToUpper(),true,GuiStaticFunctions.style_24);
			GlobalData.goals_1 = getLocalGoals();
			GlobalData.goals_2 = getVisitorGoals();
			if(  GlobalData.state == GameState.CAREER )
			{
				GlobalData.goals_1 += CareerConfig.goals_offset_1; 
				GlobalData.goals_2 += CareerConfig.goals_offset_2; 				
			}
			localGoals = GlobalData.goals_1.ToString();
			visitorGoals = GlobalData.goals_2.ToString();
			GuiStaticFunctions.default_color = Color.white;
			// The bracketed figure comes from goals_1_ida and is left off when that value is -1.
			GuiStaticFunctions.showLabel(localRect.x,localRect.y,localRect.width,localRect.height,24,localGoals+(GlobalData.goals_1_ida!=-1?" ("+GlobalData.goals_1_ida+")":""),true,GuiStaticFunctions.style_24);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(visitorRect.x,visitorRect.y,visitorRect.width,visitorRect.height,24,visitorGoals+(GlobalData.goals_2_ida!=-1?" ("+GlobalData.goals_2_ida+")":""),true,GuiStaticFunctions.style_24);
			
			// Whole minutes, used to freeze the display at 45:00 in the first half and 90:00 in
			// the second once the count reaches those marks.
			int local_match_time = matchTime / 60;
			
			minutes = (matchTime / 60).ToString();
			// Single digits get a leading zero, so 65 s shows as 01 and 05.
			if (minutes.Length == 1) 
			{
				minutes = "0" + minutes;
			}
			seconds = (matchTime % 60).ToString();
			if (seconds.Length == 1) 
			{
				seconds = "0" + seconds;
			}
			if( (current_half == 0) && local_match_time >= 45 )
			{
				minutes = "45";
				seconds = "00";
			}
			else if( (current_half == 1) && local_match_time >= 90 )
			{
				minutes = "90";
				seconds = "00";
			}
			
			GuiStaticFunctions.default_anchor = TextAnchor.MiddleRight;
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(rect_minutes.x,rect_minutes.y,rect_minutes.width,rect_minutes.height,24,minutes,true,GuiStaticFunctions.style_24);
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.showLabel(rect_two_points.x,rect_two_points.y,rect_two_points.width,rect_two_points.height,24,":",true,GuiStaticFunctions.style_24);
			
			GuiStaticFunctions.default_color = Color.white;
			GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
			GuiStaticFunctions.showLabel(rect_seconds.x,rect_seconds.y,rect_seconds.width,rect_seconds.height,24,seconds,true,GuiStaticFunctions.style_24);
			
			if( ! replayState )
			{
				showLastGoal();

				// pauseStyle is shared with the share button, so its background is reset every
				// frame before the pause button is drawn.
				pauseStyle.normal.background = pauseTexture;
				if(GlobalData.state != GameState.TUTORIAL)
				{
					// Stats are refreshed before the menu opens so it shows current figures.
					if(GUI.Button(pauseRect,"", pauseStyle))
					{
						GlobalData.pauseState = true;
						updateStatsVars();
						pause_menu.SetActive(true);   
						if( joystick != null ) {
							joystick.Disable();
						}            
					}
				}

				if( GlobalData.Control != "KIDS" && !freeKickMode && ! replayState )
				{
					GUI.Label(joystickBoderRect,"",joystickBorderStyle);
				}
				showGUIButtons();
				showGUIArrow();
				// A controlled id of 0-9 is a field player; any other value is taken as the
				// goalkeeper, whose energy stays at the default 99.
				int cplayer = getIdPlayerControlled(current_half);
				float energy = 99.0f;
				String str;
				
				if( cplayer >= 0 && cplayer <= 9 )
				{
					if( current_half == 0  )
					{
						str = GlobalData.team1.players[cplayer].name;	
					}
					else
					{
						str = GlobalData.team2.players[cplayer].name;
					}
					energy = getEnergy(current_half, cplayer);
				}
				else
				{
					if( current_half == 0  )
					{
						str = GlobalData.team1.goalkeeper.name;	
					}
					else
					{
						str = GlobalData.team2.goalkeeper.name;
					}
				}
				GuiStaticFunctions.default_anchor = TextAnchor.LowerRight;
				GuiStaticFunctions.default_color = Color.white;
				GuiStaticFunctions.showLabel(Screen.width*0.285f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.09f,18,str,false,GuiStaticFunctions.style_18);
				GuiStaticFunctions.showEnergyBar(Screen.width*0.335f,Screen.height*0.95f,Screen.width*0.15f,Screen.height*0.04f,energy);
				//rival team
				cplayer = getIdPlayerControlled(1-current_half);
				// The opponent's controlled player is named on the right, using team
				// 1-current_half with the same 0-9 rule.
				energy = 99.0f;
				if( cplayer >= 0 && cplayer <= 9 )
				{
					if( current_half == 0  )
					{
						str = GlobalData.team2.players[cplayer].name;	
					}
					else
					{
						str = GlobalData.team1.players[cplayer].name;
					}
					energy = getEnergy(1-current_half, cplayer);
				}
				else
				{
					if( current_half == 0  )
					{
						str = GlobalData.team2.goalkeeper.name;	
					}
					else
					{
						str = GlobalData.team1.goalkeeper.name;
					}
				}
				GuiStaticFunctions.default_anchor = TextAnchor.LowerLeft;
				GuiStaticFunctions.default_color = Color.white;
				GuiStaticFunctions.showLabel(Screen.width*0.515f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.09f,18,str,false,GuiStaticFunctions.style_18);
				GuiStaticFunctions.showEnergyBar(Screen.width*0.515f,Screen.height*0.95f,Screen.width*0.15f,Screen.height*0.04f,energy);
			}
			else
			{
				// Replay HUD: nothing shows before replayStartTime. After it, recording starts if
				// not already running and the share button shows until pressed; after that the
				// recording icon blinks, on for 0.25 s and off for 0.25 s.
				if( replayStartTime < Time.realtimeSinceStartup )
				{
					if( ! Kamcord.IsRecording() )
					{
						Kamcord.StartRecording();
					}
					if( ! recording_video )
					{
						GUI.DrawTexture(kamcordLabelRect,kamcordLabelTexture);
						GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
						GuiStaticFunctions.showLabel(kamcordLabelRect.x+kamcordLabelRect.width*0.1f,kamcordLabelRect.y+kamcordLabelRect.height*0.05f,kamcordLabelRect.width,kamcordLabelRect.height,20,LocaleManager.getLiteral("share_video"),true,GuiStaticFunctions.style_24);

						pauseStyle.normal.background = kamcordTexture;
						if(GUI.Button(kamcordRect,"", pauseStyle))
						{
							recording_video = true;
						}
					}
					else
					{
						if((int)(Time.time*4.0f)%2 == 0)
						{
							GUI.DrawTexture(kamcordRect,kamcordRecTexture);
						}
					}
				}
			}
		}
		
		
		// End-of-match sequence timed from the GAME_END moment T: result texture at T+1.5, hidden
		// at T+2.7, pause menu at T+3.
		if( GlobalData.endGameState )
		{
			if( timeEndGame + 1.5f < Time.realtimeSinceStartup )
			{
				timeEndGame = Time.realtimeSinceStartup + 1000.0f;
				goal.renderer.enabled = true;
				// The result is judged from team1's side, so a higher goals_1 shows the win
				// texture.
				if( GlobalData.goals_1 > GlobalData.goals_2 )
				{
					goal.renderer.material.mainTexture = you_win;
				}
				else
				{
					if( GlobalData.goals_1 < GlobalData.goals_2 )
					{
						goal.renderer.material.mainTexture = you_lose;
					}
					else
					{
						goal.renderer.material.mainTexture = drawn_match;
					}
				}
				goal.animation.Stop();
				goal.animation.Play();
			}
			if( goalTime + 1.5f+1.2f < Time.realtimeSinceStartup )
			{
				goal.renderer.enabled = false;
			}
			if( goalTime + 3.0f < Time.realtimeSinceStartup && ! GlobalData.pauseState )
			{
				GlobalData.pauseState = true;
				updateStatsVars();
				if( pause_menu == null )
				{
					pause_menu = GameObject.Find("pause_menu");
				}
				pause_menu.SetActive(true);
			}
			// update pause parameters
			if( GlobalData.pauseState )
			{
				// While the end-of-match menu is up, its flags are consumed here, because this
				// block returns before the general handler below.
				if( GlobalData.pause_menu_cancel )
				{
					GlobalData.pause_menu_cancel = false;
					pauseCancelButton();
				}
				if( GlobalData.pause_menu_continue )
				{
					GlobalData.pause_menu_continue = false;
					pauseContinueButton();
				}
			}
			return;
		}
		// result is written by Update; this block reacts once per change of code, separately from
		// processState's own record.
		if ( previousStateOnGUI != result ) {
			previousStateOnGUI = result;
			switch(result) {
				case GAME_START:
					break;
				case GAME_PLAYING:
					endTransitionAnim();
					fingerMode = 0;
					break;	
				case GAME_END: 
					GlobalData.endGameState = true;
					timeEndGame = Time.realtimeSinceStartup;
					goalTime = Time.realtimeSinceStartup;
					break;
				case GAME_PAUSE:
					break;
				case GAME_FREEKICK://no MANUAL, sequence of freekick not need to be shown
					// A fault followed by a freekick moves fingerMode from 1 to 2.
					if( fingerMode == 1 )
					{
						fingerMode = 2;
					}
					break;
				case GAME_THROWIN:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_falta"];
					break;
				case GAME_GOAL:
					lastTimeAd = Time.time;
					bAdVisible = true;
					// Under NO_GOALS_REV any visitor goal fails the objective; updateCameraReply
					// then closes the match 5 s later.
					if( GlobalData.state == GameState.CAREER )
					{
						if( CareerConfig.career_success_condition == CareerSuccessConditions.NO_GOALS_REV )
						{   
							if( getVisitorGoals() > 0 )
							{
								career_fail_timer = Time.realtimeSinceStartup;
							}
						}
					}
							
					break;
				case GAME_GOALKICK://OUTSIDE we don't inform about it
					break;
				case GAME_CORNER:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_corner"];
					break;
				case GAME_WAITING:
					break;
				case GAME_FAULT:
					fingerMode = 1;
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_falta"];
					break;
				case GAME_PENALTY:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_falta"];
					break;
				case GAME_HALFTIME: //notificar final de la primera mitad
					current_half = 1;
					// In a tutorial, the end of the first half ends the tutorial with a finished
					// result.
					if( GlobalData.state == GameState.TUTORIAL )
					{
						closeGame(true);
					}
					else
					{
						// halftimeState drives the halftime pause further down, and timeEndGame
						// marks its start.
						GlobalData.halftimeState = true;
						timeEndGame = Time.realtimeSinceStartup;
						lastTimeAd = Time.time;
						bAdVisible = true;
						if( joystick != null )
						{
							joystick.Disable(); 
						}
					}
					break;
				case GAME_OFFSIDE:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_fuerajuego"];
					break;
				case GAME_YELLOW:
					// The card banner is started before the icon is chosen; startLastGoal does
					// nothing while a banner is already showing.
					startLastGoal(2,getIDTeamLastEvent());
					timeStartNotification = Time.realtimeSinceStartup;
				
					// When getLastNumberYellowCards reports two or more, the double-yellow icon is
					// used.
					if( getLastNumberYellowCards() >= 2 )
					{
						hudNotificationsStyle.normal.background = dictionary["icon_yellowcard2"];
					}
					else
					{
						hudNotificationsStyle.normal.background = dictionary["icon_yellowcard"];
					}
					
					if( GlobalData.state == GameState.CAREER )
					{
						// Under NO_CARDS, stats are refreshed so team1.yellowCards includes this
						// card, and any home yellow fails the objective.
						if( CareerConfig.career_success_condition == CareerSuccessConditions.NO_CARDS )
						{
							updateStatsVars(); 
							if( GlobalData.team1.yellowCards > 0 )
							{
								career_fail_timer = Time.realtimeSinceStartup;
							}
						}
					}
					
					break;
				case GAME_RED:
					startLastGoal(1,getIDTeamLastEvent());
					timeStartNotification = Time.realtimeSinceStartup;
					
					hudNotificationsStyle.normal.background = dictionary["icon_redcard"];
					if( GlobalData.state == GameState.CAREER )
					{
						if( CareerConfig.career_success_condition == CareerSuccessConditions.NO_CARDS )
						{
							updateStatsVars(); 
							if( GlobalData.team1.redCards > 0 )
							{
								career_fail_timer = Time.realtimeSinceStartup;
							}
						}
					}
					break;
			}
		}
		// Icons stay on screen for 1.5 s of real time.
		if( timeStartNotification + 1.5f > Time.realtimeSinceStartup )
		{
			GUI.Label(hudNotificationsRect,"",hudNotificationsStyle);
		}
		
		// Halftime: recording is paused, the pause menu opens 0.5 s after the whistle, and
		// halftimeState clears after 1.5 s or when a menu button is handled.
		if( GlobalData.halftimeState )
		{
			if( ! Kamcord.IsPaused() )
			{	
				Kamcord.Pause();	
			}
			
			// The activeSelf check keeps stats and the menu from being redone on every frame of
			// that window.
			if( ! pause_menu.activeSelf && (timeEndGame + 0.5f) < Time.realtimeSinceStartup )
			{
				GlobalData.pauseState = true;
				updateStatsVars();
				if( joystick != null )
				{
					joystick.Disable(); 
				}
				pause_menu.SetActive(true);
			}
			if( timeEndGame + 1.5f < Time.realtimeSinceStartup )
			{
				GlobalData.halftimeState = false;
			}
		}
		
		// update pause parameters
		if( GlobalData.pauseState )
		{
			if( GlobalData.pause_menu_cancel )
			{
				GlobalData.pause_menu_cancel = false;
				GlobalData.halftimeState =  false;
				pauseCancelButton();
			}
			if( GlobalData.pause_menu_continue )
			{
				GlobalData.pause_menu_continue = false;
				GlobalData.halftimeState =  false;
				pauseContinueButton();
			}
			
			// go to the replay
			if( GlobalData.gotoReplay )
			{
				// A replay request from the pause menu resumes play and starts the replay at once,
				// without the 3 s delay used after a goal.
				GlobalData.halftimeState =  false;
				GlobalData.gotoReplay = false;
				pauseContinueButton();
				replayState = true;
				recording_video = false;	
				replayStartTime = Time.realtimeSinceStartup;
			}
		}
		// Only frames that reach the end add to the GUI time; early returns are left out of the
		// average.
		totalTimeGUI += Time.realtimeSinceStartup-time2;
	}

	///
	/// pause button
	/// 
	//
	public void pauseContinueButton()
	{
		// Both OnGUI handlers clear this flag before calling as well. After the final whistle,
		// continuing means closing with a finished result.
		GlobalData.pause_menu_continue = false;
		if ( GlobalData.endGameState ) {
			closeGame(true);
		} else {
			// release(false) comes before the flags change, and dontCallDLL is cleared so Update
			// and OnGUI call the library again.
			release(false);
			dontCallDLL = false;
			GlobalData.pauseState = false;
			pause_menu.SetActive(false);
			if( joystick != null )
			{
				joystick.Enable();
			}
		}
	}

	/// <summary>
	/// Leaving from the menu counts as a finished match only after the final whistle; before that
	/// the game is marked cancelled.
	/// </summary>
	public void pauseCancelButton() {
		closeGame(GlobalData.endGameState);
	}

	//
	/// func of closing game, we don't close the game we close it and release all the dll
	//

	public void closeGameLibrary()
	{
		// dontCallDLL is set before the library closes so no later frame reaches it. Pause and end
		// flags are cleared, and endCloseGameState is raised until initScene lowers it in the next
		// match.
		dontCallDLL = true;
		GlobalData.pauseState = false;
		GlobalData.endGameState = false;
		GlobalData.endCloseGameState = true;
		closeLibrary(GlobalData.ONLINE_GAME==1);
		KamcordHelper.StopRecordingWithData();
	}

	
	/// <summary>
	/// Restores menu music, closes the library, then changes scene. A finished match goes to
	/// match_competition_end; a cancelled one goes to the menu for its mode, and modes not listed
	/// only get the flags set.
	/// </summary>
	private void closeGame(bool finished_ok) {
		MyUnitySingleton.playMusic();
		closeGameLibrary();
		if( finished_ok )
		{
			GlobalData.game_cancelled = false;
			Application.LoadLevel("match_competition_end");
		}
		else
		{
			GlobalData.game_cancelled = true;
			if( GlobalData.state == GameState.ONLINE || GlobalData.state == GameState.TUTORIAL )
			{
				GlobalData.state = GameState.MENU;
				GlobalData.goToInterstital("main_menu","");
			}
			else if( GlobalData.state == GameState.CAREER )
			{
				GlobalData.goToInterstital("career_levels","");
			}
			else if( GlobalData.state == GameState.COMPETITION ) 
			{
				GlobalData.goToInterstital("competition_menu","");
			}	
		}
	}
	#region DLL_functions
	/// <summary>
	/// Returns the raw bytes of a TextAsset under Resources for init; the named asset must exist.
	/// </summary>
	public static byte[] loadTactic(String fileName) {
		TextAsset list = (TextAsset) Resources.Load( fileName , typeof(TextAsset));
		byte[] a = list.bytes;
		return a;
	}
	#endregion
	#region scene_methods
	/// <summary>
	/// Finds a child by slash-separated path, such as player_root__CA/ball_root for the keeper
	/// hands.
	/// </summary>
	public Transform getTransform(Transform obj, String mesh) {
		return obj.FindChild(mesh);
	}
	
	/// <summary>
	/// Shows and plays the three transition planes unless they are already showing or a camera
	/// preview is active.
	/// </summary>
	private void fireTransitionAnim()
	{
		if( fireTransBool == true)
		{
			return;
		}
		if( CameraPreview.is_active )
		{
			return;
		}
		fireTransBool = true;
		transition_flag1.gameObject.SetActive(true);
		transition_flag2.gameObject.SetActive(true);
		transition_clash.gameObject.SetActive(true);
		
		transition_flag1.animation.Play();
		transition_flag2.animation.Play();
		transition_clash.animation.Play();
	}

	/// <summary>
	/// Stops, rewinds and hides the planes so the next fire starts from the first frame; it does
	/// nothing when they are not showing.
	/// </summary>
	private void endTransitionAnim()
	{
		if( fireTransBool == false)
		{
			return;
		}
		fireTransBool = false;
		transition_flag1.animation.Stop();
		transition_flag2.animation.Stop();		
		transition_clash.animation.Stop();

		transition_flag1.animation.Rewind();
		transition_flag2.animation.Rewind(); 
		transition_clash.animation.Rewind();

		transition_flag1.gameObject.SetActive(false);
		transition_flag2.gameObject.SetActive(false);
		transition_clash.gameObject.SetActive(false);
	}
	
	//
	/// initScene funtion called by the component himself
	//
	protected void initScene() {
		// Builds the match scene: finds the camera and audio, sizes the shared buffers,
		// instantiates 10 players per team, one keeper per team and 3 referees, and caches the
		// ball's parts and the freekick camera.
		GlobalData.endCloseGameState = false;
		if( cameraAux == null)
		{
			cameraAux = GameObject.Find("Main Camera");
		}
		current_half = 0; //first half
		if( GlobalData.state == GameState.TUTORIAL )
		{
			audio.mute = true;
		}
		Tracker.trackPageView(Application.loadedLevelName);
		GlobalData.penalty_winner = 0;
		goal.renderer.enabled = false;
		MyUnitySingleton.pauseMusic();
		// The match runs capped at 30 frames per second.
		Application.targetFrameRate = 30;
		audioController = GameObject.Find("AudioController").GetComponent<AudioController>();
		
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		lastResult = 9;
		

		team0Richard = new GameObject[10];
		team1Richard = new GameObject[10];
		keeper0Richard = new GameObject[1];
		keeper1Richard = new GameObject[1];
		refereesRichard = new GameObject[3];
		// 111 floats, of which setPuppetsFrame reads the first 107: 25 actors times 4, then 3 for
		// the ball and 4 for the arrow.
		positionsAndDirections = new float[111];
		// One state per actor, 25 in all: 10 players and 1 keeper per team plus 3 referees.
		states = new int[11 + 11 + 1 + 1 + 1]; 
		//all to 0
		for (int i = 0; i < 103; i++) {
			this.positionsAndDirections[i] = 0.0f;
		}
		for (int i = 0; i < 11+11+1+1+1; i++) {
			this.states[i] = 0;
		}
		auxV3 = new Vector3(0.0f,0.0f,0.0f);
		arrowP = GameObject.Find("arrow1").transform;
		
		// At least two objects tagged arrow are expected, and the second is hidden.
		arrows = GameObject.FindGameObjectsWithTag("arrow");
		arrows[1].transform.renderer.enabled=false;
		ball = GameObject.Find("CompleteBall");
		team0Script = new AnimationController[10];
		team1Script = new AnimationController[10];
		keeper0Script = new AnimationController[1];
		keeper1Script = new AnimationController[1];
		refereesScript = new AnimationController[3];
		//instantiate players and keepers
		for(int t = 0; t < 2; t++) {
			// GlobalData.currentTeam holds the side being built while its players are
			// instantiated.
			GlobalData.currentTeam = t;
			for (int j = 0; j < 10; j++) {
				if (t == 0) {
					// Both squads use tallMidLittle[0]; home players get their slot 0-9 as
					// player_id, visitors get -1.
					team0Richard[j] = Instantiate(tallMidLittle[0], Vector3.zero,Quaternion.identity) as GameObject;
					team0Script[j] = team0Richard[j].GetComponent<AnimationController>();
					team0Script[j].ball = ball;
					team0Script[j].player_id = j;
				}
				else {

					team1Richard[j] = Instantiate(tallMidLittle[0], Vector3.zero,Quaternion.identity) as GameObject;
					team1Script[j] = team1Richard[j].GetComponent<AnimationController>();
					team1Script[j].ball = ball;
					team1Script[j].player_id = -1;
				}
			}
			if (t == 0) {
				keeper0Richard[0] = Instantiate(gk,Vector3.zero,Quaternion.identity) as GameObject;
				keeper0Script[0] = keeper0Richard[0].GetComponent<AnimationController>();
				keeper0Script[0].player_id = MIDWALK;
				// The hand bone path must exist in the keeper prefab, because Update reads it
				// every frame.
				keeper0Hands = getTransform(keeper0Richard[0].transform,"player_root__CA/ball_root");
				keeper0Script[0].ball = ball;
			}
			else {
				keeper1Richard[0] =  Instantiate(gkVisitor,Vector3.zero,Quaternion.identity) as GameObject;
				keeper1Script[0] = keeper1Richard[0].GetComponent<AnimationController>();
				keeper1Script[0].player_id = -1;
				keeper1Hands = getTransform(keeper1Richard[0].transform,"player_root__CA/ball_root");
				keeper1Script[0].ball = ball;
			}
		}
		for (int k = 0; k < 3; k++) {
			refereesRichard[k] =  Instantiate(refereeGO,Vector3.zero,Quaternion.identity) as GameObject;
			refereesScript[k] = refereesRichard[k].GetComponent<AnimationController>();
			refereesScript[k].player_id = -1;
		}
		ballParticle = ball.transform.Find("Particle System").gameObject;
		ballParticle2 = ball.transform.Find("Particle System 2").gameObject;
		ballParticle.transform.renderer.enabled = false;
		ballParticle2.transform.renderer.enabled = false;
		shadowBall = ball.transform.Find("shadow_01").gameObject;

		//freekick camera search
		GameObject freeKickCameraAux = GameObject.Find("FreeKickCamera");
		cameraFreekick = freeKickCameraAux.GetComponent<CameraFreekick>();
		
		lastTimeAd = Time.time;
		bAdVisible = true;
		// The local named gameObject hides the component's own gameObject property inside this
		// method.
		GameObject gameObject = GameObject.Find("sostre_grades");
		if( gameObject != null )
		{
			sostre = gameObject.transform;
		}
		// The tutorial marker is created in every mode, but outside tutorials its child renderer
		// is hidden, which also stops showTutorialGUIArrow from drawing.
		if( areaToMarkTutorial != null )
		{
			areaToMarkTransformTutorial = ((GameObject)(GameObject.Instantiate(areaToMarkTutorial,Vector3.zero,Quaternion.identity))).transform;
			if( GlobalData.state != GameState.TUTORIAL )
			{
				areaToMarkTransformTutorial.GetChild(0).renderer.enabled = false;
			}
		}
	}
	//
	/// init GUI OnbjectsMethod
	//
	protected void initGuiObjects() {
		// Loads the HUD textures and computes every rect once, from the screen size at start.
		color2Buttons = GUI.color;
		shootGUI = GetComponent<ShootGUI>();
		pause_menu = GameObject.Find("pause_menu");
		if( pause_menu != null )
		{
			// The pause menu starts hidden; later code reactivates it through this reference.
			pause_menu.SetActive(false);
		}

		//kamcord pause button textures
		pauseTexture = (Texture2D)Resources.Load("strikerGui/strikerHUD/boto_pause", typeof(Texture2D));
		kamcordTexture = (Texture2D)Resources.Load("newGUI/boton_kamcord", typeof(Texture2D));
		kamcordRecTexture = (Texture2D)Resources.Load("newGUI/boton_kamcord_rec", typeof(Texture2D));
		kamcordLabelTexture = (Texture2D)Resources.Load("newGUI/select_bg", typeof(Texture2D));

		// The pause button below is a square 10% of screen width, inset from the right by 4% of
		// the height. At 1280x720 it is 128 px placed at (1123.2, 57.1).
		pauseStyle = new GUIStyle();
		//calculate the rects
		pauseRect = new Rect ((float)Screen.width-(float)Screen.width*0.1f-4.0f*(float)Screen.height*0.01f
		                      , (float)Screen.height*0.01f+(float)Screen.width*0.1f*189.0f/136.0f-(float)Screen.width*0.1f
		                      , (float)Screen.width*0.1f
		                      , (float)Screen.width*0.1f);
		
		// Share button: a square of 7% of width in the top-right corner with a 2% margin. Its
		// label strip is 80% of that height, uses the label texture's aspect, and is right-aligned
		// to the button.
		kamcordRect = new Rect((Screen.width-Screen.width*0.02f-Screen.width*0.07f)
		                       ,(Screen.width*0.02f)
		                       ,Screen.width*0.07f
		                       ,Screen.width*0.07f);
		
		float kamcordHeightLabel = kamcordRect.height*0.8f;
		float kamcordWidthLabel = (kamcordHeightLabel*kamcordLabelTexture.width)/kamcordLabelTexture.height;
		
		kamcordLabelRect = new Rect(kamcordRect.xMax-kamcordWidthLabel
		                            ,kamcordRect.y+kamcordRect.height*0.1f
		                            , kamcordWidthLabel
		                            , kamcordHeightLabel);
		pauseStyle.normal.background = pauseTexture;
		
		// Joystick size starts from mobileIntegration.XDPI and is clamped to 16-24% of screen
		// width; at 1280 wide, a value of 320 becomes 307.2.
		float joystickSize  = Screen.width*0.24f;
		
		mobileIntegration.DisplayMetricsAndroid();
		joystickSize = mobileIntegration.XDPI;
		if( joystickSize > Screen.width*0.24f )
		{
			joystickSize = Screen.width*0.24f;
		}
		if( joystickSize < Screen.width*0.16f )
		{
			joystickSize = Screen.width*0.16f;
		}
		
		arrowGUIRect = new Rect();
		arrowGUIStyle = new GUIStyle();
		generateTexturesArrowGUI();
		
		// The border sits a quarter of its size in from the left and 1.25 sizes up from the
		// bottom: size 256 on a 720-high screen gives (64, 400).
		joystickBoderRect = new Rect(joystickSize/2*1.5f-joystickSize/2, Screen.height-joystickSize/2*1.5f-joystickSize/2,joystickSize,joystickSize);
		joystickBorderStyle = new GUIStyle();
		joystickBorderStyle.normal.background = joystickBorder;

		//pause
		backgroundPause = new GUIStyle();
		backgroundPause.normal.background = (Texture2D)Resources.Load("newGUI/blackBackGround", typeof(Texture2D));
		//pasticilla pausa
		pausePastillaTexture = (Texture2D)Resources.Load("newGUI/pastilla_presentacio_partit", typeof(Texture2D));
		pastillaPauseStyle = new GUIStyle();
		pastillaPauseStyle.normal.background = pausePastillaTexture;
		// The pause pill is 0.4 of screen height tall, 3.5751295 times as wide, and centred on
		// screen.
		pausePastillaRect = new Rect(Screen.width/2f-Screen.height*0.2f*proporcioPastilla
		                             ,Screen.height/2f-Screen.height*0.2f
		                             ,Screen.height*0.40f*proporcioPastilla
		                             ,Screen.height*0.40f);
		pausePastillaPlay= (Texture2D)Resources.Load("newGUI/boto_play", typeof(Texture2D));
		pausePastillaPlayRect= new Rect(Screen.width-Screen.height*0.225f
		                                ,Screen.height-Screen.height*0.225f
		                                ,Screen.height*0.15f
		                                ,Screen.height*0.15f);
		pausePastillaExit = (Texture2D)Resources.Load("newGUI/boto_exit", typeof(Texture2D));
		pausePastillaExitRect = new Rect(Screen.height*0.075f
		                                 ,Screen.height-Screen.height*0.225f
		                                 ,Screen.height*0.15f
		                                 ,Screen.height*0.15f);
		// Every key that OnGUI's notifications index must appear here, or the dictionary lookup
		// throws.
		string[] handles = {"icon_corner","icon_falta","icon_fuerajuego","icon_redcard","icon_yellowcard","icon_yellowcard2"};
		dictionary = new Dictionary<string, Texture2D>();
		for(int d = 0; d<handles.Length; d++)
		{
			Texture2D	aux = (Texture2D)Resources.Load("strikerGui/strikerHUD/"+handles[d], typeof(Texture2D));
			dictionary.Add(handles[d],aux);
		}
		
		hudNotificationsStyle = new GUIStyle();
		// Notification icon: a square of 0.1·W·199/136 placed just left of the pause button's
		// column.
		hudNotificationsRect = new Rect(Screen.width-Screen.width*0.1f-4.0f*(float)Screen.height*0.01f-Screen.width*0.1f*199.0f/136.0f
		                                ,Screen.height*0.01f
		                                ,Screen.width*0.1f*199.0f/136.0f
		                                ,Screen.width*0.1f*199.0f/136.0f);
		
		marcador = (Texture2D) Resources.Load("strikerGui/strikerHUD/marcador_simulador", typeof(Texture2D));
		Texture2D global_flag1  = (Texture2D) Resources.Load("teams/"+GlobalData.team1.flag, typeof(Texture2D));
		Texture2D global_flag2  = (Texture2D) Resources.Load("teams/"+GlobalData.team2.flag, typeof(Texture2D));
		
		// The transition planes are children of Main Camera and carry the two team flags.
		transition_flag1 = GameObject.Find("Main Camera/Plane01").transform;
		transition_flag2 = GameObject.Find("Main Camera/Plane02").transform;
		transition_clash = GameObject.Find("Main Camera/Plane_clash").transform;
		
		transition_flag1.renderer.material.mainTexture = global_flag1;
		transition_flag2.renderer.material.mainTexture = global_flag2;
		
		transition_flag1.gameObject.SetActive(false);
		transition_flag2.gameObject.SetActive(false);
		transition_clash.gameObject.SetActive(false);
		transition_flag1.animation.Rewind();
		transition_flag2.animation.Rewind();
		transition_clash.animation.Rewind();
		
		//BUTTON STYLE FOR MARCADOR
		buttonstyle = new GUIStyle();
		localFlagStyle = new GUIStyle();
		visitorFlagStyle = new GUIStyle();
		
		// Scoreboard strip: 52% of screen width at 2%/3% from the top-left, with height from the
		// texture's aspect. Inner rects are fractions of a 620-wide reference; for example, the
		// local name starts 140/620 of the way across.
		rect_marcador = new Rect (0.02f * Screen.width,0.03f * Screen.height,Screen.width * 0.52f,Screen.width * 0.52f * marcador.height / marcador.width);
		localNameRect = new Rect(rect_marcador.x+rect_marcador.width*140.0f/620.0f,rect_marcador.y+rect_marcador.height*16.0f/51.0f,rect_marcador.width*75.0f/620.0f,rect_marcador.height*27.0f/51.0f);
		localFlagRect = new Rect(rect_marcador.x+rect_marcador.width*207.0f/620.0f ,rect_marcador.y+rect_marcador.height*5.0f/50.0f ,rect_marcador.height*40.0f/50.0f ,rect_marcador.height*40.0f/50.0f );
		visitorNameRect = new Rect(rect_marcador.x+rect_marcador.width*432.0f/620.0f,rect_marcador.y+rect_marcador.height*16.0f/51.0f,rect_marcador.width*75.0f/620.0f,rect_marcador.height*27.0f/51.0f);
		visitorFlagRect = new Rect(rect_marcador.x+rect_marcador.width*397.0f/620.0f ,rect_marcador.y+rect_marcador.height*5.0f/50.0f ,rect_marcador.height*40.0f/50.0f ,rect_marcador.height*40.0f/50.0f );
		// 0.0967741935… is 60/620 and 0.1290322580… is 80/620 of the strip width.
		localRect = new Rect( (rect_marcador.x+rect_marcador.width*260.0f/620.0f),(rect_marcador.y+rect_marcador.height*15.0f/50.0f), rect_marcador.width * 0.09677419354838709677419354838710f ,rect_marcador.height*0.48f);
		visitorRect = new Rect( (rect_marcador.x+rect_marcador.width*320.0f/620.0f),(rect_marcador.y+rect_marcador.height*15.0f/50.0f), rect_marcador.width * 0.09677419354838709677419354838710f ,rect_marcador.height*0.48f);
		
		rect_minutes = new Rect((rect_marcador.x+rect_marcador.width*527.0f/620.0f),(rect_marcador.y+rect_marcador.height*15.0f/50.0f), rect_marcador.width * 0.12903225806451612903225806451613f*0.45f,rect_marcador.height*0.48f);
		rect_two_points = new Rect((rect_marcador.x+rect_marcador.width*537.0f/620.0f+rect_marcador.width * 0.09677419354838709677419354838710f*0.45f),(rect_marcador.y+rect_marcador.height*15.0f/50.0f), rect_marcador.width * 0.09677419354838709677419354838710f * 0.1f ,rect_marcador.height*0.48f);
		rect_seconds = new Rect((rect_marcador.x+rect_marcador.width*537.0f/620.0f+rect_marcador.width * 0.09677419354838709677419354838710f*0.55f),(rect_marcador.y+rect_marcador.height*15.0f/50.0f), rect_marcador.width * 0.12903225806451612903225806451613f*0.45f ,rect_marcador.height*0.48f);
		
		buttonstyle.normal.background = marcador;
		localFlagStyle.normal.background = global_flag1;
		visitorFlagStyle.normal.background = global_flag2;
		
		// KIDS control destroys the joystick object and leaves joystick null. Later joystick uses
		// check for null, and reading its position is skipped for KIDS.
		if( GlobalData.Control == "KIDS" )
		{
			Destroy(GameObject.Find("Joystick"));
			joystick = null;
			stealGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/steal_control", typeof(Texture2D));
			tackleGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/tackle_control", typeof(Texture2D));
			
			passGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/pass_control", typeof(Texture2D));
			// Pass button: a square of 95/955 of width at 73.7% across and 81.25% down; the shot
			// button is the larger 135/955 square.
			passGUIRect = new Rect((0.7368421f)*Screen.width,0.8125f*Screen.height,Screen.width*95.0f/955.0f,Screen.width*95.0f/955.0f);
			passGUIStyle = new GUIStyle();
			passGUIStyle.normal.background = passGUIText;
			
			shotGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/shoot_control", typeof(Texture2D));
			shotGUIRect = new Rect((0.8368421f)*Screen.width,0.671875f*Screen.height,Screen.width*135.0f/955.0f,Screen.width*135.0f/955.0f);
			shotGUIStyle = new GUIStyle();
			shotGUIStyle.normal.background = shotGUIText;
		}
		else
		{
			joystick = GameObject.Find("Joystick").GetComponent<Joystick>();
			if( GlobalData.Control == "2BUTTONS" ) 
			{
				stealGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/steal_control", typeof(Texture2D));
				tackleGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/tackle_control", typeof(Texture2D));
				
				passGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/pass_control", typeof(Texture2D));
				passGUIRect = new Rect((0.7368421f)*Screen.width,0.8125f*Screen.height,Screen.width*95.0f/955.0f,Screen.width*95.0f/955.0f);
				passGUIStyle = new GUIStyle();
				passGUIStyle.normal.background = passGUIText;
				
				shotGUIText = (Texture2D)Resources.Load("strikerGUI/strikerHUD/shoot_control", typeof(Texture2D));
				shotGUIRect = new Rect((0.8368421f)*Screen.width,0.671875f*Screen.height,Screen.width*135.0f/955.0f,Screen.width*135.0f/955.0f);
				shotGUIStyle = new GUIStyle();
				shotGUIStyle.normal.background = shotGUIText;

				// The tutorial overlays reuse the joystick and button rects so the pulse draws
				// over them.
				if( GlobalData.state == GameState.TUTORIAL )
				{
					joystickTutorialOverlayGUIText = (Texture2D)Resources.Load("tutorial/joystick_overlay", typeof(Texture2D));
					joystickTutorialOverlayGUIRect = new Rect(joystickSize/2*1.5f-joystickSize/2, Screen.height-joystickSize/2*1.5f-joystickSize/2,joystickSize,joystickSize);
					
					joystickTutorialOverlayGUIStyle = new GUIStyle();
					joystickTutorialOverlayGUIStyle.normal.background = joystickTutorialOverlayGUIText;
					
					buttonTutorialOverlayGUIText = (Texture2D)Resources.Load("tutorial/button_overlay", typeof(Texture2D));
					buttonShotTutorialOverlayGUIRect = new Rect((0.8368421f)*Screen.width,0.671875f*Screen.height,Screen.width*135.0f/955.0f,Screen.width*135.0f/955.0f);
					buttonPassTutorialOverlayGUIRect = new Rect((0.7368421f)*Screen.width,0.8125f*Screen.height,Screen.width*95.0f/955.0f,Screen.width*95.0f/955.0f);
					
					buttonTutorialOverlayGUIStyle = new GUIStyle();
					buttonTutorialOverlayGUIStyle.normal.background = buttonTutorialOverlayGUIText;
				}
			}
		}
	}
	#endregion

	#region DLL_args_init
	/// <summary>
	/// Configures the native simulation: maps difficulty and control strings to codes, calls init,
	/// applies extra-time or career starting conditions, then sets the stats of every player and
	/// keeper.
	/// </summary>
	protected void initLogic(bool extra_time) {
		GlobalData.extraTimeState = false;
		
		byte[] tactic0 = loadTactic(GlobalData.TacticTeam0);
		byte[] tactic1 = loadTactic(GlobalData.TacticTeam1);
		// An unrecognised difficulty falls back to 0, like EASY, and an unrecognised control falls
		// back to NORMAL's 0.
		int type = 0;
		if( GlobalData.Difficult.Equals("EASY") )
		{
			type = 0;
		}
		else if( GlobalData.Difficult.Equals("MEDIUM") )
		{
			type = 1;
		}
		else if( GlobalData.Difficult.Equals("HARD") )
		{
			type = 2;
		}
		else if( GlobalData.Difficult.Equals("DUMB") )
		{
			type = 3;
		}
		
		int control = 0;
		if( GlobalData.Control.Equals("NORMAL") )
		{
			control = 0;	
		}
		else if( GlobalData.Control.Equals("KIDS") )
		{
			control = 1;
		}
		else if( GlobalData.Control.Equals("2BUTTONS") )
		{
			control = 2;
		}
		
		// Tutorials replace both tactics with the tutorial ones and switch cards off.
		if( GlobalData.state == GameState.TUTORIAL )
		{
			tactic0 = loadTactic(GlobalData.tutorial_config.tactic1);
			tactic1 = loadTactic(GlobalData.tutorial_config.tactic2);
			setOffCards();
		}
		
		// Test mode shortens the match to one minute.
		if( GlobalData.TestMode )
		{
			GlobalData.DurationMinutes = 1;
		}
		// The IP string is sent UTF-8 encoded, and the tutorial flag is the last argument.
		init(tactic0, tactic1, GlobalData.ONLINE_GAME==1, new UTF8Encoding().GetBytes(GlobalData.IP_String),type, GlobalData.cameraType, GlobalData.DurationMinutes, control,false,GlobalData.state == GameState.TUTORIAL);
		
		// Extra time starts directly in the second half, with the clock set to 60 and a positioned
		// restart event.
		if( extra_time )
		{
			current_half = 1;
			setSecondPart();
			setMatchTime(60); // 1 minute
			positionEvent(1,0,500,80);
		}
		else if( GlobalData.state == GameState.CAREER )
		{
			// Career: red cards from earlier parts are applied to home players, part 2 moves to
			// the second half, and play restarts from the stored minute and event position.
			foreach(int idPlayer in CareerConfig.redcarded_players)
			{
				setRedCard(0,idPlayer);
			}
			if( CareerConfig.part==2 )
			{
				current_half = 1;
				setSecondPart();
			}
			setMatchTime(CareerConfig.minutePart);
			positionEvent(CareerConfig.eventType,CareerConfig.teamDidEvent,CareerConfig.xPosStrikerCoordinates,CareerConfig.zPosStrikerCoordinates);
		}
		//add for team0
		for(int p = 0; p < 10; p++) {
			// Home stats: speed rescaled to 25-99, and shoot, defense and technique cut to 60%;
			// each power-up then adds 25 or 50, and KIDS control forces shoot to 99. Speed 50
			// gives about 62.4, or 87.4 with velocitat_activat at 1.
			setStatsPlayer(0, p, calcularStatpowerup( recalcularStat(GlobalData.team1.players[p].getMatchStat("speed")), GlobalData.velocitat_activat, false)
				, calcularStatpowerup( reduceStat(GlobalData.team1.players[p].getMatchStat("shoot"),0.6f), GlobalData.xutar_activat, GlobalData.Control=="KIDS")
				, calcularStatpowerup( reduceStat(GlobalData.team1.players[p].getMatchStat("defense"),0.6f), GlobalData.defensa_activat, false)
				, calcularStatpowerup( reduceStat(GlobalData.team1.players[p].getMatchStat("technique"),0.6f), GlobalData.tecnica_activat, false)
				, calcularStatpowerup(GlobalData.team1.players[p].getMatchStat("strength"), GlobalData.resistencia_activat, false)
				, GlobalData.team1.players[p].stamina);
			// Any shooting power-up level gives every home player fire boots.
			if (GlobalData.xutar_activat > 0) {
				setFireBoots(0, p);
			}
		   
		}
		// Keeper defense is rescaled to 70-99 and raised by 20% before the defense power-up: 99
		// gives 118.8 and 0 gives 84.
		setKeeperDefense(0, calcularStatpowerup( recalcularStatCustom(GlobalData.team1.goalkeeper.defense, 70.0f)*1.2f, GlobalData.defensa_activat, false) );
		//add for team1 (rival)
		for(int p = 0; p < 10; p++) {
			// Rivals get the same rescaling and cuts as the home side, without power-ups.
			setStatsPlayer(1, p, recalcularStat(GlobalData.team2.players[p].getMatchStat("speed"))
			                 , reduceStat(GlobalData.team2.players[p].getMatchStat("shoot"),0.6f)
			                 , reduceStat(GlobalData.team2.players[p].getMatchStat("defense"),0.6f)
			                 , reduceStat(GlobalData.team2.players[p].getMatchStat("technique"),0.6f)
			                 , GlobalData.team2.players[p].getMatchStat("strength")
			                 , GlobalData.team2.players[p].stamina);
		}
		// Shooting power-up level 2 sets the rival keeper's defense to 0.
		setKeeperDefense(1, GlobalData.xutar_activat==2?0.0f:recalcularStatCustom(GlobalData.team2.goalkeeper.defense, 70.0f)*1.2f);
	}
	/// <summary>
	/// Scales a stat by porcent; 0.6 turns 80 into 48.
	/// </summary>
	private float reduceStat(float stat, float porcent)
	{
		return stat*porcent;
	}
	private float recalcularStat(float stat)
	{
		return recalcularStatCustom(stat,25);
	}
	
	private float recalcularStat2(float stat)
	{
		return recalcularStatCustom(stat,0);
	}
	
	/// <summary>
	/// Maps 0-99 linearly onto minstat-99: with minstat 25, stat 0 gives 25, 99 gives 99, and 50
	/// gives about 62.4.
	/// </summary>
	private float recalcularStatCustom(float stat, float minstat)
	{
		
		return minstat + (99-minstat) / 99.0f * stat;
	}

	/// <summary>
	/// Returns 99 when poner_a_full is set; otherwise adds 25 for level 1, 50 for level 2 and
	/// nothing for other levels. 60 at level 2 gives 110.
	/// </summary>
	private float calcularStatpowerup(float stat, int powerup, bool poner_a_full)
	{	
		if( poner_a_full )
		{
			return 99.0f;
		}
		float sum = (99.0f - stat);
		if( powerup == 1 )
		{
			sum = 25.0f;
		}
		else if( powerup == 2 )
		{
			sum = 50.0f;
		}
		else{
			sum = 0.0f;
		}
		return stat + sum;
	}
	#endregion

	/// <summary>
	/// Resets per-match flags in GlobalData and forces 2BUTTONS control in tutorials before the HUD
	/// reads it. Scene, GUI and library setup then run in order, and subball is looked up after
	/// initScene has found the ball.
	/// </summary>
	void Start () {
		recording_video = false;
		GlobalData.pauseState = false;
		GlobalData.closeGame = false;
		GlobalData.gameClosed = false;
		GlobalData.gotoReplay = false;
		lastTimeAd = 0.0f;
		bAdVisible = false;
		if( GlobalData.state == GameState.TUTORIAL )
		{
			GlobalData.Control = "2BUTTONS";
		}
		initScene();
		initGuiObjects();
		initLogic(GlobalData.extraTimeState);
		subball = ball.transform.Find("ball");
		endTransitionAnim();	
		timeStart = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Runs every unpaused Update. Outside a replay it switches off any replay camera. At replay
	/// start it picks a camera pair from the ball's z sign, and when replayCount reaches
	/// replaySystem.size() it moves to the pair's second camera.
	/// </summary>
	private void updateCameraReply()
	{
		// A failed career condition (a card, a goal against) closes the match five seconds on, with or without a replay.
		if( career_fail_timer > 0 )
		{
			if( Time.realtimeSinceStartup - career_fail_timer > 5 )
			{
				closeGame(true);
			}
		}
		if (! replayState ) {
			if( currentReplayCam != null )
			{
				currentReplayCam.camera.enabled = false;
			}
			return;		
		}
				
		endTransitionAnim();
		// cameraStart makes the camera pick happen once per replay; Update clears it when playback
		// ends.
		if(! cameraStart && replayStartTime < Time.realtimeSinceStartup )
		{
			if(ball.transform.position.z > 0)
			{
				currentReplayCam = cameraRepeat00;
			}
			else{
				currentReplayCam = cameraRepeat10;
			}
			currentReplayCam.camera.enabled = true;
			NetSystem.stop();
			cameraStart = true;
			endTransitionAnim();
		}
		else if(replayCount == replaySystem.size())
		{
			currentReplayCam.camera.enabled = false;
			if(currentReplayCam == cameraRepeat00){
				currentReplayCam = cameraRepeat01;
			}else{
				currentReplayCam = cameraRepeat11;
			}
			currentReplayCam.camera.enabled = true;
			NetSystem.stop();
		}
	}
	
	/// <summary>
	/// Per-frame driver. After one-time costume setup and the pause/close gate, it either plays a
	/// replay frame or sends inputs and ticks the simulation, then reads the new frame, poses the
	/// actors and reacts to the state and sounds. Freekick mode skips the inputs and the tick but
	/// still reads and poses.
	/// </summary>
	void Update() {
		float time = Time.realtimeSinceStartup;
		// fpsAverage samples 4 s of frame time starting 8 s after Start, then holds its value.
		if( fpsOneTime && (Time.realtimeSinceStartup-timeStart) > 8.0f  )
		{
			if( fpsTime < 4.0f )
			{
				fpsTime += Time.deltaTime;
				fpsFrames++;
				fpsAverage = fpsFrames/fpsTime;
			}
			else
			{
				fpsAverage = fpsFrames/fpsTime;
			}
		}
		if( initialized == false )
		{
			for( int t = 0; t < 2; t++)
			{
				for (int i = 0; i < 10; i++)
				{
					if(t==0)
					{
						auxCustome = new PlayerCustomization(textgen, team0Richard[i]);
						// The competition id is passed only outside online, career and tutorial
						// games; those pass 0.
						auxCustome.setPlayerCostume(GlobalData.team1.players[i],GlobalData.team1,GlobalData.team1.players[i].botas_color, GlobalData.team1.players[i].guants_color,GlobalData.state != GameState.ONLINE && GlobalData.state != GameState.CAREER && GlobalData.state != GameState.TUTORIAL?GlobalData.currentcompetition.id:0,false);
					}
					else
					{
						auxCustome = new PlayerCustomization(textgen, team1Richard[i]);
						auxCustome.setPlayerCostume(GlobalData.team2.players[i],GlobalData.team2,GlobalData.team2.players[i].botas_color,GlobalData.team2.players[i].guants_color,GlobalData.state != GameState.ONLINE && GlobalData.state != GameState.CAREER && GlobalData.state != GameState.TUTORIAL? GlobalData.currentcompetition.id:0,false);
					}
				}
				if(t==0)
				{
					auxCustome = new PlayerCustomization(textgen, keeper0Richard[0]);
					auxCustome.setPlayerCostume(GlobalData.team1.goalkeeper,GlobalData.team1,GlobalData.team1.goalkeeper.botas_color, GlobalData.team1.goalkeeper.guants_color,GlobalData.state != GameState.ONLINE && GlobalData.state != GameState.CAREER && GlobalData.state != GameState.TUTORIAL? GlobalData.currentcompetition.id:0,false);
				}
				else
				{
					auxCustome = new PlayerCustomization(textgen, keeper1Richard[0]);
					auxCustome.setPlayerCostume(GlobalData.team2.goalkeeper,GlobalData.team2,GlobalData.team2.goalkeeper.botas_color, GlobalData.team2.goalkeeper.guants_color,GlobalData.state != GameState.ONLINE&& GlobalData.state != GameState.CAREER && GlobalData.state != GameState.TUTORIAL? GlobalData.currentcompetition.id:0,false);
				}
			}
			initialized = true;
		}
		// Polled before the pause gate, so it is queried even while paused.
		freeKickMode = isFreeKickMode();
		if( dontCallDLL ||  GlobalData.pauseState  || GlobalData.extraTimeState ) {
			// A pending extra time closes the library and reloads this scene once; the new Start
			// passes extraTimeState to initLogic to set up the extra period.
			if( GlobalData.extraTimeState && ! gameClosed )
			{
				closeGameLibrary();
				Application.LoadLevel(Application.loadedLevelName);
				gameClosed = true;
			}
			// While paused, Escape or Menu acts as the continue button, which OnGUI handles.
			if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) )
			{
				GlobalData.pause_menu_continue = true;
			}
			// GlobalData.closeGame, when set elsewhere, closes the library once and is answered
			// through GlobalData.gameClosed.
			if( GlobalData.closeGame && ! gameClosed )
			{
				closeGameLibrary();
				GlobalData.gameClosed = true;
				gameClosed = true;
			}
			return;
		}
		// to finish goal notification
		if( goalTime < Time.realtimeSinceStartup && ( ! GlobalData.endGameState) )
		{
			goal.renderer.enabled = false;
		}			
		// The transition ends once the clash animation has stopped playing.
		if( transition_clash.active && ! transition_clash.animation.IsPlaying("escut_clash"))
		{
			endTransitionAnim();		
		}
	
		updateCameraReply();
		// replayStartTime above 0 means a replay is scheduled or running.
		if (replayStartTime > 0) {
			
			// Playback shows one recorded frame per Update for up to twice replaySystem.size()
			// frames. With 100 recorded frames, frames 0-99 use the first camera and 100-199 the
			// second.
			if (replayState == true && replayStartTime < Time.realtimeSinceStartup && replayCount < replaySystem.size()*2 ) {
				
				if( ! recording_video  )
				{
					// Mouse input is read here with y flipped into GUI space to test against
					// kamcordRect.
					Vector3 v3 = Input.mousePosition;
					v3.y = Screen.height-v3.y;
					
					
					int hasTouch = 0;
					if( ! kamcordRect.Contains(v3) )
					{
						if( Input.GetMouseButtonUp(0) )
						{
							hasTouch = 1;
						}
					}
					else
					{
						if( Input.GetMouseButtonUp(0) )
						{
							recording_video = true;
						}
					}
					if( Input.anyKey )
					{
						hasTouch = 1;
					}
					
					// Skipping needs 3 s of playback, a release or key press outside the share
					// button, and no recording requested.
					if( replayStartTime +3.0f < Time.realtimeSinceStartup && hasTouch > 0 && ! recording_video && ! kamcordRect.Contains(v3) )
					{
						if( joystick != null )
						{
							joystick.Enable();
						}
						if( sostre != null )
						{
							sostre.renderer.enabled = false;
						}
						replayStartTime = 0.0f;
						replayState = false;
						replayCount = 0;
						// After release(true), the replay cameras and buffer are torn down, play
						// returns to live, and the goal banner starts.
						release(true);
						currentReplayCam.camera.enabled = false;
						currentReplayCam = null;
						cameraStart = false;
						Replay.freeReplay();
						
						startLastGoal(0,0);
						if( Kamcord.IsRecording() )
						{
							KamcordHelper.StopRecordingWithData();
						}
						return;
					}
				}
				
				if( joystick != null )
				{
					joystick.Disable();
				}
				if( sostre != null )
				{
					sostre.renderer.enabled = true;
				}
				
				
				// The recorded frame goes through the same posing path as live play, then Update
				// returns before input and simulation.
				setPuppetsFrame(replaySystem.getFrame(replayCount),replaySystem.getAnimState(replayCount));
				replayCount++;
				release(true);	
				
				return;
			}
			else if (replayStartTime < Time.realtimeSinceStartup) {
				// Playback has run its full length: cameras, buffer and joystick are restored,
				// recording stops, and the recorder view opens if sharing was asked for.
				replayStartTime = 0.0f;
				replayCount = 0;
				if( currentReplayCam != null )
				{
					currentReplayCam.camera.enabled = false;
				}
				currentReplayCam = null;
				cameraStart = false;
				replayState = false;
				Replay.freeReplay();
				if( joystick != null )
				{
					joystick.Enable();
				}
				if( sostre != null )
				{
					sostre.renderer.enabled = false;
				}
				
				KamcordHelper.StopRecordingWithData();
				if (recording_video == true)
				{
					Kamcord.ShowView();
				}
				recording_video = false;
			}
			// The goal banner appears once the replay is over; while a replay is still scheduled
			// it is held back.
			if( ! replayState )
			{
				startLastGoal(0,0);
			}
		}
		// The fire effect follows the library's fireBall flag every frame.
		if( fireBall() )
		{
			ballParticle.transform.renderer.enabled = true;
			ballParticle2.transform.renderer.enabled = true;
		}
		else
		{
			ballParticle.transform.renderer.enabled = false;
			ballParticle2.transform.renderer.enabled = false;
		}
		
		// Online games run the rest of Update at most once every 25 ms.
		if (GlobalData.ONLINE_GAME == 1) {
			if (currentTime + 0.025f > Time.realtimeSinceStartup) {
				return;
			} else {
				currentTime = Time.realtimeSinceStartup;
			}
		}
		
		frames++;
		float timeNow = Time.realtimeSinceStartup;
		// Once per updateInterval the sums become per-frame millisecond averages; 0.3 s of GUI
		// time over 30 frames gives 10.
		if (timeNow >= lastInterval + updateInterval) {
			milisGUI = Mathf.Round(totalTimeGUI*1000.0f/(float)frames)  ;
			milisUpdate = Mathf.Round(totalTimeUpdate*1000.0f/(float)frames);
			milisLib = Mathf.Round(totalTimeLib*1000.0f/(float)frames);
			fps = frames;

			// Peaks and slow-window log lines skip the first 10 match seconds.
			if( matchTime > 10 ) // exclude some seconds at the start;
			{
				if( milisGUI > milisGUImax )
				{
					milisGUImax = milisGUI;
				}
				if( milisUpdate > milisUpdatemax )
				{
					milisUpdatemax = milisUpdate;
				}
				if( milisLib > milisLibmax )
				{
					milisLibmax = milisLib;
				}
				
				if( fps < 20 )
				{
					overloads += matchTime+" fps="+fps+" gui="+milisGUI+" update="+milisUpdate+" lib="+milisLib+"\n";
				}
			}
			frames = 0;
			lastInterval = timeNow;
			totalTimeGUI = 0.0f;
			totalTimeUpdate = 0.0f;
			totalTimeLib = 0.0f;
		}

		
		if(! freeKickMode)
		{
			if (! replayState && joystick != null)
			{
				joystick.Enable();
			}
			// Touch flags are rebuilt from scratch each frame. The loop stops at the first touch
			// on either button, and a touch inside the pass rect is checked before the shot rect.
			int max = Input.touchCount;
			shoot = false;
			pass = false;
			if( GlobalData.Control == "2BUTTONS" || GlobalData.Control == "KIDS")
			{
				for(int i = 0; i < max && ! shoot&& ! pass; i++) 
				{
					Touch touch = Input.GetTouch(i);
					vector2Buttons.x = touch.position.x;
					vector2Buttons.y = Screen.height-touch.position.y;
					if( passGUIRect.Contains(vector2Buttons) )
					{
						pass = true;
					}
					else
					{
						if(shotGUIRect.Contains(vector2Buttons) )
						{
							shoot = true;
						}
					}
				}
			}
			else
			{
				// NORMAL control: any touch on the right half of the screen is a shot.
				for(int i = 0; i < max && ! shoot; i++) {
					Touch touch = Input.GetTouch(i);
					if (touch.position.x > Screen.width/2) {
						shoot = true;
					}	
				}
			}
		
			if( GlobalData.Control == "KIDS" )
			{
				inputX = 0.0f;
				inputY = 0.0f;
			}
			else
			{
				inputX = joystick.position.x;
				// Joystick y is negated before it reaches the library.
				inputY = - joystick.position.y;
			}
			// While a tutorial message is pending, the library receives neutral inputs.
			if( messageTutorial == -1 )
			{
				setInputs(inputX, inputY, shoot, pass);
			}
			else
			{
				setInputs(0.0f, 0.0f, false, false);
			}
		}
		
		// Keeper hand positions and collision flags go to the library every frame, and the flags
		// are then cleared so each collision is reported once.
		setKeepersHandPosition(keeper0Hands.position.x,keeper0Hands.position.y,keeper0Hands.position.z,
			                       keeper1Hands.position.x,keeper1Hands.position.y,keeper1Hands.position.z,
			                       GlobalData.keeperCollisionTeam1,GlobalData.keeperCollisionTeam2);
		GlobalData.keeperCollisionTeam1 = false; GlobalData.keeperCollisionTeam2 = false;
		float ms1 = Time.realtimeSinceStartup;
		// updateState is the simulation tick. It is skipped in freekick mode, and a tick over 10
		// ms is logged to overloads.
		if( ! freeKickMode )
		{
			updateState();
		}
		float ms2 = (Time.realtimeSinceStartup-ms1)*1000.0f;
		if( ms2 > 10 )
		{
			overloads += matchTime+" lib="+Mathf.Round(ms2)+"\n";
		}
		totalTimeLib += Time.realtimeSinceStartup-ms1;

		// getState fills the shared buffers for this frame and returns the game code.
		result = getState(positionsAndDirections, states);
		game_state = result;
		if( game_state == GAME_PLAYING)
		{
			player_controlled_action = getPlayerControlledAction();
			player_keeper_action = getKeeperAction();
			player_controlled_id = getIdPlayerControlled (0);
		}
		if( GlobalData.state == GameState.TUTORIAL )
		{
			processTutorialState();
		}
		setPuppetsFrame(positionsAndDirections, states);
		processState(result);
		GlobalData.forceBall = getForceStatus();
		audioController.playCollision(collisionType());
		// True when someone controls the ball, or when the ball shows neither fire nor trail.
		GlobalData.anyOneControllingBall = anyOneControllingBall() || ! (fireBall() || trailBall());
		// The replay buffer is created on the first frame and then records every frame read from
		// the library.
		if( replaySystem == null )
		{
			replaySystem = new Replay(positionsAndDirections, states);
		}else{
			replaySystem.setFrame(positionsAndDirections, states);
		}
		// Freekick mode hands the view to the freekick camera and returns before the timing sum
		// and the pause key.
		if( freeKickMode )
		{
			endTransitionAnim();
			cameraFreekick.enableCameraFreeKick();
			if( joystick != null )
			{
				joystick.Disable();
			}
			return;
		}
		totalTimeUpdate += Time.realtimeSinceStartup-time;
		// Escape or Menu during play opens the pause menu with fresh stats.
		if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) )
		{
			if( ! GlobalData.pauseState )
			{
				GlobalData.pauseState = true;
				updateStatsVars();
				pause_menu.SetActive(true);
				if( joystick != null )
				{
					joystick.Disable();
				}
			}
		}
		
	}
	/// <summary>
	/// Plays whistles and crowd sounds and starts goal effects once per change of game code. A goal
	/// also schedules a replay 3 s later unless one is already pending, and sets goalTime so Update
	/// hides the goal animation 1.2 s later.
	/// </summary>
	private void processState(int state) {
		if (previousState == state) {
			return;
		}
		previousState = state;
		switch (state) {
		case GAME_GOAL:
			if( joystick != null )
			{
				joystick.Disable();
			}
			audioController.playAnimation(AudioController.WHISTLE);	
			audioController.playAnimation(AudioController.GOAL);
			goal.renderer.enabled = true;
			goal.animation.Stop();
			goal.animation.Play();
			goalTime = Time.realtimeSinceStartup + 1.2f;
			if (replayStartTime == 0.0f) {
				replayState = true;
				recording_video = false;	
				replayStartTime = Time.realtimeSinceStartup+3.0f;
			}
			break;
		case GAME_THROWIN:
		case GAME_CORNER:
		case GAME_GOALKICK:
			audioController.playAnimation(AudioController.WHISTLE);	
			break;
		case GAME_FAULT:
			audioController.playAnimation(AudioController.BUUUH);	
			audioController.playAnimation(AudioController.WHISTLE);	
			break;
		case GAME_END:
		case GAME_HALFTIME:
			audioController.playAnimation(AudioController.WHISTLE3);
			break;
		}
	}
	
	/// <summary>
	/// Poses every actor from one frame. Buffer layout: home players at 0-39 (x, z, look-at x,
	/// look-at z each), home keeper 40-43, visitors 44-83, visitor keeper 84-87, referees 88-99,
	/// ball x, y, z at 100-102, and arrow 103-106. Used for both live and replayed frames.
	/// </summary>
	private void setPuppetsFrame(float[] positionsAndDirections, int[] states) {
		int aux = 0;
		int i;
		bool setBall = false;
		//first team0
		auxV3.y = 0.5f;
		// Actors stand at y 0.5; only x and z come from the buffer.
		for (i = 0; i < 10; i++) {
			//position
			auxV3.x = positionsAndDirections[aux];
			auxV3.z = positionsAndDirections[aux + 1];
			team0Richard[i].transform.position = auxV3;
			//direction
			auxV3.x = positionsAndDirections[aux + 2];
			auxV3.z = positionsAndDirections[aux + 3]; 
			// LookAt is skipped when the target equals the position, since that gives no
			// direction.
			if (auxV3 != team0Richard[i].transform.position) {
				team0Richard[i].transform.LookAt(auxV3);
			}
			//state
			team0Script[i].setState(states[i]);
			
			//check if the ball is in the hand of the player
			if (team0Script[i].isBandIdle()) {
				// A player whose animation holds the ball places it at its ball root, and setBall
				// stops the buffer position from overriding that.
				setBall = true;
				ball.transform.position = team0Script[i].getV3BallRoot();
			}
			aux = aux + 4;
		}
		//keeper0
		auxV3.x = positionsAndDirections[aux];
		auxV3.z = positionsAndDirections[aux + 1];
		keeper0Richard[0].transform.position = auxV3;
		//direction
		auxV3.x = positionsAndDirections[aux + 2];
		auxV3.z = positionsAndDirections[aux + 3]; 
		if (auxV3 != keeper0Richard[0].transform.position) {
			keeper0Richard[0].transform.LookAt(auxV3);
		}
		//state
		keeper0Script[0].setStateKeeper(states[10]);
		aux = aux + 4;
		//now team1
		for (i = 0; i < 10; i++) {
			//position
			auxV3.x = positionsAndDirections[aux];
			auxV3.z = positionsAndDirections[aux + 1];
			team1Richard[i].transform.position = auxV3;
			//direction
			auxV3.x = positionsAndDirections[aux + 2];
			auxV3.z = positionsAndDirections[aux + 3]; 
			if (auxV3 != team1Richard[i].transform.position) {
				team1Richard[i].transform.LookAt(auxV3);
			}
			//state
			team1Script[i].setState(states[i+11]);
			
			//check if the ball is in the hand of the player
			if (team1Script[i].isBandIdle()) {
				setBall = true;
				ball.transform.position = team1Script[i].getV3BallRoot();
			}
			aux = aux + 4;
		}
		//keeper1
		auxV3.x = positionsAndDirections[aux];
		auxV3.z = positionsAndDirections[aux + 1];
		if (auxV3 != Vector3.zero)
		keeper1Richard[0].transform.position = auxV3;
		//direction
		auxV3.x = positionsAndDirections[aux + 2];
		auxV3.z = positionsAndDirections[aux + 3]; 
		if (auxV3 != keeper1Richard[0].transform.position) {
		keeper1Richard[0].transform.LookAt(auxV3);
		}
		//state
		keeper1Script[0].setStateKeeper(states[21]);
		aux = aux + 4;
		//now 3 referees
		for (i = 0; i < 3; i++) {
			//position
			auxV3.x = positionsAndDirections[aux];
			auxV3.z = positionsAndDirections[aux + 1];
			if (auxV3 != refereesRichard[i].transform.position) {
				refereesRichard[i].transform.position = auxV3;
			}
			//direction
			auxV3.x = positionsAndDirections[aux + 2];
			auxV3.z = positionsAndDirections[aux + 3]; 
			if (auxV3 != refereesRichard[i].transform.position) {
				refereesRichard[i].transform.LookAt(auxV3);
			}
			//state
			refereesScript[i].setStateReferee(states[i+22]);
			aux = aux + 4;
		}
		//now ball
		auxV3.x = positionsAndDirections[aux];
		// Ball height from the buffer is lifted by 4.
		auxV3.y = positionsAndDirections[aux + 1] + 4;
		auxV3.z = positionsAndDirections[aux + 2];
		
		// The ball spins only when it has moved and no player holds it.
		if (ball.transform.position != auxV3  && ! setBall) {
			rotateBall();
		}
		// Shadow scale shrinks from 0.2 at the ground to 0.03 at height 200 and above; at height
		// 100 it is 0.115.
		float ballY = auxV3.y/200.0f;
		if(ballY > 1){
			ballY = 1;
		}
		ballY = Mathf.Lerp(0.2f,0.03f,ballY);
		diffV3.x = ballY;
		diffV3.y = ballY;
		diffV3.z = 1.0f;
		shadowBall.transform.localScale = diffV3;
		if (!setBall) {
			ball.transform.position = auxV3;
		} 

		auxV3.y = 0.5f;
		shadowBall.transform.position = auxV3;
		// ARROWS DESTINATION
		//arrow0
		auxV3.x = positionsAndDirections[aux + 3];
		// The arrow marks a destination at height 2.5 and faces its look-at point.
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[aux + 4];
		arrows[0].transform.position = auxV3;
		//direction
		auxV3.x = positionsAndDirections[aux + 5];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[aux + 6];
		if (auxV3 != arrows[0].transform.position) {
			arrows[0].transform.LookAt(auxV3);
		}
	}
	/// <summary>
	/// Spins the ball mesh by its squared displacement this frame and records a speed. Moving 2
	/// units gives a squared distance of 4, so ballVelocity is 4/deltaTime and the ball turns 12
	/// degrees about x. It runs before the ball is moved, so the difference is old position minus
	/// new.
	/// </summary>
	private void rotateBall() {
		
		diffV3 = ball.transform.position - auxV3;
		float mag = diffV3.sqrMagnitude;	
		if( Time.deltaTime <= 0 )
		{
			return; // stop
		}
		GlobalData.ballVelocity = mag / Time.deltaTime;
		mag = mag * (6f*3.0f);
		subball.Rotate(mag/6.0f, 0.0f, 0.0f);
		if (auxV3 != ball.transform.position) {
			ball.transform.LookAt(auxV3);
		}
		shadowBall.transform.rotation = Quaternion.Euler(90, 0, 0);
	}
	
	/// <summary>
	/// Fills the event banner. Type 0 reads the newest goal from the library's goal list; types 1
	/// and 2 find the first player whose red or yellow cards grew past the recorded count. It is
	/// ignored while a banner is showing, and the layout is a 413x80 reference scaled to 43% of
	/// screen width.
	/// </summary>
	private void startLastGoal(int type, int id_team)
	{
		if( lastGoalShow == true ) 
		{
			return;
		}
		lastGoalType = type;
		lastGoalShow = true;
		lastGoalHide = false;
		lastGoalTime = Time.time;
		if( type == 0 )
		{
			int goals = getTotalGoals();
			GlobalData.stats_goals_minutes = new int[goals];
			GlobalData.stats_goals_teams = new int[goals];
			GlobalData.stats_goals_player = new int[goals];
			getGoalsStats(GlobalData.stats_goals_minutes,GlobalData.stats_goals_teams,GlobalData.stats_goals_player);
			// With no goals recorded the arrays are empty, and the previous banner fields are
			// kept.
			if( GlobalData.stats_goals_teams.Length-1 >= 0 && GlobalData.stats_goals_teams.Length-1 < goals)
			{
				lastGoalIDTeam = GlobalData.stats_goals_teams[GlobalData.stats_goals_teams.Length-1];
			}
			if( GlobalData.stats_goals_player.Length-1 >= 0 && GlobalData.stats_goals_player.Length-1 < goals)
			{
				lastGoalIDPlayer = GlobalData.stats_goals_player[GlobalData.stats_goals_player.Length-1];
			}
			if( GlobalData.stats_goals_minutes.Length-1 >= 0 && GlobalData.stats_goals_minutes.Length-1 < goals)
			{
				// Goal times are in seconds here, so 754 gives minute 12.
				lastGoalMinute = GlobalData.stats_goals_minutes[GlobalData.stats_goals_minutes.Length-1]/60;
			}
		}
		else if( type == 1 )
		{	
			Team localTeam;
			if( id_team == 0 )
			{
				localTeam = GlobalData.team1;
			}
			else
			{
				localTeam = GlobalData.team2;
			}
			for(int i=0 ; i<10 ; i++)
			{
				int temp = getRedCards(id_team,i);
				// Writing the new count back stops the same card from being found on the next
				// event.
				if( temp > 0 && localTeam.players[i].red_cards < localTeam.players[i].red_cards_init+temp )
				{
					localTeam.players[i].red_cards = localTeam.players[i].red_cards_init + temp;
					lastGoalIDTeam = id_team;
					lastGoalIDPlayer = i;
					// The millisecond clock divided by 60000 gives whole minutes.
					lastGoalMinute = getMatchTime()/60000;
					break;
				}
			}
			lastGoalCardText = (Texture2D)Resources.Load("strikerGui/strikerHUD/targeta_vermella",typeof(Texture2D));
		}
		else if( type == 2 )
		{
			Team localTeam;
			if( id_team == 0 )
			{
				localTeam = GlobalData.team1;
			}
			else
			{
				localTeam = GlobalData.team2;
			}
			for(int i=0 ; i<10 ; i++)
			{
				int temp = getYellowCards(id_team,i);
				if( temp > 0 && localTeam.players[i].yellow_cards < localTeam.players[i].yellow_cards_init+temp )
				{
					localTeam.players[i].yellow_cards = localTeam.players[i].yellow_cards_init + temp;
					lastGoalIDTeam = id_team;
					lastGoalIDPlayer = i;
					lastGoalMinute = getMatchTime()/60000;
					break;
				}
			}
			int last = getLastNumberYellowCards();
			lastGoalCardText = (Texture2D)Resources.Load("strikerGui/strikerHUD/targeta_groga"+(last>=2?"2":""),typeof(Texture2D));
		}
		// A non-negative slot names a player of the recorded team. A negative one is made positive
		// and read from the other team: team 0 with slot -4 shows team2's player 4.
		if( lastGoalIDPlayer >= 0 )
		{
			lastGoalPlayerName = (lastGoalIDTeam != 0) ? GlobalData.team2.players[lastGoalIDPlayer].name : GlobalData.team1.players[lastGoalIDPlayer].name;
			lastGoalIDPlayerReal = (lastGoalIDTeam != 0) ? GlobalData.team2.players[lastGoalIDPlayer].id : GlobalData.team1.players[lastGoalIDPlayer].id;
		}
		else
		{
			lastGoalIDPlayer = Mathf.Abs(lastGoalIDPlayer);
			lastGoalPlayerName = (lastGoalIDTeam != 0) ? GlobalData.team1.players[lastGoalIDPlayer].name : GlobalData.team2.players[lastGoalIDPlayer].name;
			lastGoalIDPlayerReal = (lastGoalIDTeam != 0) ? GlobalData.team1.players[lastGoalIDPlayer].id : GlobalData.team2.players[lastGoalIDPlayer].id;
		}
		
		lastGoalBackground = (Texture2D)Resources.Load("strikerGui/strikerHUD/fondo_marcador01",typeof(Texture2D));
		float lastGoalWidth = Screen.width*0.43f;
		float lastGoalHeight = lastGoalWidth * lastGoalBackground.height / lastGoalBackground.width;
		lastGoalRect = new Rect((Screen.width-lastGoalWidth)/2,
		                        Screen.height*0.88f-lastGoalHeight,
		                        lastGoalWidth,
		                        lastGoalHeight);
		lastGoalColor = new Color(1.0f,1.0f,1.0f,1.0f);
		lastGoalLocalNameRect = new Rect(lastGoalRect.x+lastGoalRect.width*20.0f/413.0f,lastGoalRect.y+lastGoalRect.height*45.0f/80.0f,
		                            		lastGoalRect.width*87.0f/413.0f,lastGoalRect.height*35.0f/80.0f);
		lastGoalLocalFlagRect = new Rect(lastGoalRect.x+lastGoalRect.width*90.0f/413.0f,lastGoalRect.y+lastGoalRect.height*42.0f/80.0f,
										                  lastGoalRect.height*35.0f/80.0f,lastGoalRect.height*35.0f/80.0f);
		lastGoalVisitorNameRect = new Rect(lastGoalRect.x+lastGoalRect.width*306.0f/413.0f,lastGoalRect.y+lastGoalRect.height*45.0f/80.0f,
		                                              lastGoalRect.width*87.0f/413.0f,lastGoalRect.height*35.0f/80.0f);
		lastGoalVisitorFlagRect = new Rect(lastGoalRect.x+lastGoalRect.width*288.0f/413.0f,lastGoalRect.y+lastGoalRect.height*42.0f/80.0f,
	                                                  lastGoalRect.height*35.0f/80.0f,lastGoalRect.height*35.0f/80.0f);
		lastGoalMarcadorRect = new Rect(lastGoalRect.x+lastGoalRect.width*131.0f/413.0f,lastGoalRect.y+lastGoalRect.height*45.0f/80.0f,
		                                            lastGoalRect.width*139.0f/413.0f,lastGoalRect.height*35.0f/80.0f);
		lastGoalPlayerNameRect = new Rect(lastGoalRect.x,lastGoalRect.y+lastGoalRect.height*5.0f/80.0f,
		                                  lastGoalRect.width*0.95f,lastGoalRect.height*35.0f/80.0f );
		lastGoalPlayerPictRect = new Rect(lastGoalRect.x+lastGoalRect.width*0.06f,lastGoalRect.y-lastGoalRect.height*49.0f/80.0f,
		                                  lastGoalRect.height*90.0f/80.0f,lastGoalRect.height*90.0f/80.0f);
		// The player picture comes from TextureFaceGen's cache, keyed by player id and, in
		// competitions, by the competition id.
		lastGoalPlayerPictText = TextureFaceGen.getCached(lastGoalIDPlayerReal, GlobalData.state!=GameState.COMPETITION?0:GlobalData.currentcompetition.id);
		// Card banners shift the name left by 19% of the banner width and add the card picture on
		// the right at its own aspect.
		if( type > 0 )
		{
			lastGoalPlayerNameRect.x -= lastGoalRect.width*0.19f;
			lastGoalCardRect = new Rect(lastGoalRect.x+lastGoalRect.width*0.78f,lastGoalRect.y-lastGoalRect.height*49.0f/80.0f,
			                            lastGoalRect.height*lastGoalCardText.width*90.0f/(80.0f*lastGoalCardText.height),lastGoalRect.height*90.0f/80.0f);
		}
	}
	
	/// <summary>
	/// Fades the banner in over 1 s, holds it until 4 s after the start, fades it out over 1 s,
	/// then clears the flags. Shown at t=10, it is full at 11, starts fading at 14 and is gone at
	/// 15.
	/// </summary>
	private void showLastGoal()
	{
		if( lastGoalShow == false ) 
		{ 	
			return; 
		}
		float timeTotal = 1.0f;
		float timeNow = Time.time;
		float timeElapsed = timeNow-lastGoalTime;
		if( lastGoalHide == false && timeElapsed >= 4.0f )
		{
			lastGoalHide = true;
			lastGoalTime = Time.time;
			timeElapsed = 0.0f;
		} 
		if( timeElapsed > timeTotal )
		{
			timeElapsed = timeTotal;
		}
		timeElapsed /= timeTotal;
		if( lastGoalHide == true )
		{
			lastGoalColor.a = 1-timeElapsed;
		}
		else
		{
			lastGoalColor.a = timeElapsed;
		}
		GUI.color = lastGoalColor;
		GUI.DrawTexture(lastGoalRect , lastGoalBackground , ScaleMode.StretchToFill);
		GuiStaticFunctions.showLabel(lastGoalLocalNameRect.x,lastGoalLocalNameRect.y,lastGoalLocalNameRect.width,lastGoalLocalNameRect.height,30,GlobalData.team1.siglas_name.ToUpper(),true,GuiStaticFunctions.style_30);
		GuiStaticFunctions.showLabel(lastGoalVisitorNameRect.x,lastGoalVisitorNameRect.y,lastGoalVisitorNameRect.width,lastGoalVisitorNameRect.height,30,GlobalData.team2.siglas_name.ToUpper(),true,GuiStaticFunctions.style_30);
		GuiStaticFunctions.default_color = Color.white;
		GuiStaticFunctions.showLabel(lastGoalMarcadorRect.x,lastGoalMarcadorRect.y,lastGoalMarcadorRect.width,lastGoalMarcadorRect.height,30,GlobalData.goals_1+" - "+GlobalData.goals_2,true,GuiStaticFunctions.style_30);
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleRight;
		GuiStaticFunctions.showLabel(lastGoalPlayerNameRect.x,lastGoalPlayerNameRect.y,lastGoalPlayerNameRect.width,lastGoalPlayerNameRect.height,30,lastGoalPlayerName+"   "+lastGoalMinute+"'",true,GuiStaticFunctions.style_30);
		GUI.DrawTexture(lastGoalLocalFlagRect , localFlagStyle.normal.background , ScaleMode.StretchToFill);
		GUI.DrawTexture(lastGoalVisitorFlagRect , visitorFlagStyle.normal.background , ScaleMode.StretchToFill);
		
		if( lastGoalPlayerPictText != null )
		{
			GUI.DrawTexture(lastGoalPlayerPictRect , lastGoalPlayerPictText , ScaleMode.StretchToFill);
		}
		
		if( lastGoalType > 0 )
		{
			GUI.DrawTexture(lastGoalCardRect , lastGoalCardText , ScaleMode.StretchToFill);
		}
		
		// GUI.color is restored so the rest of OnGUI draws opaque.
		GUI.color = Color.white;
		if( lastGoalHide == true && timeElapsed >= 1.0f )
		{
			lastGoalShow = false;
			lastGoalHide = false;
		} 
	}

	#region DLL_methods
	//
	/// First method to be called only once: the library will be initialized. 
	//
	[DllImport("StrikerLogic", EntryPoint="init")]
	private static extern int init(byte[] tactic0, byte[] tactic1,bool online,byte[] ipServer, int typeOfIA, int cameraType,int minutes, int typeOfControl,bool twoPlayers, bool tutorial);
	//
	/// setInputs set controller. Each time the player push a button the controller is changed.
	//
	[DllImport("StrikerLogic", EntryPoint="setInputs")]
	private static extern void setInputs(float x, float y, bool push, bool push2);
	[DllImport("StrikerLogic", EntryPoint="setInputsPlayer2")]
	private static extern void setInputsPlayer2(float x, float y, bool push, bool push2);
	//
	/// updateState will call to an update tick inside of physical simulator.
	//
	[DllImport("StrikerLogic", EntryPoint="updateState")]
	private static extern void updateState();

	//
	/// getState function put the new info inside of the two arrays, position spans the positions of the players and states spans the of states of the player (running, celebration, etc...)
	//
	[DllImport("StrikerLogic", EntryPoint="getState")]
	private static extern int getState(float[] positionsAndDirections, int[] states);
	/// <summary>
	/// Match clock; this class treats the value as milliseconds.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getMatchTime")]
	private static extern int getMatchTime();
	
	[DllImport("StrikerLogic", EntryPoint="getOnlineState")]
	private static extern int getOnlineState(float[] positionsAndDirections, int[] states);
	[DllImport("StrikerLogic", EntryPoint="getOnlineStatus")]
	private static extern int getOnlineStatus();
	
	[DllImport("StrikerLogic", EntryPoint="closeLibrary")]
	private static extern void closeLibrary(bool online);
	
	
	[DllImport("StrikerLogic", EntryPoint="getLocalGoals")]
	private static extern int getLocalGoals();
	
	[DllImport("StrikerLogic", EntryPoint="getVisitorGoals")]
	private static extern int getVisitorGoals();
	
	[DllImport("StrikerLogic", EntryPoint="getForceStatus")]
	private static extern int getForceStatus();
	
	[DllImport("StrikerLogic", EntryPoint="collisionType")]
	private static extern int collisionType();
	
	[DllImport("StrikerLogic", EntryPoint="setKeepersHandPosition")]
	private static extern int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1 , bool collision0, bool collision1);
	
	/// <summary>
	/// Called with true after each replayed frame and when leaving a replay, and with false by
	/// pauseContinueButton.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="release")]
	private static extern void release(bool timeWait);
	
	/// <summary>
	/// Decides whether the button pair shows pass and shoot or steal and tackle.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getControlledHasBall")]
	private static extern bool getControlledHasBall();
	[DllImport("StrikerLogic", EntryPoint="setMatchTime")]
	private static extern void setMatchTime(int min);

	[DllImport("StrikerLogic", EntryPoint="setKeeperDefense")]
	private static extern void setKeeperDefense(int idTeam, float defense);
	
	/// <summary>
	/// Called with speed, shoot, defense and technique, then the strength stat as stamina and the
	/// player's stamina field as energy.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="setStatsPlayer")]
	private static extern void setStatsPlayer(int idTeam, int idPlayer, float speed, float shoot, float defense, float technic, float stamina, float energy);
		
	[DllImport("StrikerLogic", EntryPoint="getEnergy")]
	private static extern float getEnergy(int idTeam, int idPlayer);
	
	/// <summary>
	/// Per-player counters read by updateStatsVars, with team 0 for home and 1 for visitor.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getTotalShots")]
	private static extern int getTotalShots(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getTotalShotsToGate")]
	private static extern int getTotalShotsToGate(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getGoalsPlayer")]
	private static extern int getGoalsPlayer(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getRedCards")]
	private static extern int getRedCards(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getYellowCards")]
	private static extern int getYellowCards(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getFaults")]
	private static extern int getFaults(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getCorners")]
	private static extern int getCorners(int idTeam);
	[DllImport("StrikerLogic", EntryPoint="getOutsides")]
	private static extern int getOutsides(int idTeam);
	
	[DllImport("StrikerLogic", EntryPoint="getTotalPasses")]
	private static extern int getTotalPasses(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getSuccessfulPasses")]
	private static extern int getSuccessfulPasses(int idTeam, int idPlayer);
	[DllImport("StrikerLogic", EntryPoint="getPossession")]
	private static extern int getPossession(int idTeam); 
	
	[DllImport("StrikerLogic", EntryPoint="getMinuteGoals")]
	private static extern void getMinuteGoals(int idTeam, int idPlayer, int[] minuteBuffer);
	
	[DllImport("StrikerLogic", EntryPoint="getTotalGoals")]
	private static extern int getTotalGoals();
	
	/// <summary>
	/// Fills three caller arrays that must each hold getTotalGoals entries: goal time in seconds,
	/// team index, and player slot, which can be negative.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getGoalsStats")]
	private static extern void getGoalsStats(int[] minuteBuffer, int[] teamBuffer, int[] playerBuffer);
	
	[DllImport("StrikerLogic", EntryPoint="setSecondPart")]
	private static extern void setSecondPart();
	
	[DllImport("StrikerLogic", EntryPoint="setGoal")]
	private static extern void setGoal(int idTeam, int idPlayer, int minute);
	
	[DllImport("StrikerLogic", EntryPoint="positionEvent")]
	private static extern void positionEvent(int typeEvent, int teamDidEvent, int xPosEvent, int zPosEvent);
	
	[DllImport("StrikerLogic", EntryPoint="setRedCard")]
	private static extern void setRedCard(int idTeam, int idPlayer);

	[DllImport("StrikerLogic", EntryPoint="setYellowCard")]
	private static extern void setYellowCard(int idTeam, int idPlayer);
	
	/// <summary>
	/// Controlled player slot for a team; callers treat values outside 0-9 as the goalkeeper.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getIdPlayerControlled")]
	private static extern int getIdPlayerControlled(int idTeam);
	
	[DllImport("StrikerLogic", EntryPoint="getPlayerControlledAction")]
	private static extern int getPlayerControlledAction();
	
	[DllImport("StrikerLogic", EntryPoint="getKeeperAction")]
	private static extern int getKeeperAction();
	
	/// <summary>
	/// Team of the last card event, passed to startLastGoal.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getIDTeamLastEvent")]
	private static extern int getIDTeamLastEvent();
	[DllImport("StrikerLogic", EntryPoint="getLastNumberYellowCards")]
	private static extern int getLastNumberYellowCards();
	
	[DllImport("StrikerLogic", EntryPoint="fireBall")]
	private static extern bool fireBall();
	
	[DllImport("StrikerLogic", EntryPoint="trailBall")]
	private static extern bool trailBall();
	
	[DllImport("StrikerLogic", EntryPoint="setOffCards")]
	private static extern void setOffCards();
	
	[DllImport("StrikerLogic", EntryPoint="setFireBoots")]
	private static extern void setFireBoots(int idTeam, int idPlayer);
	
	[DllImport("StrikerLogic", EntryPoint="isFreeKickMode")]
	private static extern bool isFreeKickMode();
	
	[DllImport("StrikerLogic", EntryPoint="anyOneControllingBall")]
	private static extern bool anyOneControllingBall();
	
	/// <summary>
	/// Tutorial step code, compared against the *_TUTORIAL constants.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getCurrentTutorialState")]
	private static extern int getCurrentTutorialState();
	/// <summary>
	/// While true, the flag-clash transition is restarted in OnGUI and in tutorial steps.
	/// </summary>
	[DllImport("StrikerLogic", EntryPoint="getClaquetes")]
	private static extern bool getClaquetes();
	
	[DllImport("StrikerLogic", EntryPoint="getBallDestinationX")]
	private static extern float getBallDestinationX();
	[DllImport("StrikerLogic", EntryPoint="getBallDestinationZ")]
	private static extern float getBallDestinationZ();
	#endregion
}
