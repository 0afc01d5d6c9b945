/*
 * Holds one exercise result's six skill scores and their mean. The full constructor sets the id to
 * -1 and averages into _overallPromedy only the scores of 100 or less. The other constructor sets
 * only the id.
 */
using System.Collections.Generic;

[System.Serializable]
public class SScenary
{
    public int      _id;
    public int      _userId;
    public byte     _agility;
    public byte     _steadiness;
    public byte     _tracking;
    public byte     _controlOfHorizont;
    public byte     _periscoping;
    public byte     _telescoping;
    public byte     _overallPromedy;
    public string   _date;
    public int      _versionNumber;

    public SScenary(string _urlRequest, int userId, byte agility, byte steadiness, byte tracking, byte controlOfHorizont, byte periscoping, byte telescoping)
    {
        _id = -1;
        _userId = userId;
        _agility = agility;
        _steadiness = steadiness;
        _tracking = tracking;
        _controlOfHorizont = controlOfHorizont;
        _periscoping = periscoping;
        _telescoping = telescoping;

        List<int> l_values = new List<int>();
        AddValue(ref l_values, _agility);
        AddValue(ref l_values, _steadiness);
        AddValue(ref l_values, _tracking);
        AddValue(ref l_values, _controlOfHorizont);
        AddValue(ref l_values, _periscoping);
        AddValue(ref l_values, _telescoping);
        _overallPromedy = GetPromedy(l_values);
        _versionNumber = 0;
    }//SScenary()

    /// <summary>
    /// A scenario that carries only its id.
    /// </summary>
    public SScenary(string _urlRequest, int _id)
    {
        this._id = _id;

    }//SScenary()

    private void AddValue(ref List<int> _list, byte _value)
    {
        // Values above 100 are left out of the mean rather than clamped.
        if (_value <= 100)
        {
            _list.Add(_value);
        }
    }//AddValue()

    private byte GetPromedy(List<int> _list)
    {
        int l_sum = 0;
        // If every score is above 100 the list is empty, and the mean is 0 instead of a division
        // by zero.
        if (_list.Count == 0)
        {
            return 0;
        }
        for (int i = 0; i < _list.Count; i++)
        {
            l_sum += _list[i];
        }
        // Integer division truncates: scores 50, 51 and 100 give 201 / 3 = 67. The result fits a
        // byte because each counted value is at most 100.
        return (byte)(l_sum / _list.Count);
    }//GetPromedy()
}
