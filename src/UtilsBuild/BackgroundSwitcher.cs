/*
 * Shows a randomly chosen sprite from imageBackgrounds in the container Image each time the object
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.UtilsBuild
{
    public class BackgroundSwitcher : MonoBehaviour
    {
        [SerializeField] private Sprite[] imageBackgrounds;

        [SerializeField] private Image container;

        private void OnEnable()
        {
            // The integer upper bound is exclusive, so every index is reachable.
            int randomBackground = Random.Range(0, imageBackgrounds.Length);

            container.sprite = imageBackgrounds[randomBackground];
        }
    }
}
