/*
 * Builds request bodies and reads server responses. Most senders serialize request objects with
 * JsonUtility, and the JSON parsers check a Status field where 0 means success. The older calls
 * write small XML documents through StringWriterWithEncoding, so the declaration names UTF-8. They
 * read XML replies with XmlDocument or XmlReader, finding children by fixed position rather than
 * by name. Every method is static and keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class XMLRequestResponsesParser : MonoBehaviour
{
    /// <summary>
    /// Maps exercise names to fixed index numbers, which are not contiguous.
    /// </summary>
    private static Dictionary<string, int> NExerciseIndexes = new Dictionary<string, int>() {
            { "Season1",    0},
            { "Season2",    1},
            { "Feedback",   2},
            { "NSkills",    8},
            { "Decathlon",  9},
            { "Pentathlon", 10},
            { "Latitude",   11},
            { "LYesOrNo",   12},
    };

    /// <summary>
    /// The input is parsed as JSON. A nonzero Status is logged and turned into an empty list rather
    /// than an exception.
    /// </summary>
    public static List<SSkillData> XMLGetSkillsDataParse(string _xml)
    {
        SkillsDataList l_resultadoBusqueda = JsonUtility.FromJson<SkillsDataList>(_xml);

        if (l_resultadoBusqueda.Status != 0)
        {
            Debug.Log("XMLGetSkillsDataParse error " + l_resultadoBusqueda.Status);
            return new List<SSkillData>();
        }

        return l_resultadoBusqueda.SkillsData;
    }//XMLGetSkillsDataParse()

    /// <summary>
    /// Follows the same pattern as the skills parser: JSON input, an empty list on a nonzero
    /// Status, otherwise ExercisesData.
    /// </summary>
    public static List<SScenaryData> XMLGetScenariesDataParse(string _xml)
    {
        ScenariesDataList l_resultadoBusqueda = JsonUtility.FromJson<ScenariesDataList>(_xml);

        if (l_resultadoBusqueda.Status != 0)
        {
            Debug.Log("XMLGetScenariesDataParse error " + l_resultadoBusqueda.Status);
            return new List<SScenaryData>();
        }

        return l_resultadoBusqueda.ExercisesData;
    }//XMLGetScenariesDataParse()

    /// <summary>
    /// Writes an XML declaration and a GetExercisesStatus root that holds a single Token element.
    /// </summary>
    public static string XMLGetExercisesStatusResultSend(string _token)
    {
        StringWriterWithEncoding l_sw = new StringWriterWithEncoding();
        XmlWriter l_xmlMsg = XmlWriter.Create(l_sw);

        l_xmlMsg.WriteStartDocument();
        l_xmlMsg.WriteStartElement("GetExercisesStatus");

        l_xmlMsg.WriteElementString("Token", _token);

        l_xmlMsg.WriteEndElement();
        l_xmlMsg.WriteEndDocument();
        // XmlWriter buffers its output, so it must be flushed before the string is read, or the
        // text could be cut short.
        l_xmlMsg.Flush();
        l_sw.Close();

        // A closed StringWriter still keeps its text, so ToString returns the full document.
        return l_sw.ToString();
    }//XMLGetExercisesStatusResultSend

    /// <summary>
    /// Same steps as XMLGetExercisesStatusResultSend, with a GetBestExercisesResults root.
    /// </summary>
    public static string XMLGetBestScenaryResultsSend(string _token)
    {
        StringWriterWithEncoding l_sw = new StringWriterWithEncoding();
        XmlWriter l_xmlMsg = XmlWriter.Create(l_sw);

        l_xmlMsg.WriteStartDocument();
        l_xmlMsg.WriteStartElement("GetBestExercisesResults");

        l_xmlMsg.WriteElementString("Token", _token);

        l_xmlMsg.WriteEndElement();
        l_xmlMsg.WriteEndDocument();
        l_xmlMsg.Flush();
        l_sw.Close();

        return l_sw.ToString();
    }//XMLGetBestScenaryResultsSend()

    /// <summary>
    /// Same steps as XMLGetExercisesStatusResultSend, with a GetBestSkillsResults root.
    /// </summary>
    public static string XMLGetBestSkillResultsSend(string _token)
    {
        StringWriterWithEncoding l_sw = new StringWriterWithEncoding();
        XmlWriter l_xmlMsg = XmlWriter.Create(l_sw);

        l_xmlMsg.WriteStartDocument();
        l_xmlMsg.WriteStartElement("GetBestSkillsResults");

        l_xmlMsg.WriteElementString("Token", _token);

        l_xmlMsg.WriteEndElement();
        l_xmlMsg.WriteEndDocument();
        l_xmlMsg.Flush();
        l_sw.Close();

        return l_sw.ToString();
    }//XMLGetBestSkillResultsSend()

    /// <summary>
    /// Returns eight entries. Index 0 is a fixed 0, and indexes 1 to 7 hold the best score for
    /// skill ids 1 to 7, or -1 when the reply has no SkillScore for that id.
    /// </summary>
    public static List<int> XMLGetBestSkillResultsParse(string _xml)
    {
        List<int> l_values = new List<int>();

        XmlDocument l_xmlDoc = new XmlDocument();
        // A null resolver stops LoadXml from fetching external DTDs or entities.
        l_xmlDoc.XmlResolver = null;
        l_xmlDoc.LoadXml(_xml);

        /*
            Scenary  0
            TrackingSkill 1
            VerticalDriveSkill 2
            StabilitySkill 3
            AgilitySkill 4
            PeriscopingSkill 5
            TelescopingSkill 6
            FarsightSkill 7
        */

        XmlNodeList l_searchResult = l_xmlDoc.GetElementsByTagName("SkillScore");

        int l_trackingValue = -1;
        int l_verticalDriveValue = -1;
        int l_stabilityValue = -1;
        int l_agilityValue = -1;
        int l_periscopingValue = -1;
        int l_telescopingValue = -1;
        int l_farsightValue = -1;


        foreach (XmlNode node in l_searchResult)
        {
            // Children are read by position, so each SkillScore must have its id first and its
            // score second.
            XmlNode l_idskill = node.ChildNodes[0];
            Debug.Log("Skill ID: " + l_idskill.InnerText);
            XmlNode l_scorevalue = node.ChildNodes[1];
            Debug.Log("Score: " + l_scorevalue.InnerText);


            // int.Parse throws on a score that is not a whole number, which ends the whole parse.
            int l_valueBestScore = int.Parse(l_scorevalue.InnerText);

            // Ids outside 1 to 7 are ignored; if an id appears twice, the last score read wins.
            switch (l_idskill.InnerText)
            {
                case "1":
                    l_trackingValue = l_valueBestScore;
                    break;
                case "2":
                    l_verticalDriveValue = l_valueBestScore;
                    break;
                case "3":
                    l_stabilityValue = l_valueBestScore;
                    break;
                case "4":
                    l_agilityValue = l_valueBestScore;
                    break;
                case "5":
                    l_periscopingValue = l_valueBestScore;
                    break;
                case "6":
                    l_telescopingValue = l_valueBestScore;
                    break;
                case "7":
                    l_farsightValue = l_valueBestScore;
                    break;
            }
        }//foreach()
        // The leading 0 keeps skill id n at list index n.
        l_values.Add(0);
        l_values.Add(l_trackingValue);
        l_values.Add(l_verticalDriveValue);
        l_values.Add(l_stabilityValue);
        l_values.Add(l_agilityValue);
        l_values.Add(l_periscopingValue);
        l_values.Add(l_telescopingValue);
        l_values.Add(l_farsightValue);

        return l_values;
    }//XMLGetBestSkillResultsParse()

    /// <summary>
    /// Uses a 24-hour, sortable format, for example 2000-01-02 13:04:05, whatever the device's culture.
    /// The DateTime's kind is not converted.
    /// </summary>
    public static string ParseDate(DateTime _date)
    {
        string l_fecha = _date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        Debug.Log(l_fecha);
        return l_fecha;
    }//ParseDate

    /// <summary>
    /// Like the other JSON senders, these hand the request object straight to JsonUtility, which
    /// writes only its public and SerializeField fields.
    /// </summary>
    public static string XMLRaceInformationRequest(RaceInformationRequest request)
    {
        return JsonUtility.ToJson(request);
    }

    public static string XMLGlobalRankingRequest(GlobalRankingRequest request)
    {
        return JsonUtility.ToJson(request);
    }

    public static string XMLPersonalRankingRequest(PersonalRankingRequest request)
    {
        return JsonUtility.ToJson(request);
    }

    public static string XMLRaceDataRequest(RaceDataRequest request)
    {
        return JsonUtility.ToJson(request);
    }

    public static string XMLSubmitScenaryResultsSend(ScenaryResultRequest results)
    {
        return JsonUtility.ToJson(results);
    }//XMLSubmitScenaryResultsSend()

    /// <summary>
    /// Builds one SActivityData per ExerciseResult, keyed by its activity code. If a later result
    /// has a code already in the map, it is dropped, so the first one wins.
    /// </summary>
    public static Dictionary<EActivityCode, SActivityData> XMLGetBestScenaryResultsParse(string _xml)
    {
        Dictionary<EActivityCode, SActivityData> l_dataReturn = new Dictionary<EActivityCode, SActivityData>();

        XmlDocument l_xmlDoc = new XmlDocument();
        l_xmlDoc.XmlResolver = null;
        l_xmlDoc.LoadXml(_xml);

        XmlNodeList l_searchResult = l_xmlDoc.GetElementsByTagName("ExerciseResult");
        foreach (XmlNode node in l_searchResult)
        {
            // Positions are fixed: child 0 is the activity id, child 1 the best score text and
            // child 5 the Scores element; children 2 to 4 are not read.
            XmlNode l_idActivity = node.ChildNodes[0];
            Debug.Log("Exercise ID:" + l_idActivity.InnerText);
            XmlNode l_bestscoreReached = node.ChildNodes[1];
            Debug.Log(l_bestscoreReached.InnerText);

            XmlNode l_scores = node.ChildNodes[5];
            int trackScore = 0;
            int verticalDriveScore = 0;
            int stabilityScore = 0;
            int agilityScore = 0;
            int periscopingScore = 0;
            int telescopingScore = 0;
            int farsightScore = 0;

            // The skill id starts at 1 and carries over between entries. An entry whose first
            // child is not Id reuses the previous id, so its score overwrites that skill.
            int l_idSkill = 1;

            // If child 5 is not named Scores, every skill score stays 0.
            if (l_scores.Name == "Scores")
            {
                XmlNodeList l_skillScores = l_scores.ChildNodes;
                foreach (XmlNode l_skillScore in l_skillScores)
                {
                    XmlNode l_skillId = l_skillScore.ChildNodes[0];
                    if (l_skillId.Name == "Id")
                    {
                        Debug.Log("Skill ID:" + l_skillId.InnerText);
                        l_idSkill = int.Parse(l_skillId.InnerText);
                    }

                    XmlNode l_skillValue = l_skillScore.ChildNodes[1];
                    if (l_skillValue.Name == "Score")
                    {
                        Debug.Log("Score:" + l_skillValue.InnerText);
                        int l_valueSkillScore = int.Parse(l_skillValue.InnerText);
                        // Ids outside 1 to 7 leave every score unchanged.
                        switch (l_idSkill)
                        {
                            case 1:
                                trackScore = l_valueSkillScore;
                                break;
                            case 2:
                                verticalDriveScore = l_valueSkillScore;
                                break;
                            case 3:
                                stabilityScore = l_valueSkillScore;
                                break;
                            case 4:
                                agilityScore = l_valueSkillScore;
                                break;
                            case 5:
                                periscopingScore = l_valueSkillScore;
                                break;
                            case 6:
                                telescopingScore = l_valueSkillScore;
                                break;
                            case 7:
                                farsightScore = l_valueSkillScore;
                                break;
                        }//switch(l_idSkill)
                    }//if(SkillValue.Name == "Score")
                }//foreach(XmlNode l_skillScore in l_skillScores)
            }//if(l_scores.Name == "Scores")


            // The activity id text is parsed and cast to EActivityCode; any integer is accepted,
            // even one with no named member. The best score is passed on as raw text.
            SActivityData l_data = new SActivityData((EActivityCode)int.Parse(l_idActivity.InnerText), l_bestscoreReached.InnerText, trackScore, verticalDriveScore, stabilityScore, agilityScore, periscopingScore, telescopingScore, farsightScore);

            if (!l_dataReturn.ContainsKey(l_data._code))
            {
                l_dataReturn.Add(l_data._code, l_data);
            }
        }
        return l_dataReturn;
    }//XMLGetBestScenaryResultsParse()

    public static string XMLUserRegisterSend(RegisterAccountRequest accountInfo)
    {
        return JsonUtility.ToJson(accountInfo);
    }//XMLUserRegisterSend()

    public static string XMLUpdateUserDataSend(UpdateUserInfoRequest ueReq)
    {
        return JsonUtility.ToJson(ueReq);
    }//XMLUpdateUserDataSend()

    public static string XMLUserLoginSend(LoginRequest loginReq)
    {
        return JsonUtility.ToJson(loginReq);
    }//XMLUserLoginSend()

    /// <summary>
    /// Reads a JSON AuthResponse into a string map, and Status is always set. On success,
    /// Description is a fixed message and token gets result.Token. Otherwise token is empty, Id and
    /// Type are "0", and Description carries the server's message.
    /// </summary>
    public static Dictionary<string, string> XMLUserLoginMsgParse(string _responseText, out string token)
    {
        AuthResponse result = JsonUtility.FromJson<AuthResponse>(_responseText);
        Dictionary<string, string> l_parsedData = new Dictionary<string, string>();
        string l_statusValue = result.Status.ToString();
        Debug.Log("STATUS:" + l_statusValue);
        l_parsedData["Status"] = l_statusValue;
        // Status is compared as its text, so only an integer Status of exactly 0 counts as
        // success.
        if (l_statusValue != "0")
        {
            token = string.Empty;
            l_parsedData["Id"] = "0";
            l_parsedData["Type"] = "0";
            l_parsedData["Description"] = result.Message;
        }
        else
        {
            l_parsedData["Description"] = "Login successfully";
            token = result.Token;
        }
        return l_parsedData;
    }//XMLUserLoginMsgParse()

    public static string XMLUserRecoveryPasswordSend(RecoverPasswordRequest rpr)
    {
        return JsonUtility.ToJson(rpr);
    }//XMLUserRecoveryPasswordSend()

    /// <summary>
    /// Wraps the token in a UserDataRequest and serializes it as JSON.
    /// </summary>
    public static string XMLGetUserDataSend(string _token)
    {
        return JsonUtility.ToJson(new UserDataRequest(_token));

    }//XMLGetUserDataSend()

    /// <summary>
    /// Only when Status is 0 does it copy the six profile fields into the caller's dictionary,
    /// overwriting keys already there. On any other status the dictionary is left as it was, and
    /// the status is still returned.
    /// </summary>
    public static int XMLGetUserDataResponse(string _xml, Dictionary<string, string> _responseData)
    {
        Debug.Log(_xml);
        UserDataResponse result = JsonUtility.FromJson<UserDataResponse>(_xml);
        if (result.Status == 0)
        {
            _responseData["FirstName"] = result.UserInfo.FirstName;
            _responseData["LastName"] = result.UserInfo.LastName;
            _responseData["Email"] = result.UserInfo.Email;
            _responseData["WorkPlace"] = result.UserInfo.WorkPlace;
            _responseData["BornDate"] = result.UserInfo.BornDate;
            _responseData["Profession"] = result.UserInfo.Profession;

        }
        else
        {
            Debug.Log("XMLGetUserDataResponse error " + result.Status + '\n' + result.Message);
        }
        return result.Status;
    }//XMLGetUserDataResponse


    /// <summary>
    /// Returns, in document order and with repeats kept, the ids of ExerciseStatus entries whose
    /// second value is 1.
    /// </summary>
    public static List<int> XMLGetExercisesStatusResultParse(string _xml)
    {
        List<int> l_exerciseIds = new List<int>();

        XmlReader l_xmlReader = XmlReader.Create(new StringReader(_xml));

        while (l_xmlReader.Read())
        {
            if (l_xmlReader.IsStartElement("ExerciseStatus"))
            {
                // These fixed Read steps assume an exact node sequence with nothing between
                // elements: start tag, id text, end tag, next start tag, its text. Any extra node,
                // such as whitespace, moves the reader so that int.Parse reads the wrong node.
                l_xmlReader.Read(); //Move to the next node.
                l_xmlReader.Read();

                int l_idValue = int.Parse(l_xmlReader.Value);
                l_xmlReader.Read();

                l_xmlReader.Read();
                l_xmlReader.Read();


                int l_deviceStatus = int.Parse(l_xmlReader.Value);
                // Any value other than 1 leaves the exercise out.
                if (l_deviceStatus == 1)
                {
                    l_exerciseIds.Add(l_idValue);
                }
            }
        }
        return l_exerciseIds;
    }//XMLGetExercisesStatusResultParse

    /// <summary>
    /// Same XML steps as the other senders, with a Code element after Token under a
    /// ClaimSimulateExerciseCode root.
    /// </summary>
    public static string XMLClaimSimulateCodeRequestSend(string _token, string _codeToClaim)
    {
        StringWriterWithEncoding l_sw = new StringWriterWithEncoding();
        XmlWriter l_xmlMsg = XmlWriter.Create(l_sw);

        l_xmlMsg.WriteStartDocument();
        l_xmlMsg.WriteStartElement("ClaimSimulateExerciseCode");

        l_xmlMsg.WriteElementString("Token", _token);
        l_xmlMsg.WriteElementString("Code", _codeToClaim);

        l_xmlMsg.WriteEndElement();
        l_xmlMsg.WriteEndDocument();
        l_xmlMsg.Flush();
        l_sw.Close();

        return l_sw.ToString();
    }//XMLClaimSimulateCodeRequestSend()

    /// <summary>
    /// Takes the first child of each Status element as the status. "0" gives a fixed success text;
    /// any other value copies the id, type and description from the first three children of each
    /// Message element.
    /// </summary>
    public static Dictionary<string, string> XMLClaimCodeRequestMsgParse(string _responseText)
    {
        Dictionary<string, string> l_parsedData = new Dictionary<string, string>();
        XmlDocument l_xmlDoc = new XmlDocument();
        l_xmlDoc.XmlResolver = null;
        l_xmlDoc.LoadXml(_responseText);
        XmlNodeList l_statusInfo = l_xmlDoc.GetElementsByTagName("Status");

        // With no Status element the map comes back empty; with several Status or Message
        // elements, the last one read wins.
        foreach (XmlNode node in l_statusInfo)
        {
            XmlNode l_statusNode = node.ChildNodes[0];
            string l_statusValue = l_statusNode.InnerText;
            Debug.Log("STATUS:" + l_statusValue);
            l_parsedData["Status"] = l_statusValue;
            if (l_parsedData["Status"] == "0")
            {
                l_parsedData["Description"] = "CODE CLAIMED!";
            }
            else
            {
                XmlNodeList l_searchError = l_xmlDoc.GetElementsByTagName("Message");
                foreach (XmlNode node2 in l_searchError)
                {
                    XmlNode l_idError = node2.ChildNodes[0];
                    XmlNode l_typeError = node2.ChildNodes[1];
                    XmlNode l_descriptionError = node2.ChildNodes[2];

                    l_parsedData["Id"] = l_idError.InnerText;
                    l_parsedData["Type"] = l_typeError.InnerText;
                    l_parsedData["Description"] = l_descriptionError.InnerText;
                }
            }
        }
        return l_parsedData;
    }//XMLClaimCodeRequestMsgParse()

    /// <summary>
    /// Same logic as XMLClaimCodeRequestMsgParse; only the success description differs.
    /// </summary>
    public static Dictionary<string, string> XMLGetExercisesStatusRequestMsgParse(string _responseText)
    {
        Dictionary<string, string> l_parsedData = new Dictionary<string, string>();
        XmlDocument l_xmlDoc = new XmlDocument();
        l_xmlDoc.XmlResolver = null;
        l_xmlDoc.LoadXml(_responseText);
        XmlNodeList l_statusInfo = l_xmlDoc.GetElementsByTagName("Status");

        foreach (XmlNode node in l_statusInfo)
        {
            XmlNode l_statusNode = node.ChildNodes[0];
            string l_statusValue = l_statusNode.InnerText;
            Debug.Log("STATUS:" + l_statusValue);
            l_parsedData["Status"] = l_statusValue;
            if (l_parsedData["Status"] == "0")
            {
                l_parsedData["Description"] = "RESULTS RECEIVED";
            }
            else
            {
                XmlNodeList l_searchError = l_xmlDoc.GetElementsByTagName("Message");
                foreach (XmlNode node2 in l_searchError)
                {
                    XmlNode l_idError = node2.ChildNodes[0];
                    XmlNode l_typeError = node2.ChildNodes[1];
                    XmlNode l_descriptionError = node2.ChildNodes[2];

                    l_parsedData["Id"] = l_idError.InnerText;
                    l_parsedData["Type"] = l_typeError.InnerText;
                    l_parsedData["Description"] = l_descriptionError.InnerText;
                }
            }
        }
        return l_parsedData;
    }//XMLGetExercisesStatusRequestMsgParse()
}//class XMLRequestResponsesParser

/// <summary>
/// A StringWriter whose Encoding reports UTF-8 by default, or a given encoding. An XmlWriter over
/// it declares that encoding instead of the UTF-16 a plain StringWriter reports.
/// </summary>
public class StringWriterWithEncoding : StringWriter
{

    private readonly Encoding _encoding = Encoding.UTF8;


    public StringWriterWithEncoding()
    {
    }


    public StringWriterWithEncoding(IFormatProvider formatProvider)
        : base(formatProvider)
    {
    }


    public StringWriterWithEncoding(StringBuilder sb)
        : base(sb)
    {
    }


    public StringWriterWithEncoding(StringBuilder sb,
        IFormatProvider formatProvider)
        : base(sb, formatProvider)
    {
    }


    /// <summary>
    /// A null encoding here falls back to StringWriter's own encoding through the getter below.
    /// </summary>
    public StringWriterWithEncoding(Encoding encoding)
    {
        this._encoding = encoding;
    }


    public StringWriterWithEncoding(IFormatProvider formatProvider,
        Encoding encoding)
        : base(formatProvider)
    {
        this._encoding = encoding;
    }


    public StringWriterWithEncoding(StringBuilder sb, Encoding encoding)
        : base(sb)
    {
        this._encoding = encoding;
    }


    public StringWriterWithEncoding(StringBuilder sb,
        IFormatProvider formatProvider, Encoding encoding)
        : base(sb, formatProvider)
    {
        this._encoding = encoding;
    }


    public override Encoding Encoding
    {
        get
        {
            return this._encoding == null ? base.Encoding : this._encoding;
        }
    }

}//StringWriterWithEncoding
