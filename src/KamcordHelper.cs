// Ends the match video recording when one is running.
public static class KamcordHelper
{
	public static void StopRecordingWithData()
	{
		if (Kamcord.IsRecording()) Kamcord.StopRecording();
	}
}
