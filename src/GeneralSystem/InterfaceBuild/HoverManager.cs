/*
 * A singleton that shows or hides one GameObject from an inspector-set array by its index, for
 * callers that reach it through HoverManager.Instance.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class HoverManager : MonoBehaviour
    {
        public static HoverManager Instance { get; set; }

        public GameObject[] hoversObjects;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", this.gameObject);
            }
        }

        /// <summary>
        /// id must be a valid index into hoversObjects; any value outside 0..Length-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void HoveFunction(int id, bool state)
        {
            hoversObjects[id].SetActive(state);
        }
    }
}
