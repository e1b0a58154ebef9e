/*
 * Plays the game's sound effects through AudioSource fields assigned in the Inspector, chosen by
 * the integer codes declared below. playCollision scales the impact volume by the shared ball
 * speed in GlobalData. playAnimation picks a random variant for kicks, falls and tackles, and
 * skips two of the whistles while they are still sounding. It plays goal and booing sounds only
 * while the game state is not CEREMONY.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
		/// <summary>
		/// Codes for playAnimation. The COLLISION_ codes below are a separate set for
		/// playCollision, so their values overlap with these.
		/// </summary>
		public const int KICK = 0;
		public const int WHISTLE = 1;
		public const int FALL = 2;
		public const int TACKLE = 3;
		public const int WHISTLE2 = 4;
		public const int WHISTLE3 = 5;
		public const int COLLISION_BARS = 0;
		public const int COLLISION_HUMAN = 1;
		public const int COLLISION_NET = 2;
		public const int COLLISION_WALL = 3;
		public const int COLLISION_FLOOR = 4;
		public const int GOAL = 6;
		public const int BUUUH = 7;



		/// <summary>
		/// Index of the tackle variant for the next TACKLE call. It starts at 0 and is re-rolled
		/// after each play; kickIteration and fallIteration work the same way.
		/// </summary>
		int tackleIteration = 0;
		
		public AudioSource tackle1;
		public AudioSource tackle2;
		public AudioSource tackle3;
		public AudioSource tackle4;
		public AudioSource tackle5;
		
		public AudioSource casigol1;
		public AudioSource casigol2;
		public AudioSource casigol3;
		
		int kickIteration = 0;
		
		public AudioSource kick1;
		public AudioSource kick2;
		public AudioSource kick3;
		
		public AudioSource whistle;
		public AudioSource whistleX2;
		public AudioSource whistleX3;
		
		int fallIteration = 0;
		
		public AudioSource fall1;
		public AudioSource fall2;
		public AudioSource fall3;
		public AudioSource fall4;
		public AudioSource fall5;
		public AudioSource fall6;

		public AudioSource collisionBars;
		public AudioSource collisionValla;
		public AudioSource collisionHumans;
		public AudioSource collisionNet;
		public AudioSource collisionFloor;
		
		public AudioSource goal;
		public AudioSource buuh;
	

		public void playCollision(int collisionSound)
		{
			// Volume is ball speed divided by 1000, capped at 1. A speed of 500 gives 0.5, and any
			// speed from 1000 up gives full volume. Floor hits are then halved, so the same 500
			// plays at 0.25.
			float volume = (GlobalData.ballVelocity / 1000f);

			if (volume > 1.0f) {
				volume = 1.0f;
			}

			switch(collisionSound)
			{
			case COLLISION_BARS:
					collisionBars.audio.volume = volume;
					collisionBars.audio.Play();
				break;
			case COLLISION_HUMAN:
					collisionHumans.audio.volume = volume;
					collisionHumans.audio.Play();
				break;
			case COLLISION_NET:
					collisionNet.audio.volume = volume;
					collisionNet.audio.Play();
				break;
			case COLLISION_WALL:
					collisionValla.audio.volume = volume;
					collisionValla.audio.Play();
				break;
			case COLLISION_FLOOR:
					collisionFloor.audio.volume = (volume)/2.0f;
					collisionFloor.audio.Play();
				break;
			} 
		}
		public void playAnimation (int sound)
		{
			switch (sound) {
			case KICK:
				if(kickIteration==0)
				{
					kick1.audio.Play();
				}else if(kickIteration ==1)
				{
					kick2.audio.Play();
				}
				else
				{
					kick3.audio.Play();
				}
				// Random.value lies in 0..1 inclusive, so the product truncates to 0..1000 and
				// modulo 3 gives 0, 1 or 2. This picks the variant for the next kick, not this
				// one.
				kickIteration = (int)(Random.value*1000)%3;
				break;
			case WHISTLE:
				// Ignored while this whistle is still sounding; WHISTLE3 below restarts every
				// time.
				if(!whistle.audio.isPlaying)
				{
					whistle.audio.Play();
				}
				break;
			case FALL:
				if(fallIteration==0)
				{
					fall1.audio.Play();
				}else if(fallIteration == 1)
				{
					fall2.audio.Play();
				}else if(fallIteration == 2)
				{
					fall3.audio.Play();
				}else if(fallIteration == 3)
				{
					fall4.audio.Play();
				}else if(fallIteration == 4)
				{
					fall5.audio.Play();
				}else
				{
					fall6.audio.Play();
				}
				fallIteration = (int)(Random.value*1000)%6;
				break;
			case TACKLE:
				if(tackleIteration==0)
				{
					tackle1.audio.Play();
				}else if(tackleIteration == 1)
				{
					tackle2.audio.Play();
				}else if(tackleIteration == 2)
				{
					tackle3.audio.Play();
				}else if(tackleIteration == 3)
				{
					tackle4.audio.Play();
				}else 
				{
					tackle5.audio.Play();
				}
				tackleIteration = (int)(Random.value*1000)%5;
				break;
			case WHISTLE2:
				if(!whistleX2.audio.isPlaying)
				{
					whistleX2.audio.Play();
				}
				break;
			case WHISTLE3:
				whistleX3.audio.Play();
				break;
			case GOAL:
				if(GlobalData.state != GameState.CEREMONY)
				{
					goal.audio.Play();
				}
				break;
			case BUUUH:
				if(GlobalData.state != GameState.CEREMONY)
				{
					buuh.audio.Stop();
					buuh.audio.Play();
				}
				break;
			default:
				break;
			} 
		}
}
