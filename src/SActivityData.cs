/// <summary>
/// The exercises, with the indexes that the server uses.
/// </summary>
public enum EActivityCode
{
    Season1 = 0,
    Season2 = 1,
    Feedback = 2,
    NSkills = 8,
    Decathlon = 9,
    Pentathlon = 10,
    Latitude = 11,
    LYesOrNo = 12,
}

/// <summary>
/// The best result of one exercise, with its score on each skill.
/// </summary>
[System.Serializable]
public class SActivityData
{
    public EActivityCode _code;
    public string        _bestScore;
    public int           _trackingScore;
    public int           _verticalDriveScore;
    public int           _stabilityScore;
    public int           _agilityScore;
    public int           _periscopingScore;
    public int           _telescopingScore;
    public int           _farsightScore;

    public SActivityData(EActivityCode code, string bestScore, int tracking, int verticalDrive, int stability, int agility, int periscoping, int telescoping, int farsight)
    {
        _code = code;
        _bestScore = bestScore;
        _trackingScore = tracking;
        _verticalDriveScore = verticalDrive;
        _stabilityScore = stability;
        _agilityScore = agility;
        _periscopingScore = periscoping;
        _telescopingScore = telescoping;
        _farsightScore = farsight;
    }//SActivityData()
}
