/*
 * Plays three near-miss sounds in rotation, taken in Start from the object named AudioController,
 * each time the ball enters this trigger. A hit is ignored while the previous sound in the
 * rotation is still playing.
 */
using UnityEngine;

public class soundCasiGoal : MonoBehaviour {
	private AudioSource casi1;
	private AudioSource casi2;
	private AudioSource casi3;
	
	private int casiGol;
	
	// Use this for initialization
	void Start () {
		casiGol = 0;
		AudioController audioController = GameObject.Find("AudioController").GetComponent<AudioController>();
		casi1 = audioController.casigol1;
		casi2 = audioController.casigol2;
		casi3 = audioController.casigol3;
	}
	
	void OnTriggerEnter(Collider other) {
		
		if (!other.name.Equals("ball"))
			return;
		switch(casiGol)
		{
		case 0:
			if(!casi3.isPlaying)
			{
				casi1.Play();
				casiGol++;
			}
			break;
		case 1:
			if(!casi1.isPlaying)
			{
				casi2.Play();
				casiGol++;
			}
			break;
		case 2:
			if(!casi2.isPlaying)
			{
				casi3.Play();
				casiGol = 0;
			}
			break;
			
		}
	}
}
