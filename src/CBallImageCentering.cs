/*
 * Forwards an animation-end event, tagged with its configured code, to CDelegates.OnAnimationEnd.
 */
using UnityEngine;

public class CBallImageCentering : MonoBehaviour
{
      public string _animationCode;


      public void EndAnimation()
      {
            Debug.Log("Animation end triggered");
            CDelegates.OnAnimationEnd(_animationCode);
      }

}//public class CBallImageCentering : MonoBehaviour
