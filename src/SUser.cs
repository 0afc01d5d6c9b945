/// <summary>
/// Local user record. _id stays -1 until a server id is assigned.
/// </summary>
[System.Serializable]
public class SUser
{
    public int      _id;
    public string   _name;
    public string   _email;
    public string   _password;
    public string   _date;
    public string   _profession;
    public string   _institution;

    /// <summary>
    /// The _urlRequest argument is accepted but never read. _date is left unset.
    /// </summary>
    public SUser(string _urlRequest, string email, string password, string name = "Anonimous", string profession = "", string institution = "")
    {
        _id = -1;
        _email = email;
        _password = password;
        _name = name;
        _profession = profession;
        _institution = institution;
    }//SUser()

    /// <summary>
    /// Leaves every field but _id at its default; _id is -1 as in the other constructor.
    /// </summary>
    public SUser(string _urlRequest)
    {
        _id = -1;

    }//SUser()

    public void UpdateUserInfo(string _urlRequest)
    {

    }//UpdateUserInfo()
}
