public static class exString
{
    /// <summary>
    /// Counts removed characters, not matches. "abab".How("ab") returns 4. An empty FindWord throws
    /// in Replace.
    /// </summary>
    public static int How(this string r, string FindWord)
    {
        return r.Length - r.Kill(FindWord).Length;
    }
    public static string Kill(this string r, string kill)
    {
        return r.Replace(kill, string.Empty);
    }

    /// <summary>
    /// Start is clamped to the string and Length to what remains after it. A negative span gives
    /// length 0.
    /// </summary>
    public static string SubStringInLength(this string r, int Start, int Length)
    {
        Start = vc.Lock(Start, 0, r.Length);
        Length = vc.Lock(Length, 0, r.Length - Start);
        return r.Substring(Start, Length);
    }
    public static string SubStringBetween(this string r, int Start, int To)
    {
        return r.SubStringInLength(Start, To - Start);
    }

    public static string OnlyOneSpace(this string r)
    {
        int count = 0;
        // The loop runs one more pass after the last double space is gone. "a    b" becomes "a b".
        do
        {
            count = r.IndexOf("  ");
            r = r.Replace("  ", " ");
        } while (count != -1);
        return r;
    }
}
