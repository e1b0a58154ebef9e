/*
 * Holds career-match settings as static fields shared across the game, with defaults such as two
 * parts of 45 minutes each and penalty shootouts turned off.
 */
using System;

[Serializable]
public class CareerConfig
{
    public static int part = 2;
    public static int minutePart = 45;
    public static CareerSuccessConditions career_success_condition;
    public static int career_id_player;
    public static bool career_penalty_shootout = false; //By default cant penalty shoot on career

    public static int eventType = 1;
    public static int teamDidEvent = 0;
    public static int xPosStrikerCoordinates = 500;
    public static int zPosStrikerCoordinates = 80;

    public static int goals_offset_1 = 0;
    public static int goals_offset_2 = 1;

    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    public static int[] redcarded_players = new int[0];
}
