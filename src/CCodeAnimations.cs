using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Animations written in code, run as coroutines.
/// </summary>
public static class CCodeAnimations
{
    /// <summary>
    /// Waits _delay seconds, scales _target from _from to _to over _time seconds, ends exactly at
    /// _to, then calls _onEnd.
    /// </summary>
    public static IEnumerator LerpScale(Action _onEnd, Transform _target, Vector3 _from, Vector3 _to, float _time, float _delay)
    {
        if (_delay > 0)
        {
            yield return new WaitForSeconds(_delay);
        }
        for (float l_elapsed = 0; l_elapsed < _time; l_elapsed += Time.deltaTime)
        {
            _target.localScale = Vector3.Lerp(_from, _to, l_elapsed / _time);
            yield return null;
        }
        _target.localScale = _to;
        _onEnd();
    }//LerpScale()
}
