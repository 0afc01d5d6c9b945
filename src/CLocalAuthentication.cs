using System;
using UnityEngine;

/// <summary>
/// The sign-in screen's panels and their animations.
/// </summary>
public class CLocalAuthentication : MonoBehaviour
{
    public RectTransform _overallPanel;

    /// <summary>
    /// Scales the overall panel in from zero over half a second, then calls _onEnd.
    /// </summary>
    public void OverallAnimationIn(Action _onEnd)
    {
        StartCoroutine(CCodeAnimations.LerpScale(_onEnd, _overallPanel, Vector3.zero, Vector3.one, 0.5f, 0));
    }//OverallAnimationIn()
}
