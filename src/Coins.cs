/*
 * Prices and rewards in coins for in-game purchases and actions, plus a quadratic price curve for
 * player upgrades.
 */
using UnityEngine;

public class Coins
{
	public static int skip_mission_base = 100; 
	public static int compra_sancion = 450;
	public static int compra_lesion = 450;
	
	public static int upgrade_player_base = 1250;
	public static int upgrade_player_variable = 625;
	
	public static int loteria = 150;
	public static int skip_career_level = 600;
	public static int compra_minutos_partido = 200;
	public static int compra_powercard_small = 200;
	public static int compra_powercard_big = 375;
	
	public static int award_rate_game = 100;
	public static int award_like_facebook = 100;
	public static int award_follow_twitter = 100;

	/// <summary>
	/// Rounds to the nearest ten, with halves going to even: level 0.5 gives 2125/10 = 212.5, which
	/// rounds to 212, so the price is 2120.
	/// </summary>
	public static int getUpgradePrice(float level)
	{
		return (int)Mathf.Round((250 + 7500*level*level)/10)*10;
	}
}
