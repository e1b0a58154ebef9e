// Main menu screen (its scene is not in this code): only the flag InAppSSAmerica raises when the games-left cap grows.
public class MainMenu
{
	public static bool update_games_limit = false;
}
