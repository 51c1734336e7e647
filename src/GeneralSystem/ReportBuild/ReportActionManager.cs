using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ReportBuild
{
    /// <summary>
    /// Counts what the player does during a run; LocatorObjectInWorld adds one dodge each time the
    /// player leaves an object it did not take.
    /// </summary>
    public class ReportActionManager : MonoBehaviour
    {
        public static ReportActionManager Instance;

        // ReSharper disable once InconsistentNaming
        public int _quantityDodge;

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }
    }
}
