/*
 * VersionData formats Head 1, Middle 2, Last 3 and beta as "v 1 . 02 . 03 beta". AllStaticData
 * holds one for the inspector.
 */
using UnityEngine;
[System.Serializable]
public class VersionData
{
    public int Head,Middle,Last;
    public PublicType aPublicType;
    public enum PublicType {
        alpha,
        beta
    }
    public override string ToString()
    {
        return string.Format("v {0} . {1:00} . {2:00} {3}",Head,Middle,Last,aPublicType.ToString());
    }
}

public class AllStaticData : DALLETROBase
{
    public VersionData aVersionData;
}
