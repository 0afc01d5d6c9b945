/// <summary>
/// Serializable record of a system version number and a last-updated version string.
/// </summary>
[System.Serializable]
public class SSystemData
{
    public int      _currentSystemVersion;
    public string   _lastVersionUpdated;

    public SSystemData()
    {

    }//SSystemData()
}
