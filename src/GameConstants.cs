/// <summary>
/// Constants shared by the game's scripts.
/// </summary>
public static class GameConstants
{
    /// <summary>
    /// Passed instead of a URL to ask for the local data rather than the server's.
    /// </summary>
    public const string LOCAL_REQUEST_CODE = "LOCAL_REQUEST";
}
