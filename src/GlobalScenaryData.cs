using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the data that every scene reads: the skills.
/// </summary>
public class GlobalScenaryData : MonoBehaviour
{
    public static GlobalScenaryData Inst;

    public List<SSkillData> _skillsData = new List<SSkillData>();

    private void Awake()
    {
        Inst = this;
    }//Awake()
}
