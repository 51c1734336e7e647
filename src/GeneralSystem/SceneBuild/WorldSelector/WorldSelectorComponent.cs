/*
 * Represents one selectable world: a name used in logs, a loader object shown on confirm and
 * hidden when another world is confirmed, a sprite, and an optional hover effect.
 */
using UnityEngine;
using RaldaLor.Scripts.UtilsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.WorldSelector
{
    public class WorldSelectorComponent : MonoBehaviour
    {
        public string nameWorldSelector;
        public GameObject objectWorldLoader;
        public Sprite imageToWorld;

        public bool useHover;
        
        [ConditionalProperty("useHover")]
        public int idHover;

        /// <summary>
        /// Without useHover this does nothing; with it, idHover picks which HoverManager effect is
        /// switched on or off.
        /// </summary>
        public void HoverMap(bool state)
        {
            if (useHover)
            {
                HoverManager.Instance.HoveFunction(idHover, state);
            }
        }

        public void Active()
        {
            // objectWorldLoader is already a GameObject, so .gameObject returns the same object.
            objectWorldLoader.gameObject.SetActive(true);
            Debug.Log("Load Level: => " + nameWorldSelector);
        }

        public void Deactivate()
        {
            objectWorldLoader.gameObject.SetActive(false);
            Debug.Log("Unload Level: => " + nameWorldSelector);
        }
    }
}
