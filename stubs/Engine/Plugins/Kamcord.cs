// Stand-in for the Kamcord gameplay-recording plug-in: recording is not available on this device.
public static class Kamcord
{
	public static bool IsRecording() { return false; }
	public static bool IsPaused() { return false; }
	public static void StartRecording() { }
	public static void StopRecording() { }
	public static void Pause() { }
	public static void CaptureFrame() { }
	public static void ShowView() { }
}
