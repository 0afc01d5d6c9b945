/*
 * Shows a loading notice that callers switch with On and Off. It also shows a lost-connection
 * notice that a coroutine refreshes from the device's reachability at a fixed interval. The object
 * survives scene loads, so that check runs for its whole life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CLoadingAdvice : MonoBehaviour {
      
      public GameObject         _childAdvice;
      public GameObject         _lostConectionAdvice;
      public bool               _isConnected;

      public bool _doNotInitialize;

      public float              _checkForServerConectionInterval = 1;

      // Use this for initialization
      void Start() {

            // When _doNotInitialize is set, both notices keep whatever active state the scene gave
            // them.
            if (_doNotInitialize == false) {
                  _childAdvice.SetActive(false);
                  _lostConectionAdvice.SetActive(false);
            }

            DontDestroyOnLoad(gameObject);
            StartCoroutine(CheckForServerConection());
      }

      IEnumerator CheckForServerConection() {
            // One wait object is built and reused, so changing the interval after Start has no
            // effect.
            WaitForSeconds l_waitTime = new WaitForSeconds(_checkForServerConectionInterval);
            while(true) {
                  _isConnected = !NotInternetConnected();
                  _lostConectionAdvice.SetActive(!_isConnected);
                  yield return l_waitTime;
            }
      }

      public bool NotInternetConnected() {
            return Application.internetReachability == NetworkReachability.NotReachable;
      }

      public void On() {
            _childAdvice.SetActive(true);
      }

      public void Off() {
            _childAdvice.SetActive(false);
            
      }

      void Update() {
      }
}
