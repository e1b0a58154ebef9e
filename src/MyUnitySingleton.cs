/*
 * Static helpers play menu music and one-shot interface sounds, loaded from Resources under
 * sounds/. Callers never place this component in a scene: the fuente property builds it on first
 * use. The stop_scroll_changed flag makes playStopScroll sound once after each stopScrollChanged
 * call, not on every stop.
 */
using UnityEngine;

// Menu music and interface sounds, on one audio source kept alive between scenes.
public class MyUnitySingleton : MonoBehaviour
{
	public static bool stop_scroll_changed = false;

	private static MyUnitySingleton instancia;

	private static AudioSource fuente
	{
		get
		{
			// When the object has never been made or has been destroyed, a new one is built.
			// DontDestroyOnLoad keeps it across scene loads, and the looping source repeats the
			// menu music until it is paused.
			if (instancia == null)
			{
				GameObject go = new GameObject("MyUnitySingleton");
				DontDestroyOnLoad(go);
				instancia = go.AddComponent<MyUnitySingleton>();
				go.AddComponent<AudioSource>().loop = true;
			}
			return instancia.GetComponent<AudioSource>();
		}
	}

	public static void setBGMusic()
	{
		// The clip is loaded only once, and Play runs only when the source is not already playing,
		// so repeated calls never restart the music.
		if (fuente.clip == null) fuente.clip = (AudioClip)Resources.Load("sounds/music_menu", typeof(AudioClip));
		if (!fuente.isPlaying) fuente.Play();
	}

	public static void pauseMusic() { fuente.Pause(); }

	public static void playMusic() { setBGMusic(); }

	public static void playClickButton() { sonar("click"); }

	public static void playMoneyAward() { sonar("money_award"); }

	public static void playShowMission() { sonar("show_mission"); }

	public static void playHideMission() { sonar("hide_mission"); }

	public static void playMissionComplete() { sonar("mission_complete"); }

	public static void playLevelUp() { sonar("level_up"); }

	// A scroll began: the next stop plays its sound once.
	public static void stopScrollChanged() { stop_scroll_changed = true; }

	public static void playStopScroll()
	{
		if (!stop_scroll_changed) return;
		stop_scroll_changed = false;
		sonar("stop_scroll");
	}

	private static void sonar(string nombre)
	{
		// The clip is loaded on every call. PlayOneShot layers it over the music without replacing
		// the looping clip.
		fuente.PlayOneShot((AudioClip)Resources.Load("sounds/" + nombre, typeof(AudioClip)));
	}
}
