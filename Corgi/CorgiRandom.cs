/// <summary>
/// Random numbers for the screens and helpers (not the combat's own CorgiCombatRandom).
/// Range(min, max) gives min..max-1, as the engine's integer Range does.
/// </summary>
public static class CorgiRandom
{
	private static readonly System.Random ms_random = new System.Random();

	public static int Range(int min, int max)
	{
		if (max <= min)
			return min;
		lock (ms_random)
		{
			return ms_random.Next(min, max);
		}
	}
}
