/// <summary>
/// Formats the total play time shown in the score box.
/// </summary>
public static class ComputeTime {

	/// <summary>
	/// Minutes and seconds, two digits each: 754.2 gives "12:34".
	/// </summary>
	public static string GetTime(float seconds)
	{
		int totalSeconds = (int)seconds;
		return string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
	}
}
