// Stand-in for the Google Play expansion-file (OBB) downloader plugin: this is no Android device, so it reports
// "not running on Android" and has no expansion files, as the launcher already handles.
public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return false; }
	public static string GetExpansionFilePath() { return null; }
	public static int BundleVersionCode { get { return 0; } }
	public static string GetMainOBBPath(string expansionFilePath) { return null; }
	public static string GetMainOBBPathForce(string expansionFilePath) { return null; }
	public static string GetMainOBBPath_DEV() { return null; }
	public static void FetchOBB() { }
}
