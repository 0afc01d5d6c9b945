using System;

/// <summary>
/// Events that scripts raise and others listen to.
/// </summary>
public static class CDelegates
{
    /// <summary>
    /// Raised with the animation's code when an animation ends. Starts empty so that raising it
    /// with no listener does not throw.
    /// </summary>
    public static Action<string> OnAnimationEnd = delegate { };
}
