// The intro scene: its controller waits for a touch or key and moves on to the main menu.
using UnityEngine;

namespace Host
{
	public static class IntroScenes
	{
		[Scene("intro_sequence")]
		public static void IntroSequence() => new GameObject("IntroSequenceController").AddComponent<IntroSequenceController>();
	}
}
