/*
 * Steps the selection backward or forward with wraparound; with 5 kingdoms, Prior from 0 selects 4
 * and Next from 4 selects 0.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts
{
    public class SelectorFromTouch : MonoBehaviour
    {
        /// <summary>
        /// Starts at 0 and changes only through these two methods, not through button clicks.
        /// </summary>
        private int _currentKingdom;

        public void Prior()
        {
            if (_currentKingdom == 0)
                _currentKingdom = KingdomSelect.Instance.kingdoms.Length;
            _currentKingdom--;
            KingdomSelect.Instance.SetSelect(_currentKingdom);
        }

        public void Next()
        {
            if (_currentKingdom == KingdomSelect.Instance.kingdoms.Length - 1)
                _currentKingdom = -1;
            _currentKingdom++;
            KingdomSelect.Instance.SetSelect(_currentKingdom);
        }
    }
}
