/*
 * Drives the legacy Animation component of a field player, goalkeeper or referee. Callers pick a
 * state through setState, setStateKeeper or setStateReferee, which map an integer code to a
 * crossfade, often an idle followed by a queued one-shot clip. The chosen code is stored in the
 * shared actualAnimation, and repeated requests for it are ignored. The three code sets reuse the
 * same numbers, so each object must be driven only through the setter for its role. Update freezes
 * or resumes every clip on the global pause flag and calls checkPlayer when the controlled player
 * or action changes. checkPlayer toggles fire particles, the mesh shader and the explosion plane
 * from active power-ups, and LateUpdate turns a field player's head toward the ball.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	private int actualAnimation;
	private Vector3 pos;

	private const int STOPPED = 0;
	private const int RUNNING = 1;
	private const int JUMPING = 2;
	private const int SHOOTING = 3;
	private const int TACKLE = 4;
	private const int CELEBRATION = 5;
	private const int ONFLOOR = 6;
	private const int BAND = 7;
	private const int WAIT_BAND = 8;
	private const int STOPPED_WITH_BALL = 9;
	private const int RUNNING_WITH_BALL = 10;
	private const int PUSH = 11;
	private const int FLOOR = 12;
	private const int SORROW = 13;
	private const int IDLEWALL = 14;
	private const int SHOOT_BAND = 15;
	private const int ENCOUNTER = 16;
	private const int STEAL = 17;
	private const int TIRED = 18;
	private const int WALK = 19;
	private const int MIDWALK = 20;
	private const int TURN = 21;
	
	private const int KEEPER_STOPPED = 0;
	private const int KEEPER_STOPPED_WITH_BALL = 1;
	private const int KEEPER_RUNNING = 2;
	private const int KEEPER_RUNNING_WITH_BALL = 3;
	private const int KEEPER_JUMPING = 4;
	private const int KEEPER_JUMPING_RIGHT = 5;
	private const int KEEPER_JUMPING_LEFT = 6;
	private const int KEEPER_SHOOTING = 7;
	private const int KEEPER_TACKLE = 8;
	private const int KEEPER_ONFLOOR = 9;
	private const int KEEPER_LATERAL_MOVEMENT = 10;
	private const int KEEPER_CELEBRATION = 11;
	private const int KEEPER_SORROW = 12;
	private const int SHORT_JUMP_RIGHT = 13;
	private const int SHORT_JUMP_LEFT = 14;
	private const int TAKE_BALL_FROM_FLOOR = 15;
	
	private const int REFEREE_STOPPED = 0;
	private const int REFEREE_RUNNING = 1;
	private const int REFEREE_RED_CARD = 2;
	private const int REFEREE_YELLOW_CARD = 3;
	private const int REFEREE_OFFSIDE = 4;
	private const int REFEREE_FAULT = 5;
	
	private int previousAnimation;
	public Transform ballRoot;
	public GameObject ball;
	private AudioController audioController;
	public bool isReferee;
	private bool isKeeper;
	private bool isKeeperLocal;
	private Transform head;
	public int player_id;
	private ParticleSystem fuego;
	public Material material_normal;
	public Material material_prirera;
	private Transform mesh;
	private Transform explode;
	/// <summary>
	/// Both start at -1 so the first comparison in Update differs from any real action code.
	/// </summary>
	private int lastAction = -1;
	private int lastKeeperAction = -1;
	
	private bool lastControl;
	private bool privatePauseState;

	void Start () {
		// The fire starts off; only checkPlayer turns it back on.
		fuego = transform.FindChild("Fire_particles").GetComponent<ParticleSystem>();
		fuego.Stop ();
		// An object whose name begins with gk is a keeper, and one that does not also begin with
		// gkVisitor is additionally the local keeper.
		if (name.StartsWith ("gk")){
			isKeeper = true;
			if (!name.StartsWith("gkVisitor")){
				isKeeperLocal = true;
			}
		}
		if (!isKeeper) {
			mesh = transform.FindChild("player_normal_mesh");
			// The explosion plane is optional and hidden until checkPlayer plays it; keepers never
			// get one, so it stays null for them.
			explode = transform.FindChild ("explode_plane");
			if (explode != null){
				explode.gameObject.SetActive(false);
			}
		}
		else{
			mesh = transform.FindChild("striker3d_avatar_GK_01");
		}
		// The head bone found here is rotated every LateUpdate to look at the ball.
		head = transform.FindChild ("player_root__CA/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head");
		audioController = GameObject.Find ("AudioController").GetComponent<AudioController> ();
		// Clips default to playing once and then stopping, and only the looping clips below are
		// switched to Loop. Placing the loops on layer -1 keeps them beneath the one-shot clips on
		// the default layer 0. A queued shot or fall therefore overrides the loop while it plays,
		// and the loop shows again when it ends.
		animation.wrapMode = WrapMode.Once;
		if (isReferee) {
			animation ["idle"].wrapMode = WrapMode.Loop;
			animation ["run"].wrapMode = WrapMode.Loop;
			animation ["idle"].layer = -1;
			animation ["run"].layer = -1;
			actualAnimation = REFEREE_RUNNING;
			previousAnimation = REFEREE_RUNNING;
			pos = transform.position;
		}
		else {
			animation ["idle"].wrapMode = WrapMode.Loop;
			animation ["idleBarrera"].wrapMode = WrapMode.Loop;
			animation ["throwInIdle"].wrapMode = WrapMode.Loop;
			animation ["run"].wrapMode = WrapMode.Loop;
			animation ["celebration"].wrapMode = WrapMode.Loop;
			animation ["deception"].wrapMode = WrapMode.Loop;
			animation ["scorerCelebration"].wrapMode = WrapMode.Loop;
			animation ["gkIdle"].wrapMode = WrapMode.Loop;
			animation ["gkIdleBall"].wrapMode = WrapMode.Loop;
			animation ["gkRunBall"].wrapMode = WrapMode.Loop;
			animation ["runMiddle"].wrapMode = WrapMode.Loop;
			animation ["runTired"].wrapMode = WrapMode.Loop;
			animation ["walk"].wrapMode = WrapMode.Loop;
			animation ["idle"].layer = -1;
			animation ["idleBarrera"].layer = -1;
			animation ["throwInIdle"].layer = -1;
			animation ["run"].layer = -1;
			animation ["runMiddle"].layer = -1;
			animation ["runTired"].layer = -1;
			animation ["walk"].layer = -1;
			animation ["celebration"].layer = -1;
			animation ["deception"].layer = -1;
			animation ["scorerCelebration"].layer = -1;
			animation ["gkIdle"].layer = -1;
			animation ["gkIdleBall"].layer = -1;
			animation ["gkRunBall"].layer = -1;
			animation.Play ("idle");
			actualAnimation = RUNNING;
			previousAnimation = RUNNING;
			pos = transform.position;
		}
	}

	/// <summary>
	/// Card, offside and whistle states first crossfade to idle and then queue the gesture with
	/// PlayNow. The gesture fades in over 0.3 s at once, and the idle loop is what remains when the
	/// gesture ends. Both card codes share the "card" clip.
	/// </summary>
	public void setStateReferee(int id) {
		if(id == actualAnimation) {
			return;
		}
		
		switch (id) {
		case REFEREE_STOPPED:
			animation.Stop ();
			animation.CrossFade ("idle");
			break;
		case REFEREE_RUNNING:
			animation.Stop ();
			animation.CrossFade ("run");		
			break;
		case REFEREE_RED_CARD:
		case REFEREE_YELLOW_CARD:
			animation.Stop ();
			animation.CrossFade ("idle");
			animation.CrossFadeQueued("card", 0.3F, QueueMode.PlayNow);
			break;
		case REFEREE_OFFSIDE:
			animation.Stop ();
			animation.CrossFade("idle");
			animation.CrossFadeQueued("offside", 0.3F, QueueMode.PlayNow);
			break;
		case REFEREE_FAULT:
			animation.Stop();
			animation.CrossFade ("idle");
			animation.CrossFadeQueued ("whistle", 0.3F, QueueMode.PlayNow);
			break;
		}
		actualAnimation = id;
	}

	/// <summary>
	/// Unlike setState, this does not record previousAnimation.
	/// </summary>
	public void setStateKeeper (int id){
		if(id == actualAnimation) {
			return;
		}
		
		switch (id) {
		case KEEPER_STOPPED:
			// Coming out of a side dive, Stop is skipped so the dive keeps playing and blends into
			// the new clip instead of cutting off.
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT ) {
				animation.Stop();
			}				
			animation.CrossFade ("gkIdle");
			break;
		case KEEPER_STOPPED_WITH_BALL:
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT ) {
				animation.Stop();
			}				
			animation.CrossFade ("gkIdleBall");
			break;
		case KEEPER_JUMPING: //With Mid Jump GoalKeeper does not has an animation, so we will create a queue with idle animation and jump animation
			animation.Stop();
			animation.CrossFade ("gkIdle");
			animation.CrossFadeQueued ("save", 0.3F, QueueMode.PlayNow);
			break;
		case KEEPER_JUMPING_RIGHT:
			animation.Stop();
			animation.CrossFade ("gkIdle");
			animation.CrossFadeQueued ("saveRight", 0.3F, QueueMode.PlayNow);
			break;
		case KEEPER_JUMPING_LEFT:
			animation.Stop();
			animation.CrossFade ("gkIdle");
			animation.CrossFadeQueued ("saveLeft", 0.3F, QueueMode.PlayNow);
			break;
		case KEEPER_RUNNING:
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT ) {
				animation.Stop();
			}				
			animation.CrossFade ("run");		
			break;
		case KEEPER_RUNNING_WITH_BALL:
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT ) {
				animation.Stop();
			}				
			animation.CrossFade ("gkRunBall");
			break;
		case KEEPER_SHOOTING:
			animation.Stop ();
			audioController.playAnimation (AudioController.KICK);
			animation.CrossFade("gkIdle");
			animation.CrossFadeQueued ("gkIdleKick", 0.3F, QueueMode.PlayNow);
			break;
		case KEEPER_TACKLE:
			// Tackle, fall, low saves and pick-up are queued without Stop, so whatever clip is
			// current keeps running under them.
			animation.CrossFadeQueued ("tackle", 0.3F, QueueMode.PlayNow);
			break; 
		case KEEPER_ONFLOOR:
			animation.CrossFadeQueued ("fall", 0.3F, QueueMode.PlayNow);
			break;
		case KEEPER_CELEBRATION:
			// Random.value is scaled to 0..100 and truncated; an even result picks celebration.
			// For example 0.37 gives 37, which is odd, so scorerCelebration plays; the split is
			// close to even.
			if ( (int)(Random.value*100)%2 == 0)
				animation.CrossFade ("celebration");
			else
				animation.CrossFade ("scorerCelebration");
			break;
		case KEEPER_SORROW:
			animation.CrossFade ("deception");
			break;
		case SHORT_JUMP_RIGHT:
			animation.CrossFadeQueued ("save_low_right", 0.3F, QueueMode.PlayNow);
			break;
		case SHORT_JUMP_LEFT:
			animation.CrossFadeQueued ("save_low_left", 0.3F, QueueMode.PlayNow);
			break;
		case TAKE_BALL_FROM_FLOOR:
			animation.CrossFadeQueued ("pick_ball", 0.3F, QueueMode.PlayNow);
			break;
		}
		actualAnimation = id;
	}

	void Update () {
		// privatePauseState records that speeds were already changed, so they are set only once
		// per pause and once per resume, not every frame.
		if (GlobalData.pauseState && !privatePauseState){
			foreach (AnimationState move in animation){
				move.speed = 0f;
			}
			privatePauseState = true;
		}
		else if (privatePauseState && !GlobalData.pauseState){
			foreach (AnimationState move in animation){			
					move.speed = 1f;
			}
			privatePauseState = false;
		}
		// checkPlayer runs only when control or the relevant action code changed, not every frame.
		// Nothing is recorded while paused, so a change made during the pause is applied on the
		// first unpaused frame.
		bool control = Globals.player_controlled_id == player_id;
		if (lastControl != control || (lastAction != Globals.player_controlled_action && !isKeeperLocal) || (lastKeeperAction != Globals.player_keeper_action && isKeeperLocal) ){
			if (player_id >= 0){
				if (!GlobalData.pauseState){
					if (!isKeeper || isKeeperLocal){
						checkPlayer(control);
						lastControl = control;
						if (isKeeperLocal){
							lastKeeperAction = Globals.player_keeper_action;
						}
						else{
							lastAction = Globals.player_controlled_action;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Recomputes the power-up visuals from scratch on each call. Anything not enabled here, such
	/// as the fire after control passes to another player, is switched off.
	/// </summary>
	private void checkPlayer(bool control){
		bool fireEnable = false;
		bool prireraActive = false;
		// The keeper's dive and pick-up states of setStateKeeper light the fire when the defence
		// power-up is active during play.
		if(GlobalData.defensa_activat > 0 && isKeeperLocal && (Globals.player_keeper_action == KEEPER_JUMPING || 
		                                                    Globals.player_keeper_action == KEEPER_JUMPING_RIGHT ||
		                                                    Globals.player_keeper_action == KEEPER_JUMPING_LEFT ||
		                                                    Globals.player_keeper_action == SHORT_JUMP_RIGHT ||
		                                                    Globals.player_keeper_action == SHORT_JUMP_LEFT ||
		                                                    Globals.player_keeper_action == TAKE_BALL_FROM_FLOOR) && Globals.game_state == Globals.GAME_PLAYING){
			fireEnable = true;
		}
		else if (control && Globals.game_state == Globals.GAME_PLAYING) {
			// && binds tighter than ||, so this reads as (velocitat and RUNNING) or (defensa and
			// TACKLE).
			if (GlobalData.velocitat_activat > 0 && Globals.player_controlled_action == RUNNING || GlobalData.defensa_activat > 0 && Globals.player_controlled_action == TACKLE) {
				fireEnable = true;
			}

			
			if (GlobalData.resistencia_activat > 0) {
				prireraActive = true;
			}

			// The isPlaying check keeps an explosion already in progress from restarting.
			if(GlobalData.tecnica_activat > 0 && explode != null && !explode.animation.isPlaying ){
				if (Globals.player_controlled_action == JUMPING ||
				    Globals.player_controlled_action == TACKLE ||
				    Globals.player_controlled_action == PUSH ||
				    Globals.player_controlled_action == ENCOUNTER ||
				    Globals.player_controlled_action == STEAL){
					explode.gameObject.SetActive(true);
				    // Rewind sends the clip back to its first frame before playing.
				    explode.animation.Rewind();
					explode.animation.Play();
				}
			}
		}
		if (fireEnable) {
			fuego.Play ();
		} else {
			fuego.Stop ();
		}
		if (prireraActive) {
			// Only the shader is swapped, so the current material's textures and colours are kept.
			// Reading renderer.material gives this renderer its own material instance, so other
			// players are unaffected.
			mesh.renderer.material.shader = material_prirera.shader;
		} else {
			mesh.renderer.material.shader = material_normal.shader;
		}
	}


	/// <summary>
	/// True only while the throw-in waiting pose (WAIT_BAND) is the current state.
	/// </summary>
	public bool isBandIdle() {
		return (actualAnimation == WAIT_BAND);
	}

	public Vector3 getV3BallRoot(){
		return ballRoot.position;
	}

	/// <summary>
	/// Field-player states: the same idle-then-queued one-shot pattern as the keeper and referee
	/// setters. The previous code is kept in previousAnimation before being replaced.
	/// </summary>
	public void setState(int id) {
		if(id == actualAnimation) {
			return;
		}
		
		switch (id) {
		case WAIT_BAND:
			animation.CrossFade ("throwInIdle");
			break;
		case BAND:
		case SHOOT_BAND:
			animation.Stop();
			animation.CrossFade ("idle");
			animation.CrossFadeQueued ("fastthrowIn", 0.3F, QueueMode.PlayNow);
			break;
		case STOPPED:
		case STOPPED_WITH_BALL:
			animation.CrossFade ("idle");
			break;
		case RUNNING:
		case RUNNING_WITH_BALL:
			animation.CrossFade ("run");		
			break;
		case JUMPING:			
			animation.Stop();
			animation.CrossFade ("idle");
			animation.CrossFadeQueued ("headShot", 0.3F, QueueMode.PlayNow);			
			break;
		case SHOOTING:
			audioController.playAnimation(AudioController.KICK);
			animation.Stop ();
			// actualAnimation still holds the old state here, so a player who was running gets
			// runshot and any other gets idleshot, both with shorter 0.1 s fades.
			if (actualAnimation == RUNNING || actualAnimation == RUNNING_WITH_BALL){
				animation.CrossFade("run",0.1F);
				animation.CrossFadeQueued("runshot",0.1F, QueueMode.PlayNow);			
			}
			else {
				animation.CrossFade("idle",0.1F);
				animation.CrossFadeQueued("idleshot",0.1F, QueueMode.PlayNow);
			}
			break;
		case TACKLE:
			animation.Stop();
			animation.CrossFade("idle");
			animation.CrossFadeQueued ("tackle", 0.3F, QueueMode.PlayNow);
			audioController.playAnimation(AudioController.TACKLE);
			break;
		case CELEBRATION:
			if ( (int)(Random.value*100)%2 == 0)
				animation.CrossFade ("celebration");
			else
				animation.CrossFade ("scorerCelebration");
			break;
		case ONFLOOR: 
			audioController.playAnimation(AudioController.FALL);
			animation.Stop ();
			animation.CrossFade ("idle");			
			animation.CrossFadeQueued ("fall", 0.3F, QueueMode.PlayNow);				
			break;
		case PUSH: 
			animation.Stop ();
			animation.CrossFade ("idle");			
			animation.CrossFadeQueued ("push", 0.3F, QueueMode.PlayNow);	
			break;
		case FLOOR:
			audioController.playAnimation(AudioController.FALL);
			animation.Stop();
			animation.CrossFade ("idle");			
			animation.CrossFadeQueued ("fallBack", 0.3F, QueueMode.PlayNow);	
			break;
		case SORROW:
			animation.Stop();
			animation.CrossFade ("idle");			
			animation.CrossFadeQueued ("deception", 0.3F, QueueMode.PlayNow);	
			break;
		case IDLEWALL:
			animation.Stop();
			animation.CrossFade ("idleBarrera");			
			break;
		case ENCOUNTER:
			animation.Stop ();
			animation.CrossFade("idle");
			animation.CrossFadeQueued ("encounter", 0.3F, QueueMode.PlayNow);
			break;
		case STEAL:
			animation.Stop ();
			animation.CrossFadeQueued ("steal", 0.3F, QueueMode.PlayNow);
			break;
		case TIRED:
			animation.Stop();
			animation.CrossFade ("runTired");
			break;
		case WALK:
			animation.Stop();
			animation.CrossFade ("walk");
			break;
		case MIDWALK:
			animation.Stop();
			animation.CrossFade ("runMiddle");
			break;
		case TURN:
			animation.Stop();
			animation.CrossFade("run");
			animation.CrossFadeQueued("turn", 0.3F, QueueMode.PlayNow);			
			break;
		}
		previousAnimation = actualAnimation;
		actualAnimation = id;
	}


	/// <summary>
	/// Runs after animation has posed the skeleton, so the head rotation is added on top of each
	/// frame's animated pose. Keepers are skipped. A referee is not skipped, and its codes 0, 1, 3
	/// and 4 coincide with STOPPED, RUNNING, SHOOTING and TACKLE in this list, so its head turns in
	/// those states.
	/// </summary>
	void LateUpdate() {
		if (isKeeper)
			return;
		if ( ball != null ){
			switch (actualAnimation) {
				case MIDWALK:
				case RUNNING:
				case RUNNING_WITH_BALL:			
				case SHOOTING:
				case TACKLE:
				case STOPPED_WITH_BALL:
				case IDLEWALL:
				case ENCOUNTER:
				case STEAL:  
				case TIRED:
				case TURN:
				case WALK:
				case STOPPED:
					// The equality check avoids LookRotation on a zero vector.
					if ( ball.transform.position != head.position){
						Quaternion targetRot = Quaternion.LookRotation(ball.transform.position - head.position);
						// Pitch is the negated look angle wrapped to -180..180 and clamped to
						// -20..30; a target euler x of 20 gives -20. Yaw is the body yaw minus the
						// target yaw, clamped to ±50; a body at 90 and a target at 60 give 30.
						float angleX = Mathf.Clamp(Mathf.DeltaAngle(0,-targetRot.eulerAngles.x),-20,30);
						float angleY = Mathf.Clamp(Mathf.DeltaAngle(0,transform.eulerAngles.y-targetRot.eulerAngles.y),-50,50);


						// When either angle is exactly zero, no rotation is applied. Otherwise the
						// yaw difference goes on the head's local X axis and the pitch on its
						// local Z.
						if ( angleY != 0 && angleX != 0)
							head.Rotate(angleY,0,angleX);		
					}
					break;
			}
		}
	}

}
