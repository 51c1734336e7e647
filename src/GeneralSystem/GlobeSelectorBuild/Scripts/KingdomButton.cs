using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts
{
    /// <summary>
    /// Component of the level button prefab: its label and the four status marks (ready, not
    /// ready, perfect, locked) that KingdomSelect switches for the level it stands for.
    /// </summary>
    public class KingdomButton : MonoBehaviour
    {
        public TextMeshProUGUI textLevel;
        public GameObject isReady;
        public GameObject isNotReady;
        public GameObject isPerfect;
        public GameObject isLock;
    }
}
