// Stand-in for the install-tracking plugin (Partytrack): no tracking service is reached from this player.
public static class Partytrack
{
	public static void start(int appId, string appKey) { UnityEngine.Debug.Log("[Partytrack] start " + appId + " (no tracking on this player)"); }
}
