/*
 * Holds a tutorial match setup: a tactic resource path and a ten-character string for each side,
 * plus a list of waypoints that starts empty.
 */
using System.Collections.Generic;


public class  TutorialConfig{

    public string tactic1 = "newTactics/433";
    public string tactic2 = "newTactics/433";
    public string enabled_players1= "0000001100";
    public string enabled_players2 = "1100000000";
    public List<WayPoint> waypoints;
    public TutorialConfig()
    {
        waypoints = new List<WayPoint>();
    }
}
