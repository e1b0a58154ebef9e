// Estados del juego. Las grafias distintas de un mismo estado son alias del mismo valor.
public enum GameState
{
	/// <summary>
	/// Aliases share one value, so a comparison with any spelling matches them all; Tutorial
	/// follows WORLD_MAP (0), so it is 1.
	/// </summary>
	Friendly, FRIENDLY_MATCH_PREVIEW = Friendly, PREPARTIDO = Friendly, NORMAL_GAME = Friendly, NORMAL = Friendly,
	DEFAULT = Friendly, MAIN_MENU = Friendly, MENU = Friendly, NONE = Friendly, WORLD_MAP = Friendly,
	Tutorial, TUTORIAL = Tutorial, PLAYING_TUTORIAL = Tutorial,
	Penalties,
	Career, CAREER = Career, CAREER_LEVELS = Career,
	Competition, COMPETITION = Competition, COMPETITION_SEASON_ENDS = Competition, WORLDCUP_FINISHED = Competition,
	NEW_COMPETITION, NEW_GAME = NEW_COMPETITION, SELECT_TEAM = NEW_COMPETITION, COMPETITION_MENU = NEW_COMPETITION,
	COMPETITION_SAVED, SAVED_MATCH, SAVED_MATCH_AND_COMPETITION, FINAL_TOURNAMENT, START_GAME_MENU,
	FREE_PLAY, CHAMPIONS, CHALLENGE, ONLINE, STORE, CEREMONY, GAME_TEAM_EDIT, PLAYING_EDITOR, Tabs, stateDebug
}

public enum CompetitionState
{
	/// <summary>
	/// After an alias, numbering goes on from its value: default_state is STANDINGS (1), so LEAGUE
	/// is 2, FINALS 3 and CALENDAR 4.
	/// </summary>
	Menu, COMPETITON_MENU = Menu, MARKET = Menu, STANDINGS, default_state = STANDINGS, LEAGUE, FINALS, champions_standings_state = FINALS,
	CALENDAR, RANKING, QUIT_COMPETITION, NONE
}

public enum CareerSuccessConditions
{
	/// <summary>
	/// NO_CARDS and NO_GOALS_REV equal NoCards (2) and NoGoalsAgainst (3).
	/// </summary>
	Win, PlayerScore, NoCards, NO_CARDS = NoCards, NoGoalsAgainst, NO_GOALS_REV = NoGoalsAgainst
}
