using UnityEngine;

/// <summary>
/// What the game keeps on this device.
/// </summary>
public static class CLocalPersist
{
    /// <summary>
    /// The stored user level, or -1 when none is stored.
    /// </summary>
    public static int GetUserLevel()
    {
        return PlayerPrefs.GetInt("UserLevel", -1);
    }//GetUserLevel()
}
