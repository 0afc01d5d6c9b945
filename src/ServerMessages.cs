/// <summary>
/// The sign-in answer: Status 0 and the token on success, else the Message.
/// </summary>
[System.Serializable]
public class AuthResponse
{
    /// <summary>
    /// XMLUserLoginMsgParse gives this status as the string "0". On failure it copies Message under
    /// the "Description" key and hands back an empty token.
    /// </summary>
    public int Status;
    public string Message;
    public string Token;
}

/// <summary>
/// The user data answer: Status 0 and the UserInfo on success, else the Message.
/// </summary>
[System.Serializable]
public class UserDataResponse
{
    public int Status;
    public string Message;
    /// <summary>
    /// XMLGetUserDataResponse copies these fields into the caller's dictionary only on Status 0.
    /// Any other status is returned as an int, and the dictionary is left as it was.
    /// </summary>
    public UserInfo UserInfo;
}

[System.Serializable]
public class UserInfo
{
    /// <summary>
    /// The field names are the dictionary keys the user-data parser fills, such as "FirstName" and
    /// "Profession".
    /// </summary>
    public string FirstName;
    public string LastName;
    public string Email;
    public string WorkPlace;
    public string BornDate;
    public string Profession;
}

[System.Serializable]
public class UserDataRequest
{
    public string Token;

    /// <summary>
    /// XMLGetUserDataSend builds its request from the token alone, and the output carries it as
    /// "Token".
    /// </summary>
    public UserDataRequest(string token)
    {
        Token = token;
    }//UserDataRequest()
}

[System.Serializable]
public class LoginRequest
{
    /// <summary>
    /// The request builders write each field under its own name as the JSON key, so renaming a
    /// field changes the text sent.
    /// </summary>
    public string Email;
    public string Password;
}

[System.Serializable]
public class RecoverPasswordRequest
{
    public string Email;
}

[System.Serializable]
public class RegisterAccountRequest
{
    public string FirstName;
    public string LastName;
    public string Email;
    public string Password;
    public string WorkPlace;
    public string BornDate;
    public string Profession;
}

[System.Serializable]
public class UpdateUserInfoRequest
{
    public string Token;
    public string FirstName;
    public string LastName;
    public string WorkPlace;
    public string BornDate;
    public string Profession;
}

/// <summary>
/// The fields are written in declaration order. The submit test expects "ExerciseId":9 to be
/// followed directly by "Score":850.
/// </summary>
[System.Serializable]
public class ScenaryResultRequest
{
    public string Token;
    public int ExerciseId;
    public int Score;
    /// <summary>
    /// The date is held as text rather than as a DateTime.
    /// </summary>
    public string Date;
}

/// <summary>
/// These four token-only requests each have their own builder, and every builder writes "Token".
/// </summary>
[System.Serializable]
public class RaceInformationRequest
{
    public string Token;
}

[System.Serializable]
public class GlobalRankingRequest
{
    public string Token;
}

[System.Serializable]
public class PersonalRankingRequest
{
    public string Token;
}

[System.Serializable]
public class RaceDataRequest
{
    public string Token;
}
