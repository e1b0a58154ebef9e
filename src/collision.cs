/*
 * Flags a keeper contact in shared state whenever any collider enters this trigger.
 */
using UnityEngine;

public class collision : MonoBehaviour {

	public int team = 0;

	void OnTriggerEnter(Collider collision) {
		GlobalData.keeperCollision = true;

		// Team 0 sets the Team1 flag; any other value sets Team2.
		if(team == 0)
			GlobalData.keeperCollisionTeam1 = true;
		else
			GlobalData.keeperCollisionTeam2 = true;
	}

}
