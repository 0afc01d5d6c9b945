/*
 * These tests feed literal JSON or XML text to one static XMLRequestResponsesParser method at a
 * time, or build an SScenary, and compare the result. Request builders are checked with Contains
 * on the set field only, so the rest of the output is not fixed. The culture test changes
 * CultureInfo.CurrentCulture and restores it in finally. The assembly attribute turns off parallel
 * runs across all test classes, so global state such as the culture, the console and StandInHost
 * is never touched by two tests at once.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scenario average and the request/response codec.
/// </summary>
public class ParserTests
{
    [Fact]
    public void OverallAverageLeavesOutValuesAbove100()
    {
        // 255 is left out, so 80, 90, 70, 60 and 50 average 70.
        Assert.Equal(70, new SScenary("", 1, 80, 90, 255, 70, 60, 50)._overallPromedy);
        // When every score is above 100, nothing counts and the average is 0.
        Assert.Equal(0, new SScenary("", 1, 101, 200, 255, 150, 120, 110)._overallPromedy);
    }

    [Fact]
    public void RequestBuildersCarryTheFieldsSet()
    {
        Assert.Contains("\"Token\":\"t1\"", XMLRequestResponsesParser.XMLRaceInformationRequest(new RaceInformationRequest { Token = "t1" }));
        Assert.Contains("\"Token\":\"t2\"", XMLRequestResponsesParser.XMLGlobalRankingRequest(new GlobalRankingRequest { Token = "t2" }));
        Assert.Contains("\"Token\":\"t3\"", XMLRequestResponsesParser.XMLPersonalRankingRequest(new PersonalRankingRequest { Token = "t3" }));
        Assert.Contains("\"Token\":\"t4\"", XMLRequestResponsesParser.XMLRaceDataRequest(new RaceDataRequest { Token = "t4" }));
        Assert.Contains("\"Token\":\"t5\"", XMLRequestResponsesParser.XMLGetUserDataSend("t5"));
        // The two keys must be adjacent, which pins the order in which the fields are written.
        Assert.Contains("\"ExerciseId\":9,\"Score\":850", XMLRequestResponsesParser.XMLSubmitScenaryResultsSend(new ScenaryResultRequest { ExerciseId = 9, Score = 850 }));
        Assert.Contains("\"Profession\":\"Surgeon\"", XMLRequestResponsesParser.XMLUserRegisterSend(new RegisterAccountRequest { Profession = "Surgeon" }));
        Assert.Contains("\"WorkPlace\":\"H1\"", XMLRequestResponsesParser.XMLUpdateUserDataSend(new UpdateUserInfoRequest { WorkPlace = "H1" }));
        Assert.Contains("\"Password\":\"pw\"", XMLRequestResponsesParser.XMLUserLoginSend(new LoginRequest { Email = "a@b.c", Password = "pw" }));
        Assert.Contains("\"Email\":\"a@b.c\"", XMLRequestResponsesParser.XMLUserRecoveryPasswordSend(new RecoverPasswordRequest { Email = "a@b.c" }));
    }

    [Fact]
    public void SkillsAndScenariosParseOnlyOnStatusZero()
    {
        // On Status 0 the lists come from the SkillsData and ExercisesData arrays.
        List<SSkillData> l_skills = XMLRequestResponsesParser.XMLGetSkillsDataParse("{\"Status\":0,\"SkillsData\":[{\"Id\":1,\"Name\":\"Tracking\"}]}");
        List<SScenaryData> l_scenaries = XMLRequestResponsesParser.XMLGetScenariesDataParse("{\"Status\":0,\"ExercisesData\":[{\"Id\":9,\"Name\":\"Decathlon\"}]}");
        Assert.Equal("Tracking", Assert.Single(l_skills).Name);
        Assert.Equal(9, Assert.Single(l_scenaries).Id);
        // Any other status gives an empty list. Assert.Empty would fail on null, so this also
        // proves the result is not null.
        Assert.Empty(XMLRequestResponsesParser.XMLGetSkillsDataParse("{\"Status\":2}"));
        Assert.Empty(XMLRequestResponsesParser.XMLGetScenariesDataParse("{\"Status\":2}"));
    }

    [Fact]
    public void ExercisesStatusSendsTheTokenAndKeepsOnlyStatusOne()
    {
        // This request is XML rather than JSON: an XML declaration, then the token inside
        // GetExercisesStatus.
        string l_xml = XMLRequestResponsesParser.XMLGetExercisesStatusResultSend("abc");
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", l_xml);
        Assert.Contains("<GetExercisesStatus><Token>abc</Token></GetExercisesStatus>", l_xml);
        // Only Ids whose Status is 1 are kept, so 3 stays and 4 is dropped.
        List<int> l_ids = XMLRequestResponsesParser.XMLGetExercisesStatusResultParse("<List>"
            + "<ExerciseStatus><Id>3</Id><Status>1</Status></ExerciseStatus>"
            + "<ExerciseStatus><Id>4</Id><Status>0</Status></ExerciseStatus></List>");
        Assert.Equal(new[] { 3 }, l_ids);
    }

    [Fact]
    public void BestScenaryResultsParseGivesTheActivityData()
    {
        // The empty A, B and C elements between BestScore and Scores do not disturb the parse. The
        // result's single entry carries its SActivityData as Value.
        SActivityData l_data = Assert.Single(XMLRequestResponsesParser.XMLGetBestScenaryResultsParse("<Results><ExerciseResult>"
            + "<Id>9</Id><BestScore>850</BestScore><A/><B/><C/><Scores>"
            + "<SkillScore><Id>1</Id><Score>70</Score></SkillScore><SkillScore><Id>7</Id><Score>40</Score></SkillScore>"
            + "</Scores></ExerciseResult></Results>")).Value;
        // Id 9 maps to Decathlon, and BestScore stays as the text "850".
        Assert.Equal(EActivityCode.Decathlon, l_data._code);
        Assert.Equal("850", l_data._bestScore);
        // Skill Id 1 fills tracking and Id 7 fills farsight. Stability is absent and stays 0.
        Assert.Equal((70, 0, 40), (l_data._trackingScore, l_data._stabilityScore, l_data._farsightScore));
    }

    [Fact]
    public void BestSkillResultsParseGivesEightValues()
    {
        List<int> l_values = XMLRequestResponsesParser.XMLGetBestSkillResultsParse("<R>"
            + "<SkillScore><Id>2</Id><Score>45</Score></SkillScore><SkillScore><Id>7</Id><Score>90</Score></SkillScore></R>");
        // Eight slots: index 0 is 0, each Id's score goes to the index equal to its Id, and absent
        // Ids get -1.
        Assert.Equal(new[] { 0, -1, 45, -1, -1, -1, -1, 90 }, l_values);
    }

    [Fact]
    public void LoginParseGivesTheTokenOrTheMessage()
    {
        Dictionary<string, string> l_ok = XMLRequestResponsesParser.XMLUserLoginMsgParse("{\"Status\":0,\"Token\":\"tk\"}", out string l_token);
        Assert.Equal(("0", "tk"), (l_ok["Status"], l_token));
        // On failure the token is an empty string, not null, and Message is reported under
        // "Description".
        Dictionary<string, string> l_failed = XMLRequestResponsesParser.XMLUserLoginMsgParse("{\"Status\":4,\"Message\":\"Wrong password\"}", out l_token);
        Assert.Equal(("4", "Wrong password", ""), (l_failed["Status"], l_failed["Description"], l_token));
    }

    [Fact]
    public void UserDataResponseFillsOnlyOnStatusZero()
    {
        // The dictionary is filled in advance to show that a failed answer leaves existing entries
        // untouched. On success, entries are added or overwritten by field name.
        Dictionary<string, string> l_data = new Dictionary<string, string> { ["FirstName"] = "Old" };
        Assert.Equal(3, XMLRequestResponsesParser.XMLGetUserDataResponse("{\"Status\":3,\"Message\":\"Expired\"}", l_data));
        Assert.Equal("Old", Assert.Single(l_data).Value);
        XMLRequestResponsesParser.XMLGetUserDataResponse("{\"Status\":0,\"UserInfo\":{\"FirstName\":\"Ana\",\"Profession\":\"Surgeon\"}}", l_data);
        Assert.Equal(("Ana", "Surgeon"), (l_data["FirstName"], l_data["Profession"]));
    }

    [Fact]
    public void ClaimCodeParseGivesSuccessOrTheErrorMessage()
    {
        // Code 0 gives the fixed "CODE CLAIMED!" description. Any other code copies the Message's
        // Id and Description.
        Assert.Equal("CODE CLAIMED!", XMLRequestResponsesParser.XMLClaimCodeRequestMsgParse("<R><Status><Code>0</Code></Status></R>")["Description"]);
        Dictionary<string, string> l_error = XMLRequestResponsesParser.XMLClaimCodeRequestMsgParse(
            "<R><Status><Code>5</Code></Status><Message><Id>12</Id><Type>E</Type><Description>Bad code</Description></Message></R>");
        Assert.Equal(("5", "12", "Bad code"), (l_error["Status"], l_error["Id"], l_error["Description"]));
    }

    [Fact]
    public void ParseDateIsSortableAnd24Hour()
    {
        // The format is year-month-day with a 24-hour clock, so 1 pm prints as 13.
        Assert.Equal("2000-01-02 13:04:05", XMLRequestResponsesParser.ParseDate(new DateTime(2000, 1, 2, 13, 4, 5)));
        CultureInfo l_culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        // The expected text keeps ":" even under a culture whose time separator is ".", so
        // ParseDate does not follow the current culture.
        l_culture.DateTimeFormat.TimeSeparator = ".";
        CultureInfo l_previous = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = l_culture;
        try
        {
            Assert.Equal("2000-01-02 13:04:05", XMLRequestResponsesParser.ParseDate(new DateTime(2000, 1, 2, 13, 4, 5)));
        }
        finally
        {
            CultureInfo.CurrentCulture = l_previous;
        }
    }
}
