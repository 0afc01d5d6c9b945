using System.Collections.Generic;

/// <summary>
/// A skill as the server sends it.
/// </summary>
[System.Serializable]
public class SSkillData
{
    public int Id;
    public string Name;
}

/// <summary>
/// An exercise as the server sends it.
/// </summary>
[System.Serializable]
public class SScenaryData
{
    public int Id;
    public string Name;
}

/// <summary>
/// The skills answer: Status 0 on success.
/// </summary>
[System.Serializable]
public class SkillsDataList
{
    public int Status;
    public List<SSkillData> SkillsData;
}

/// <summary>
/// The exercises answer: Status 0 on success.
/// </summary>
[System.Serializable]
public class ScenariesDataList
{
    public int Status;
    public List<SScenaryData> ExercisesData;
}
