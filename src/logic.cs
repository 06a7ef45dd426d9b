/// <summary>
/// Boolean helpers. MomentTrigger is true only on a false-to-true change between two samples. And
/// and Or stop at the first deciding value. With no arguments, And gives true and Or gives false.
/// </summary>
public class logic
{
    //做個邏輯算式好方便
    public static bool MomentTrigger(bool Old, bool Now)
    {
        return (!Old && Now);
    }
    public static bool And(params bool[] boolz)
    {
        for (int i = 0; i < boolz.Length; i++)
        {
            if (boolz[i] == false)
            {
                return false;
            }
        }
        return true;
    }
    public static bool Or(params bool[] boolz)
    {
        for (int i = 0; i < boolz.Length; i++)
        {
            if (boolz[i] == true)
            {
                return true;
            }
        }
        return false;
    }
}
