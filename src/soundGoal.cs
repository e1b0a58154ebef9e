/*
 * Plays this object's own sound when the ball enters, unless it is already playing.
 */
using UnityEngine;

public class soundGoal : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		
		if (other.name.Equals ("ball")) {
			if(!audio.isPlaying) 
			{		
				audio.Play();
			}
		}
	}
}
