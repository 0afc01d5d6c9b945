using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the user, the scenario list and the best scenario.
/// </summary>
public class CPersistence : MonoBehaviour
{
    private static CPersistence _instance;

    public SUser              _user;
    public List<SScenary>     _scenaryList;
    public SScenary           _bestScenary;

    CPersistence() {
        
    }//CPersistence()

    /// <summary>
    /// Creates the instance, with an empty scenario list, on the first call; later calls return
    /// that same one.
    /// </summary>
    public static CPersistence GetInstance() {
        if(_instance == null) {
            _instance = new GameObject("CPersistence").AddComponent<CPersistence>();
            _instance._scenaryList = new List<SScenary>();
        }
        return _instance;
    }//GetInstance()

    /*
     * GetAbsoluteBestScenary 
     * DESC: Find from local persistence (by the moment) if there is an exercise who will triger the Dr title certification
     *
     */
    public void GetAbsoluteBestScenary(string _urlRequest) {
        //---------- LOCAL REQUEST -------------
        if (_urlRequest == GameConstants.LOCAL_REQUEST_CODE) {

            // Keeps the first scenario with the highest average, since only a strictly greater
            // value replaces it.
            _bestScenary = null;
            for(int i = 0; i < _scenaryList.Count; i++) {
                if (_bestScenary == null) {
                    _bestScenary = _scenaryList[i];
                }
                else if (_bestScenary._overallPromedy < _scenaryList[i]._overallPromedy) {
                    _bestScenary = _scenaryList[i];
                }
            }
        }
        //---------- SERVER REQUEST -------------
        else {
            
        }//if/else
    }//GetAbsoluteBestScenary

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool GetUserData(string _urlRequest, string _email, string _password) {
        bool l_result = false;


        return l_result;
    }//GetUserData()

    public void UpdateUserData(string _urlRequest)
    {

    }//UpdateUserData()

    /// <summary>
    /// Sends a GET to _urlRequest; WWWRequester._result holds whether it succeeded once this ends.
    /// </summary>
    public IEnumerator CheckIfConnectionAvailable(string _urlRequest)
    {
        yield return new WWWRequester().SendRequest(_urlRequest);
    }
}
