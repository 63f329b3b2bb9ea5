/// <summary>
/// Holds one static double, CurrentTime, that any code can read or set.
/// </summary>
public class Stats
{
	public static double CurrentTime;
}
