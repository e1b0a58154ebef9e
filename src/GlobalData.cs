/*
 * Holds the static match state that scenes share, and drives a match from setup to result.
 * goToPlayMatch adjusts both squads' stats, builds a stadium scene name from the home side's level
 * and a random weather roll, and spends one match from a timed allowance. EndMatch then branches
 * on GameState: friendlies post event results, career matches go through checkCareerSuccess, and
 * competition matches write scores to the SQLite tables, simulate the other fixtures and generate
 * the next knockout round. A tie that needs penalties loads the penalty scene instead, and the
 * result waits for a later call made with penalty_winner set. Coins live in PlayerPrefs beside a
 * checksum, and a mismatch on load zeroes the balance in memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GlobalData : MonoBehaviour
{
	public static Vector3 destinationGoal = new Vector3();
	
	public static TutorialConfig tutorial_config = null;
	
	public static int[] stats_goals_minutes = null;
	public static int[] stats_goals_teams = null;
	public static int[] stats_goals_player = null;
	
	public static bool TestMode = false;
	
	public static string facebook_url = "https://www.facebook.com/examplestudio";
	public static string twitter_url = "http://twitter.com/examplestudio";
	
	public static int ONLINE_GAME = 0;
	
	/// <summary>
	/// Set by EndMatch after three competition wins by four or more goals (conceding at most two),
	/// counted with no non-win in between.
	/// </summary>
	public static bool bTooGood = false;
	
	// Cancell game
	public static bool game_cancelled = false;
	// Close game with player fouls
	public static bool closeGame = false;
	public static bool gameClosed = false;
	
	public static bool anyOneControllingBall = true;
	
	public static bool pause_menu_cancel = false;
	public static bool pause_menu_continue = false;
	
	public static int DBVersion = 124;
	
	/// <summary>
	/// The saved competition that EndMatch reads and advances in competition mode; it is
	/// dereferenced there without a null check.
	/// </summary>
	public static SavedCompetition currentcompetition = null;
	
	public static string url_android_full = "https://play.google.com/store/apps/details?id=com.examplestudio.strikersocceramerica";
	public static string url_iphone_full = "https://itunes.apple.com/us/app/striker-soccer-america/id000000000";
	public static string amazon_url_full = "http://www.amazon.com/gp/mas/dl/android?p=com.examplestudio.strikersocceramerica";
	public static string url_redir = "http://bit.ly/EXAMPLE";
	
	/// <summary>
	/// Connection used by EndMatch for the competition tables; it must be open before a competition
	/// match ends.
	/// </summary>
	public static SqliteDatabase database = null;
	public static string career_player_name = string.Empty;
	public static string career_team_name = string.Empty;
	
	public static string secret_key = "SECRET_KEY_PLACEHOLDER";
	public static string secret_key2 = "SECRET_KEY2_PLACEHOLDER";
	
	public static string nextScene = "main_menu";
	public static string interstitialMsg = string.Empty;
	public static string IP_String = string.Empty;
	public static int forceBall = 0;
	public static int cameraType = 1;//0 Vista Campo (1), 1 Vista Jugador(0)
	public static float ballVelocity = 0.0f;
	//Extra time
	public static bool extraTimeState = false;
	public static bool pauseState = false;
	public static bool halftimeState = false;
	public static bool endGameState = false;
	public static bool endCloseGameState = false;
	public static CashFlow matchCash;
	//Penalties
	public static bool penaltyShoot = false;
	public static bool gotoReplay = false;
	public static bool keeperControlled = false;
	public static int keeperDecision = -1;
	public static Vector3 penaltyForce= Vector3.zero;
	public static bool penaltyGoal = false;
	public static bool penaltyOut = false;
	public static bool keeperCollision = false;
	//Stats
	public static int velocitat_activat = 0;
	public static int defensa_activat = 0;
	public static int resistencia_activat = 0;
	public static int tecnica_activat = 0;
	public static int xutar_activat = 0;
	
	//Einfach Team1 Arriba y Team2 Abajo
	public static int[] team0PenaltyResult = new int[5];
	public static int[] team1PenaltyResult = new int[5];
	public static int penaltyRonda = 0;
	public static int golden_balls = 0;

	public static bool keeperCollisionTeam1 = false;
	public static bool keeperCollisionTeam2 = false;

	public static int currentTeam = 0;
	//Competiciones
	public static string competition = string.Empty;
	
	/// <summary>
	/// Chooses whose level sets the stadium size in goToPlayMatch: 1 means team1, and any other
	/// value means team2.
	/// </summary>
	public static int local_team = 1;
	
	public static Team team1 = new Team(2, "Barcelona", "barcelona", 99, "barcelona", 1, "343", 75, 302, true, "Barcelona", "BAR");
	public static Team team2 = new Team(11, "Madrid", "madrid", 99, "madrid", 1, "442", 10, 200, true, "Madrid", "MAD");
	public static string TacticTeam0 = "newTactics/343";
	public static string TacticTeam1 = "newTactics/352";
		
	/// <summary>
	/// Score of the match just played, with goals_1 always team1's. In competition mode EndMatch
	/// copies it onto whichever side of the stored fixture the user's team occupies.
	/// </summary>
	public static int goals_1 = 0;
	public static int goals_2 = 0;
	
	public static int goals_1_ida = -1;
	public static int goals_2_ida = -1;
	
	/// <summary>
	/// 0 while no shootout result exists, 1 or 2 for the shootout winner. goToPlayMatch clears it,
	/// and playMatchRandomResultado sets it at random on a draw.
	/// </summary>
	public static int penalty_winner = 0;
	/// <summary>
	/// Set when a competition EndMatch leaves for the penalty scene, so that the call after the
	/// shootout does not start the same matchday again.
	/// </summary>
	public static bool penaltis_pendientes = false;
	/// <summary>
	/// 1 means team1 won, 2 means team2 won and 0 means a draw. EndMatch and checkCareerSuccess set
	/// it for the summary scene.
	/// </summary>
	public static int last_winner = 0;
	public static int last_match_points = 0;
	//Game Config
	public static string Difficult = "EASY";
	public static string Control = "2BUTTONS";
	public static int DurationMinutes = 5;
	public static bool competition_random = false;
    public static GameState state = GameState.Friendly;
	public static CompetitionState competition_state = CompetitionState.Menu;
	public static Tactic[] tactics = null;
	public static Team[] teams = null;

	public static int type_carrer = 0;//1 success, 2 fail
	public static int current_carrer_level = 1;
	public static int carrer_levels_count = 10;

	public static bool MATCH_EVENTO = false;
	//DIRECCIONAMIENTO
	public static string exit_scene = string.Empty;

	/// <summary>
	/// Prepares both squads and returns the stadium scene name as size prefix + weather +
	/// "StadiumLevel". For example, level 80 with a roll of 1 gives "med_nightStadiumLevel".
	/// </summary>
	public static string goToPlayMatch(){
		// Friendly pairings are remembered for the next visit, except for the one-minute duration
		// that setDuration(-1) selects.
		if(DurationMinutes != 1 && state == GameState.Friendly){
		    PlayerPrefs.SetInt("friendly_team1", team1.id);
		    PlayerPrefs.SetInt("friendly_team2", team2.id);    		
        }
        
		string stadium_prefix = string.Empty;
		int level = 0;
		if(local_team == 1){
			level = team1.level;
		}else{
			level = team2.level;
		}
		// Select stadium depending on team LEVEL = (smallStadium, mediumStadium or bigStadium)
		if(level < 72){
			stadium_prefix = "sma_";
		}else if(level < 85){
			stadium_prefix = "med_";
		}else{
			stadium_prefix = string.Empty;
		}
		// Select stadium depending on daytime
		String time = "day";
		// Integer Random.Range excludes its maximum, so the roll is 0 to 6. Day, night and dawn
		// each cover two values, and rain only value 3.
		int daytime = UnityEngine.Random.Range(0, 7);
		// Event matches are fixed at 3 minutes, and every stat of both squads is flattened to 75
		// before the boost below, so the sides start equal.
		if(MATCH_EVENTO){
			DurationMinutes = 3;
			foreach(Player p in team1.players){
				p.speed = 75;
				p.shoot = 75;
				p.technique = 75;
				p.defense = 75;
				p.strength = 75;
			} 
			foreach(Player p in team2.players){
				p.speed = 75;
				p.shoot = 75;
				p.technique = 75;
				p.defense = 75;
				p.strength = 75;
			} 				
		}
		// Apply boost from user
		foreach(Player p in team1.players){
			// SPEED
			p.speed += (int)((100- p.speed) * God.userBoost.Speed);
			if(p.speed > 99){
				p.speed = 99;
			}
			// SHOOT
			p.shoot += (int)((100- p.shoot) * God.userBoost.Shoot);
			if(p.shoot > 99){
				p.shoot = 99;
			}
			// TECHNIQUE
			p.technique += (int)((100- p.technique) * God.userBoost.Technique);
			if(p.technique > 99){
				p.technique = 99;
			}
			// DEFENSE
			p.defense += (int)((100- p.defense) * God.userBoost.Defense);
			if(p.defense > 99){
				p.defense = 99;
			}
			// STRENGTH
			p.strength += (int)((100- p.strength) * God.userBoost.Strength);
			if(p.strength > 99){
				p.strength = 99;
			}
			
		}
		switch(daytime){	
			case 0: time = "day";			
			break;
			case 4: time = "day";
			break;
			case 1: time = "night";
			break;
			case 5: time = "night";
			break;
			case 3: time = "rain";
			break;
			case 2: time = "dawn";
			break;
			case 6: time = "dawn";
			break;
			default: time = "day";
			break;
		}
		// Cleared so the new match starts with no shootout result. EndMatch and checkCareerSuccess
		// test it to decide whether a tie still needs penalties.
		penalty_winner = 0;

		// analytics tracking
		Tracker.trackMatchPlayedEvent(state.ToString(), 0);

		// Every match started through here uses one match of the timed allowance.
		GlobalData.spendGameLeft();

		int executions = PlayerPrefs.GetInt("NumExecutions", 0);
		
		return stadium_prefix + time + "StadiumLevel";
	}
	
	
	/// <summary>
	/// Sets last_winner and type_carrer (1 success, 2 fail) from the score, stores a passed level,
	/// and leaves through the summary scene.
	/// </summary>
	public static void checkCareerSuccess(){
		if(goals_1 > goals_2){
			last_winner = 1;
		}else if(goals_2 > goals_1){
			last_winner = 2;
		}else{
			last_winner = 0;
		}

		if(goals_2 > goals_1){
			type_carrer = 2;
		}else{
			bool victory = false;
			// A career draw with shootouts enabled and no penalty_winner yet loads the penalty
			// scene and returns early. No level result is stored until a later call arrives with
			// penalty_winner set to 1 or 2.
			if(goals_1 == goals_2 && CareerConfig.career_penalty_shootout){
				if(penalty_winner == 0){
					Missions.addMission(Missions.partido_penaltis, 1);
					Application.LoadLevel("PenaltiesLevel");
					return;
				}else{
					if(penalty_winner == 1){
						victory = true;
						Missions.addMission(Missions.win_penalty, 1);
					}else if(penalty_winner == 2){
						victory = false;
						Missions.addMission(Missions.lose_penalty, 1);
					}					
				}
			}else if(goals_1 > goals_2){
				victory = true;
			}
			
			if(victory){
				//DEFAULT VICTORIA EN CARRERA
				type_carrer = 2;
				//TENER EN CUENTA LOS DISTINTOS TIPOS DE CONDICIONES DE EXITO
				switch(CareerConfig.career_success_condition){
					// A win passes the level only if the configured condition also holds; each
					// case upgrades type_carrer from 2 to 1.
					case CareerSuccessConditions.Win:
						type_carrer = 1;
					break;
					case CareerSuccessConditions.PlayerScore:
						foreach(Player p in team1.players){
							if(p.id == CareerConfig.career_id_player && p.goals > 0){
								type_carrer = 1;
							}
						}
					break;
					case CareerSuccessConditions.NoCards:
						int cards = 0;
						foreach(Player p in team1.players){
							// Cards are counted as the change since kickoff, by subtracting the
							// _init values, so cards carried in from before don't fail the
							// condition.
							cards += p.yellow_cards - p.yellow_cards_init;
							cards += p.red_cards - p.red_cards_init;
						}
						if(cards == 0){
							type_carrer = 1;
						}
					break;
					case CareerSuccessConditions.NoGoalsAgainst:
						if(goals_2 == 0){
							type_carrer = 1;
						}
					break;
				}
			}else{
				type_carrer = 2;
			}
			if(type_carrer == 1){//SET VICTORIA EN CARRERA
				// A passed level is stored as career_level_N = 1, where N is current_carrer_level.
				PlayerPrefs.SetInt("career_level_" + current_carrer_level, 1);
				PlayerPrefs.Save();
				if(current_carrer_level == 1){
					Missions.addMission(Missions.empezar_carrera, 1, true);
				}else if(current_carrer_level == 5){
					Missions.addMission(Missions.carrera_5, 1, true);
				}else if(current_carrer_level == 10){
					Missions.addMission(Missions.carrera_10, 1, true);
				}
				God.serverNotifications.sendTag("career", current_carrer_level + "");
			}
		}
		// The summary scene is left toward this level's own scene name.
		exit_scene = "career_level_" + current_carrer_level;
        goToInterstital("summary_match", string.Empty);
	}

	public static string getUrlFull(){
		return url_android_full;
	}

	public static string getUrlCurrent(){
		return getUrlFull();
	}

	public static void goToAppStore(){
		Application.OpenURL(getUrlFull());
	}

	public static void goToInterstital(string next, string msg){
		Application.LoadLevel(next);
	}

	// PENALTIES RESULT
	public static void resetPenaltyStats(){
		// Fresh zeroed arrays mark every kick as not taken, and round 0 turns on the
		// early-decision checks in checkPenaltyResult.
		team0PenaltyResult = new int[5];
		team1PenaltyResult = new int[5];
		penaltyRonda = 0;
	}
	
	// UPDATE TEAM RESULT
	public static void updatePenaltyStatus(int idTeam){
		// Writes the last kick's outcome (penaltyGoal) into the first untaken slot of the kicking
		// side. idTeam 0 means team0PenaltyResult, and any other value means team1PenaltyResult.
		int itemIndex = 0;
		bool gotTheIndex = false;
		if(idTeam == 0){
			//BUSQUEM EL PRIMER ELEMENT AMB 0
			while(itemIndex != 5 && !gotTheIndex){
				if(team0PenaltyResult[itemIndex] == 0 ){
					gotTheIndex = true;
				}else{
					itemIndex++;
				}
			}
			// Once team 0 has filled all five slots, both arrays are cleared and penaltyRonda
			// rises, so the kick opens a new round of five in slot 0.
			if(itemIndex == 5){
				itemIndex = 0;
				team0PenaltyResult = new int[5];
				team1PenaltyResult = new int[5];
				penaltyRonda++;
			}
			team0PenaltyResult[itemIndex] = penaltyGoal ? 1 : -1; 
			
		}else{
			while(itemIndex != 5 && !gotTheIndex){
				if(team1PenaltyResult[itemIndex] == 0 ){
					gotTheIndex = true;
				}else{
					itemIndex++;
				}
			}
			if(itemIndex == 5){
				itemIndex = 0;
				penaltyRonda++;
			}
			team1PenaltyResult[itemIndex] = penaltyGoal ? 1 : -1; 
			
		}
	}


	
	
	// CHECK IF SOMEONE WIN
	public static int[] getPenaltyResult(){
		// Counts only scored kicks (value 1) in the arrays as they stand now; earlier rounds were
		// wiped when team 0 began a new one.
		int goalsTeam0 = 0, goalsTeam1 = 0;
		
		for(int i = 0; i < 5; i++){
			goalsTeam0 += (team0PenaltyResult[i] == 1) ? 1 : 0;
			goalsTeam1 += (team1PenaltyResult[i] == 1) ? 1 : 0;
		}		
		return new []{goalsTeam0, goalsTeam1};
	}
	// Return 0 if team 1 win
	public static int checkPenaltyResult(){
		// Returns 0 when team 0 has won, 1 when team 1 has won and -1 while the shootout goes on.
		// It walks the kicks in order and decides at the first slot not yet taken.
		int goalsTeam0 = 0, goalsTeam1 = 0;
		
		for(int i = 0; i < 5; i++){
			goalsTeam0 += (team0PenaltyResult[i] == 1) ? 1 : 0;
			goalsTeam1 += (team1PenaltyResult[i] == 1) ? 1 : 0;
			// In the first round, just before team 0's kick i, a side wins once its lead exceeds
			// the kicks left. With team 0 on 3 and team 1 on 0 before kick 3, 3 > 0 + 2 returns 0.
			if(team0PenaltyResult[i] == 0 && penaltyRonda == 0){
				if(goalsTeam0 > goalsTeam1 + (5-i)){
					return 0;
				}else if(goalsTeam1 > goalsTeam0 + (5 - i)){
					return 1;
				}else{
					return -1;
				}
			}
			// In later rounds both sides have taken the same number of kicks before team 0 kicks
			// again, so any difference settles the shootout.
			if(team0PenaltyResult[i] == 0 && penaltyRonda > 0){
				if(goalsTeam0 > goalsTeam1){
					return 0;
				}else if(goalsTeam1 > goalsTeam0){
					return 1;
				}
				
			}
			//Si s'arriba al final, donar el guanyador pels gols
			if(i == 4 && team1PenaltyResult[i] != 0){
				if(goalsTeam0 > goalsTeam1){ 
					return 0;
				}else if(goalsTeam1 > goalsTeam0){
					return 1;
				}else{
					return -1;
				}
			}
			// In the first round, after team 0's kick i but before team 1's, team 1 still has 5-i
			// kicks and team 0 has 4-i. With i=2, team 0 on 2 and team 1 on 0, 2 > 0 + 3 fails and
			// -1 is returned.
			if(team1PenaltyResult[i] == 0 && penaltyRonda == 0){
				if(goalsTeam0 > goalsTeam1 + (5-i)){
					return 0;
				}else if(goalsTeam1 > goalsTeam0 + (4 - i)){
					return 1;
				}else{
					return -1;
				}
			}
			if(team1PenaltyResult[i] == 0){
				//Encara no han acabat els penals
				return -1;
			}
		}
		return -1;
	}
	
	// COINS
	
	// OLD Version
	public static void loadGoldenBallsOLD(){
		// Same check as loadGoldenBalls, but against the older base64 checksum; migrateCoins calls
		// it.
		golden_balls = PlayerPrefs.GetInt("GoldenBalls", 0);
		string check = PlayerPrefs.GetString("SystemCHK", string.Empty);
		
		string new_check = calculateGoldenBallsChecksumOLD(golden_balls);
		if(new_check != check){
			golden_balls = 0;
		}
	}
	
	// CURRENT Version
	public static void loadGoldenBalls(){
		// Recomputes the checksum from the stored seed and count. If it differs from SystemCHK,
		// only the in-memory balance drops to 0; the stored count stays until the next
		// addGoldenBalls rewrites it.
		golden_balls = PlayerPrefs.GetInt("GoldenBalls", 0);
		string check = PlayerPrefs.GetString("SystemCHK", string.Empty);
		
		string new_check = calculateGoldenBallsChecksum(golden_balls);
		if(new_check != check){
			golden_balls = 0;
		}
	}
	
	public static void addGoldenBalls(int gb){
		// Each change stores a new random seed before the checksum is computed, because
		// calculateGoldenBallsChecksum reads the seed back from PlayerPrefs. Reordering these
		// lines would sign the balance with the previous seed, and the next load would zero it.
		golden_balls += gb;
		System.Random random = new System.Random();
		string seed = string.Empty + random.Next(1000, 1000000);
		PlayerPrefs.SetString("SystemSeed", string.Empty + seed);
		PlayerPrefs.SetString("SystemCHK", calculateGoldenBallsChecksum(golden_balls));
		
		PlayerPrefs.SetInt("GoldenBalls", golden_balls);
		PlayerPrefs.Save();
	}
	
	private static string calculateGoldenBallsChecksum(int num_gb){
		// The checksum is the EncDec encryption, under secret_key, of fixed text joined with the
		// seed, the coin count and secret_key2, so it changes whenever the count or the seed does.
		string seed = PlayerPrefs.GetString("SystemSeed", "seeeeed");
		string content = "-$$#$%--" + seed + num_gb + "//%-#$%" + secret_key2;
		string encrypted = EncDec.Encrypt(content, secret_key);
		return encrypted;
	}
	
	private static string calculateGoldenBallsChecksumOLD(int num_gb){
		string seed = PlayerPrefs.GetString("SystemSeed", "seeeeed");
		// Same joined text with secret_key in place of secret_key2, only base64-encoded instead of
		// encrypted.
		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes("-#$%" + seed + num_gb + "-#$%" + secret_key);
		string base64 = System.Convert.ToBase64String(plainTextBytes);
		return base64;
	}
	
	public static bool substractGoldenBalls(int gb, string label){
		// When the balance is short, nothing is tracked or written, and false is returned.
		if(golden_balls < gb){
            
			return false;
        }
		else
            {
		    Tracker.trackCoinsSpendEvent(label, gb);
		    addGoldenBalls(-gb);
            return true;
		    }
	}
	
	public static void migrateCoins(){
		// Accepts the balance only if it matches the old checksum, then re-saves it by adding 0,
		// which writes a new seed and the current checksum.
		loadGoldenBallsOLD();
		addGoldenBalls(0);
	}
	
	
	/// <summary>
	/// Simulates a result without play. Each side's attack tier is (level-70)/10+1 clamped to 1..3,
	/// and its goals are drawn from 0 to 2*(tier+1)-1 plus the offset. Level 85 gives tier 2 and
	/// 0..5 goals; level 60 gives -1+1=0, raised to 1, and 0..3 goals.
	/// </summary>
	public static void playMatchRandomResultado(int offset1, int offset2){
		System.Random random = new System.Random();
		int ofensive_team1 = (team1.level-70)/10+1;
		if(ofensive_team1 < 1){
			ofensive_team1 = 1;
		}
		if(ofensive_team1 > 3){
			ofensive_team1 = 3;
		}
		int ofensive_team2 = (team2.level-70)/10+1;
		if(ofensive_team2 < 1){
			ofensive_team2 = 1;
		}
		if(ofensive_team2 > 3){
			ofensive_team2 = 3;
		}
		goals_1 = random.Next((ofensive_team1+1)*2)+offset1;
		goals_2 = random.Next((ofensive_team2+1)*2)+offset2;
		if(goals_1 == goals_2){
			// A drawn simulation gets a random shootout winner, 1 or 2.
			penalty_winner = random.Next(2)+1;
		}
		// Only the first ten players of each squad are touched, so squads need at least ten. Goals
		// are reset each time, while assists and cards add to earlier totals.
		for(int i=0;i<10;++i){
			team1.players[i].goals = 0;
			team2.players[i].goals = 0;
		}
		for(int i=0;i<goals_1;++i){
			int goler = random.Next(10);
			team1.players[goler].goals++;
		}
		for(int i=0;i<goals_2;++i){
			int goler = random.Next(10);
			team2.players[goler].goals++;			
		}
		for(int i=0;i<10;++i){
			team1.players[i].assists += random.Next(8);
			team2.players[i].assists += random.Next(8);
			int randCard = random.Next(100); // red = 1%, yellow = 10%
			if(randCard < 1){
				team1.players[i].red_cards++;
			}else if(randCard < 10){
				team1.players[i].yellow_cards++;
			}
			randCard = random.Next(100);// red = 1%, yellow = 10%
			if(randCard < 1){
				team2.players[i].red_cards++;
			}else if(randCard < 10){
				team2.players[i].yellow_cards++;
			}
		}
	}

	// GLOBAL SCORE
	public static void sendGlobalScore(){
		// Difficulty is sent as EASY 1, MEDIUM 2 and HARD 3, and any other value, DUMB included,
		// as 0. The result is sent as -1 for a loss, 0 for a draw and 1 for a win.
		int dif = 0;
		if(Difficult.Equals("EASY")){
			dif = 1;
		}
		if(Difficult.Equals("MEDIUM")){
			dif = 2;
		}
		if(Difficult.Equals("HARD")){
			dif = 3;
		}
		int result = -1;
		if(goals_1 == goals_2){
			result = 0;
		}
		if(goals_1 > goals_2){
			result = 1;
		}

		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("acc", "score");
		fields.Add("d", dif.ToString());
		fields.Add("w", result.ToString());
		fields.Add("dg", (goals_1 - goals_2).ToString());
		fields.Add("ar", Missions.actual_rank.id.ToString());

		// The reply is read as two integers and var2 goes to the leaderboard. Parse failures are
		// only logged, so the match flow never waits on or fails through this call.
		God.connection.postUrl(Connection.americaUrl + "set.php", fields, new Connection.GeneralCallback((string data, bool success) => {
			if(success){
				Debug.Log(success + " :: score : " + data);
				try{
					TwoIntClass response = Utils.GetFromJson<TwoIntClass>(data);
					GameServicesBase.sendScore((int)response.var2, GameServicesAmerica.LEADERBOARD_ID);
				}catch(Exception e){
					Debug.LogError("Sending score to social network error");
					Debug.LogError(success + ": " + data);
					Debug.LogError(e.Message + ": " + e.StackTrace);
				}
			}
		}));
	}
	
	/// <summary>
	/// A draw earns dif points, a win earns the margin times dif plus 3, 4 or 6 by difficulty, and
	/// a loss earns 0. A 3-1 win on MEDIUM gives 2*2+4 = 8, and an unknown difficulty gives 0 even
	/// for a win.
	/// </summary>
	public static int calculateMatchPoints(){
		int dif = 0;
		if(Difficult.Equals("EASY")){
			dif = 1;
		}
		if(Difficult.Equals("MEDIUM")){
			dif = 2;
		}
		if(Difficult.Equals("HARD")){
			dif = 3;
		}
		int result = -1;
		if(goals_1 == goals_2){
			result = 0;
		}
		if(goals_1 > goals_2){
			result = 1;
		}
		int points = 0;
		if(result == 0){
			points = dif + (goals_1 - goals_2)*dif;
		}
		if(result == 1){
			points = (goals_1 - goals_2)*dif;
			if(dif == 1){
				points += 3;
			}
			if(dif == 2){
				points += 4;
			}
			if(dif == 3){
				points += 6;
			}
		}
		last_match_points = points;
		return points;
	}
	//Envia al servidor y puja al rànking si és PARTIT LLIURE o COMPETICIÓ
	//actualitza estadístiques
	//puja missions
	public static void EndMatch(){
		bool user_team_played = false;
		last_winner = 0;
		// Friendly, tutorial and penalty-mode matches only update missions and, for event
		// friendlies, post the result. They always leave through the summary toward the events
		// scene.
		if(state == GameState.Friendly || state == GameState.Tutorial || state == GameState.Penalties) {
			Missions.addMission(Missions.friendly_match, 1);
			if(goals_1 > goals_2){
				last_winner = 1;
			}else if(goals_2 > goals_1){
				last_winner = 2;
			}else{
				last_winner = 0;
			}
			//evento
			if(state == GameState.Friendly && MATCH_EVENTO){							
				Dictionary<string, string> fields = new Dictionary<string, string>();
				fields.Add("acc", "send");
				
				int dif = 0;
				if(Difficult.Equals("EASY")){
					dif = 1;
				}
				if(Difficult.Equals("MEDIUM")){
					dif = 2;
				}
				if(Difficult.Equals("HARD")){
					dif = 3;
				}
				fields.Add("d", dif.ToString());
				
				int result = -1;
				if(goals_1 == goals_2){
					result = 0;
				}
				if(goals_1 > goals_2){
					result = 1;
				}
				fields.Add("w", result.ToString());
				
				fields.Add("dg", (goals_1 - goals_2).ToString());
				fields.Add("eid", God.evento.id.ToString());
				fields.Add("tid", team1.id.ToString());
				fields.Add("lev", Missions.actual_rank.id + "");
				// When the reply parses, it replaces God.evento and is saved as eventoActual.
				God.connection.postUrl(Connection.americaUrl + "evento.php", fields, new Connection.GeneralCallback((string data, bool success) => {
					if(success){
						Debug.Log(success + " :: EVENTO : " + data);
						try{
							Evento evento = God.gameStates.LoadStateFromJson<Evento>(data);
							if(evento != null){
								God.evento = evento;
								God.gameStates.SaveState("eventoActual", evento);
							}
						}catch(Exception e){
							Debug.LogError("Loading evento from server error");
							Debug.LogError(success + ": " + data);
							Debug.LogError(e.Message + ": " + e.StackTrace);
						}
					}
				}));
				
				// Wins and losses per event are counted locally under keys prefixed by the event
				// id; draws are not counted.
				if(result == 1){
					int vic = God.gameStates.LoadState<int>(God.evento.id + "-misvictorias");
					God.gameStates.SaveState(God.evento.id + "-misvictorias", vic + 1);
				}else if(result == -1){
					int der = God.gameStates.LoadState<int>(God.evento.id + "-misderrotas");
					God.gameStates.SaveState(God.evento.id + "-misderrotas", der + 1);
				}
				God.serverNotifications.sendTag("evento", "1");
			} //FIN EVENTO
			
			updateMissions();
			Tracker.trackMatchDifficultyEvent(Difficult, goals_1, goals_2);
			exit_scene = "eventos";
			goToInterstital("summary_match", string.Empty);
		}else if(state == GameState.Career){
			checkCareerSuccess();
			// A draw that checkCareerSuccess sent to penalties is counted by the call after the shootout.
			if(goals_1 == goals_2 && CareerConfig.career_penalty_shootout && penalty_winner == 0){
				return;
			}
			updateMissions();
		}else if(state == GameState.Competition){
			exit_scene = "competition_menu";
			Match partido = null;
			Competition competition = null;
			// Before fixtures are read, every injury in this save drops by one match, and a player
			// with a sanction has it and their cards cleared; once per matchday, not again after a shootout.
			if(!penaltis_pendientes){
				database.ExecuteNonQuery("update players_stats set injured=injured-1 where id_saved_game=" + currentcompetition.id + " and injured>0;");
				database.ExecuteNonQuery("update players_stats set sanction=0,red_cards=0,yellow_cards=0 where id_saved_game=" + currentcompetition.id + " and sanction>0;");
			}
			penaltis_pendientes = false;
			competition = Competition.getByPK(database, currentcompetition.id_competition, currentcompetition.id);
			
			// Fetches the unplayed fixtures of the current matchday (data). The user's fixture
			// takes the real score, and the rest are simulated.
			DataTable result = database.ExecuteQuery("select * from matches where id_saved_game=" + currentcompetition.id + " and data=" + currentcompetition.data + " and played=0 order by eliminatoria,round,id;");
			Match[] matches = new Match[result.Rows.Count];
			int contMatches = 0;
			if(result.Rows.Count > 0){
				competition = Competition.getByPK(database, int.Parse(result.Rows[0]["id_competition"]), currentcompetition.id);
				foreach(DataRow dr in result.Rows){
					Match m = Match.loadMatch(dr);
					matches[contMatches] = m;
					contMatches++;
					//Comprovar sempre al comencar el partit per si judruga uns penals
					if(penalty_winner == 0 && competition.pasarDeRonda(competition.round+1) && m.irAPenaltis(database, currentcompetition.user_team, competition.fase, competition.away_home_cup, goals_1, goals_2)){
						Missions.addMission(Missions.partido_penaltis, 1);
						penaltis_pendientes = true;
						Application.LoadLevel("PenaltiesLevel");
						return;
					}
					
					// The user is the fixture's first team, so the score copies across unchanged.
					if(m.id_team_1 == currentcompetition.user_team){
						user_team_played = true;
						partido = m;
						m.goals_1 = goals_1;
						m.goals_2 = goals_2;
						m.penalty_winner = penalty_winner;
						m.played = 1;
						m.update(database);
						if(m.goals_1 > m.goals_2){
							// A win by four or more while conceding at most two adds to TooGood.
							// The third one sets bTooGood and restarts the count, and any non-win
							// clears the count.
							if(m.goals_1-m.goals_2 >= 4 && m.goals_2 <= 2){
								int too_good = PlayerPrefs.GetInt("TooGood", 0);
								too_good++;
								PlayerPrefs.SetInt("TooGood", too_good);
								if(too_good >= 3){
									bTooGood = true;
									PlayerPrefs.DeleteKey("TooGood");
								}
							}
						}else{
							PlayerPrefs.DeleteKey("TooGood");
						}
						bool isLeague = false;
						// isLeague is true when this fixture's competition is the save's main one
						// rather than one found through the fixture row.
						if(currentcompetition.id_competition == competition.id){
							isLeague = true;
						}
						team1.savePlayersStats(database, currentcompetition.id, isLeague);
						team2.savePlayersStats(database, currentcompetition.id, isLeague);						
					}else if(m.id_team_2 == currentcompetition.user_team){
						user_team_played = true;
						partido = m;
						m.goals_2 = goals_1;
						m.goals_1 = goals_2;
						m.penalty_winner = penalty_winner == 0 ? 0 : 3-penalty_winner;
						m.played = 1;
						m.update(database);
						if(m.goals_2 > m.goals_1){
							if(m.goals_2-m.goals_1 >= 4 && m.goals_1 <= 2){
								int too_good = PlayerPrefs.GetInt("TooGood", 0);
								too_good++;
								PlayerPrefs.SetInt("TooGood", too_good);
								if(too_good >= 3){
									bTooGood = true;
									PlayerPrefs.DeleteKey("TooGood");
								}
							}
						}else{
							PlayerPrefs.DeleteKey("TooGood");
						}
						bool isLeague = false;
						if(currentcompetition.id_competition == competition.id){
							isLeague = true;
						}
						team1.savePlayersStats(database, currentcompetition.id, isLeague);
						team2.savePlayersStats(database, currentcompetition.id, isLeague);
					}else{
						m.playRandomMatch(database);
					}
					// Every fixture of the day, played or simulated, can cause injuries, and in
					// phase 1 it also updates the table.
					m.randomInjures(database);
					if(competition.fase == 1){
						m.procesarResultadoPartido(database, currentcompetition.id, competition.id);
					}
				}
				if(competition != null){
					competition.round++;
				}
				if(goals_1 > goals_2){
					last_winner = 1;
				}else if(goals_2 > goals_1){
					last_winner = 2;
				}else{
					// A drawn user match follows the shootout for last_winner only when the
					// competition has more than one league group.
					if(penalty_winner != 0 && competition.league_groups > 1){
						last_winner = penalty_winner;
					}else{
						last_winner = 0;
					}
				}
				
			}
			// The matchday advances even when no fixtures were found.
			currentcompetition.data++;
			if(competition != null){
				// Phase 1 is the league stage. While unplayed fixtures remain, only the leader
				// check runs; otherwise the stage ends.
				if(competition.fase == 1){
					result = database.ExecuteQuery("select count(*) as num from matches where id_saved_game=" + currentcompetition.id + " and id_competition=" + competition.id + " and played=0;");
					if(int.Parse(result.Rows[0]["num"]) > 0){
						DataTable dt_tmp = database.ExecuteQuery("select * from league_groups where id_saved_game=" + currentcompetition.id + " and id_competition=" + competition.id + "  order by points desc, (goals_favour-goals_against) desc, goals_favour desc limit 1;");
						if(int.Parse(dt_tmp.Rows[0]["id_team"]) == currentcompetition.user_team){ 
							Missions.addMission(Missions.lead_league, 1);
						}
					}else{
						competition.fase++;
						// A single group is a plain league: the table leader wins, and fase 100
						// marks the competition finished.
						if(competition.league_groups == 1){
							DataTable dt_tmp = database.ExecuteQuery("select * from league_groups where id_saved_game=" + currentcompetition.id + " and id_competition=" + competition.id + "  order by points desc, (goals_favour-goals_against) desc, goals_favour desc limit 1;");
							if(int.Parse(dt_tmp.Rows[0]["id_team"]) == currentcompetition.user_team){
								exit_scene = "youwinLevel";
								Missions.addMission(Missions.ganar_liga, 1);
							}
							competition.fase = 100;
						}else{
							// Otherwise the top number_classified_teams rows, ranked by points,
							// then goal difference, then goals scored, are paired first against
							// last. With 8 qualifiers this gives 1v8, 2v7, 3v6 and 4v5.
							Match.startPartidosGeneration();
							int[] classificados = new int[competition.number_classified_teams];
							result = database.ExecuteQuery("select * from league_groups where id_saved_game=" + currentcompetition.id + " and id_competition=" + competition.id + " order by points desc, (goals_favour-goals_against) desc, goals_favour desc limit " + competition.number_classified_teams + ";");
							for(int j=0;j<result.Rows.Count;++j){
								classificados[j] = int.Parse(result.Rows[j]["id_team"]);
							}
							int max = competition.number_classified_teams/2;
							// Fixtures of a secondary competition go five matchdays after the main
							// one's, and return legs go two matchdays after the first leg.
							int season_data = currentcompetition.id_competition == competition.id ? currentcompetition.data : currentcompetition.data + 5;
							for(int j=0;j<max;++j){
								Match.generarPartido(classificados[j], classificados[competition.number_classified_teams-j-1], competition.round, 0, currentcompetition.id, competition.id, true, season_data, j);
								if(competition.esEliminatoriIdaYVuelta()){
									Match.generarPartido(classificados[competition.number_classified_teams-j-1], classificados[j], competition.round, 0, currentcompetition.id, competition.id, true, season_data+2, j);
								}
							}
							Match.insertarPartidos(database);
						}						
					}
				}else if(competition.pasarDeRonda(competition.round)){
					result = database.ExecuteQuery("select * from matches where id_saved_game=" + currentcompetition.id + " and data=" + (currentcompetition.data-1) + "  order by eliminatoria,round,id;");
					int[] classificados = new int[result.Rows.Count];
					int contClasif = 0;
					bool idaYVuelta = competition.esEliminatoriIdaYVuelta();
					foreach(DataRow dr in result.Rows){
						Match m = Match.loadMatch(dr);
						int ganador = 0;
						if(idaYVuelta){
							ganador = m.getGanadorEliminatoria(database);								
						}else{
							ganador = m.getGanador();
						}
						if(ganador == team1.id){
							last_winner = 1;
						}else if(ganador == team2.id){
							last_winner = 2;
						}
						classificados[contClasif] = (ganador);
						contClasif++;
					}
					// Two winners mean the final is next, marked by fase 50; otherwise the phase
					// steps up by one.
					if(classificados.Length > 1){
						if(classificados.Length == 2){
							competition.fase = 50;
						}else{
							competition.fase++;	
						}						
						idaYVuelta = competition.esEliminatoriIdaYVuelta();
						Match.startPartidosGeneration();
						int season_data = currentcompetition.id_competition == competition.id ? currentcompetition.data : currentcompetition.data + 5;
						contClasif = 0;
						for(;contClasif<classificados.Length/2;++contClasif){
							Match.generarPartido(classificados[contClasif*2], classificados[contClasif*2+1], competition.round, 0, currentcompetition.id, competition.id, true, season_data, contClasif);
							if(idaYVuelta){
								// The return leg goes one round later and two matchdays after the
								// first leg.
								Match.generarPartido(classificados[contClasif*2+1], classificados[contClasif*2], competition.round+1, 0, currentcompetition.id, competition.id, true, season_data+2, contClasif);
							}
						}
						Match.insertarPartidos(database);
					}else{
						if(classificados[0] == currentcompetition.user_team){
							exit_scene = "youwinLevel";
							Missions.addMission(Missions.ganar_champions, 1);
							Missions.addMission(Missions.ganar_liga, 1);
						}
						// A single remaining winner ends the cup with fase 100.
						competition.fase = 100;
					}
				}
				competition.update(database);
			}
			//Load competitions
			currentcompetition.update(database);
			currentcompetition.loadCompetitions(database);
			currentcompetition.nextRound(partido);
			// user_team_played is set whenever the user's fixture was among today's matches, whatever
			// the score, and only then is the summary shown.
			if(user_team_played){
				Tracker.trackMatchDifficultyEvent(Difficult, goals_1, goals_2);
				updateMissions();
				goToInterstital("summary_match", string.Empty);
			}else{
				goToInterstital("competition_menu", string.Empty);
			}
		}
		// Runs after every branch except the competition and career penalty exits, which return from
		// EndMatch first.
		calculateMatchPoints();
		sendGlobalScore();

	}

	
	/// <summary>
	/// Unknown codes fall back to EASY. DUMB earns no points and no difficulty mission, because
	/// those checks test only EASY, MEDIUM and HARD.
	/// </summary>
	public static void setDifficult(int dif){
		switch(dif){
			case 0: Difficult = "EASY";
			break;
			case 1: Difficult = "MEDIUM";
			break;
			case 2: Difficult = "HARD";
			break;
			case 3: Difficult = "DUMB";
			break;
			default: Difficult = "EASY";
			break;
		}
	}
	
	/// <summary>
	/// -1 selects the one-minute match that goToPlayMatch leaves out of the remembered friendlies.
	/// </summary>
	public static void setDuration(int dur){
		switch(dur){
			case -1: DurationMinutes = 1;
			break;
			case 0: DurationMinutes = 3;
			break;
			case 1: DurationMinutes = 5;
			break;
			case 2: DurationMinutes = 10;
			break;
			case 3: DurationMinutes = 15;
			break;
			default: DurationMinutes = 5;
			break;
		}
	}
	
	public static void setControl(int c){
		if(c == 0){
			Control = "2BUTTONS";
		}else{
			Control = "KIDS";
		}
	}

	/// <summary>
	/// Counters read the team1 and team2 match totals, not goals_1 and goals_2. Thresholds are
	/// inclusive, so 20 shots on goal advances the 10, 15 and 20 missions at once.
	/// </summary>
	private static void updateMissions(){
		Missions.addMission(Missions.jugar_1partidos, 1);
		Missions.addMission(Missions.jugar_partido_2, 1);
		Missions.addMission(Missions.jugar_partido_5, 1);
		Missions.addMission(Missions.jugar_partido_10, 1);
		if(team1.goals > team2.goals){
			Missions.addMission(Missions.ganar_partido, 1);
			Missions.addMission(Missions.ganar_partido_3, 1);
			Missions.addMission(Missions.ganar_partido_5, 1);
			Missions.addMission(Missions.ganar_partido_10, 1);
		}else if(team1.goals < team2.goals){
			Missions.addMission(Missions.perder_partido_3, 1);
		}

		if(team1.goals > 0){
			Missions.addMission(Missions.marcar_goles_1, team1.goals, true);
			Missions.addMission(Missions.marcar_goles_2, team1.goals, true);
			Missions.addMission(Missions.marcar_goles_3, team1.goals, true);
			Missions.addMission(Missions.marcar_goles_5, team1.goals, true);
			Missions.addMission(Missions.marcar_total_3, team1.goals);
			Missions.addMission(Missions.marcar_total_6, team1.goals);
			Missions.addMission(Missions.marcar_total_10, team1.goals);
			Missions.addMission(Missions.marcar_total_25, team1.goals);
		}
		if(team2.goals > 0){
			Missions.addMission(Missions.recibir_gol_1, team2.goals, true);
			Missions.addMission(Missions.recibir_gol_2, team2.goals, true);
			Missions.addMission(Missions.recibir_gol_3, team2.goals, true);
		}else{
			Missions.addMission(Missions.recibir_goles_0, 1);
		}
		Missions.addMission(Missions.hacer_faltas_3, team1.faults);
		Missions.addMission(Missions.hacer_faltas_10, team1.faults);

		Missions.addMission(Missions.amarilla, team1.yellowCards, true);
		Missions.addMission(Missions.roja, team1.redCards, true);

		if(team1.gateShots >= 10){
			Missions.addMission(Missions.chutar_10, 1, true);
		}
		if(team1.gateShots >= 15){
			Missions.addMission(Missions.chutar_15, 1, true);
		}
		if(team1.gateShots >= 20){
			Missions.addMission(Missions.chutar_20, 1, true);
		}
		if(team1.successfullPasses >= 15){
			Missions.addMission(Missions.pases_15, 1, true);
		}
		if(team1.successfullPasses >= 30){
			Missions.addMission(Missions.pases_30, 1, true);
		}
		if(team1.successfullPasses >= 50){
			Missions.addMission(Missions.pases_50, 1, true);
		}
		if(Difficult.Equals("EASY")){
			Missions.addMission(Missions.jugar_facil, 1, true);
		}else if(Difficult.Equals("MEDIUM")){
			Missions.addMission(Missions.jugar_medio, 1, true);
		}else if(Difficult.Equals("HARD")){
			Missions.addMission(Missions.jugar_dificil, 1, true);
		}
		// Only 3, 5 and 15 minutes have duration missions.
		if(DurationMinutes == 3){
			Missions.addMission(Missions.jugar_minutos_3, 1, true);
		}else if(DurationMinutes == 5){
			Missions.addMission(Missions.jugar_minutos_5, 1, true);
		}else if(DurationMinutes == 15){
			Missions.addMission(Missions.jugar_minutos_15, 1, true);
		}
	}
	
	public static void setCompetitionRandom(bool rnd){
		competition_random = rnd;
	}

	public static ArrayList pending_missions = new ArrayList();
	/// <summary>
	/// Queues the mission for display, recreating the list if it was set to null.
	/// </summary>
	public static void showPopupMission(Missions.Mission mis){
		if(pending_missions == null){
			pending_missions = new ArrayList();
		}
		pending_missions.Add(mis);
	}

	/// <summary>
	/// Walks the characters from right to left and puts a comma before every third digit from the
	/// end, unless that character is a minus sign. "-1234567" gives "$-1,234,567", and "-123456"
	/// gives "$-123,456".
	/// </summary>
	public static string formatCurrency(string num){
		string res = string.Empty;
		for(int i=num.Length-1;i>=0;--i){
			if(((num.Length-i-1)%3) == 0 && num.Length-i-1 > 0 && num[i] != "-"[0]){
				res = "," + res;
			}
			res = num[i] + res;
		}
		return "$" + res;
	}
	
	/// <summary>
	/// Sets both the cap and the current count to num and restarts the refill clock.
	/// </summary>
	public static void setGamesLeftLimit(int num){
		PlayerPrefs.SetInt("GamesLeftLimit", num);
		PlayerPrefs.SetInt("GamesLeftNum", num);
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
		PlayerPrefs.Save();
	}
	
	public static void addGamesLeft(int num){
		// Adds num without going past the cap, and leaves the refill clock alone.
		int limit = PlayerPrefs.GetInt("GamesLeftLimit", GlobalData.default_games_left_limit);
		int n_games_left = PlayerPrefs.GetInt("GamesLeftNum", limit);
		n_games_left = Mathf.Min(n_games_left + num, limit);
		PlayerPrefs.SetInt("GamesLeftNum", n_games_left);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Refills to the cap and restarts the refill clock.
	/// </summary>
	public static void addGamesLeft(){
		int limit = PlayerPrefs.GetInt("GamesLeftLimit", GlobalData.default_games_left_limit);
		PlayerPrefs.SetInt("GamesLeftNum", limit);
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Cap used until setGamesLeftLimit stores a different one.
	/// </summary>
	public static int default_games_left_limit = 4;
	
	/// <summary>
	/// One match returns for every full 30 minutes since GamesLeftLastTime. The clock moves forward
	/// only by the matches actually granted, so leftover minutes carry over: 75 minutes with 1 of 4
	/// left grants 2, giving 3, and moves the clock 60 minutes, keeping 15.
	/// </summary>
	public static int getCurrentGamesLeft(){
		int limit = PlayerPrefs.GetInt("GamesLeftLimit", default_games_left_limit);
		string game_last_time_str = PlayerPrefs.GetString("GamesLeftLastTime", string.Empty);
		int n_games_left = PlayerPrefs.GetInt("GamesLeftNum", limit);
		DateTime game_last_time;
		if(game_last_time_str == string.Empty){
			// On the first call the clock starts now, and the stored count, or the full cap, is
			// returned.
			game_last_time_str = DateTime.Now.ToString("yyyy-MM-dd H:mm:ss");
			game_last_time = DateTime.Parse(game_last_time_str);
			PlayerPrefs.SetString("GamesLeftLastTime", game_last_time_str);
			PlayerPrefs.Save();
		}else{
			game_last_time = DateTime.Parse(game_last_time_str);
			float dif = (float)DateTime.Now.Subtract(game_last_time).TotalMinutes;
			int new_matches = (int)(Mathf.Floor(dif/30));
			int delta = 0;
			if(n_games_left + new_matches > limit){
				delta = limit - n_games_left;
				n_games_left = limit;
			}else{
				n_games_left += new_matches;
				delta = new_matches;
			}
			game_last_time = game_last_time.AddMinutes(30*delta);
			game_last_time_str = game_last_time.ToString("yyyy-MM-dd H:mm:ss");
			PlayerPrefs.SetInt("GamesLeftNum", n_games_left);
			PlayerPrefs.SetString("GamesLeftLastTime", game_last_time_str);
			PlayerPrefs.Save();
		}
		return n_games_left;
	}
	
	public static void spendGameLeft(){
		int n_games_left = getCurrentGamesLeft();
		int limit = PlayerPrefs.GetInt("GamesLeftLimit", default_games_left_limit);
		// When the allowance was full, the clock restarts now, so refill time counts from the
		// first match spent rather than from when the allowance filled.
		if(n_games_left >= limit){
			DateTime game_last_time = DateTime.Now;
			PlayerPrefs.SetString("GamesLeftLastTime", game_last_time.ToString("yyyy-MM-dd H:mm:ss"));
		}
		n_games_left--;
		// The count never goes below 0, even when a match starts with none left.
		if(n_games_left < 0){
			n_games_left = 0;
		}
		PlayerPrefs.SetInt("GamesLeftNum", n_games_left);
		PlayerPrefs.Save();

		// Running out of matches adds progress to end_match_count.
		if (n_games_left < 1) {
			Missions.addMission(Missions.end_match_count, 1);
		}
	}
}
