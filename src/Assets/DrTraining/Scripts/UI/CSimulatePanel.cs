/*
 * Each time the panel is enabled, it shows the unlocked simulation image and hides the locked one,
 * or the reverse, based on the stored user level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.DrTraining.Scripts.UI
{
    internal class CSimulatePanel : MonoBehaviour
    {
        public Image _simulateLocked;
        public Image _simulateUnlocked;

        private void EnableSimulationImage()
        {
            // Any level of 0 or more unlocks the simulation; only a negative level locks it.
            var canPlaySimulation = CLocalPersist.GetUserLevel() >= 0;

            if (_simulateLocked != null)
            {
                _simulateLocked.enabled = !canPlaySimulation;
            }

            if (_simulateUnlocked != null)
            {
                _simulateUnlocked.enabled = canPlaySimulation;
            }
        }

        private void OnDisable()
        {
            
        }

        private void OnEnable()
        {
            EnableSimulationImage();
        }
    }
}
