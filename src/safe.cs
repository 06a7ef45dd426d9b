/// <summary>
/// A shared counter that throws once more than 10000 steps follow SafeStart.
/// </summary>
public class safe
{
	const int max = 10000;
	static int count;
	
	public static void SafeStart()
	{
		count = 0;
	}
	
	public static void LoopNoToLarge()
	{
		if (++count > max)
		{
			throw new UnityEngine.UnityException("超過安全範圍的迴圈!");
		}
	}
}
