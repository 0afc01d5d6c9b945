/*
 * Runs a GET request as a coroutine and records in the static _result whether it finished without
 * an error. Every instance shares _result, so overlapping requests overwrite it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WWWRequester
{
    public static bool _result = false;
    //--------------------------------------------------------------------
    public WWWRequester() {

    }//WWWRequester()

    //--------------------------------------------------------------------
    public IEnumerator SendRequest(string _urlRequest)
    {
        WWW request = new WWW(_urlRequest);

        yield return request;

        _result = string.IsNullOrEmpty(request.error);
        if(!_result)
            Debug.Log("Request error " + request.error);
        request.Dispose();
    }//IEnumerator SendRequest()
}
