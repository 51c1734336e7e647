/*
 * Each time the object is enabled, copies text and sprites from one set of UI elements to another,
 * pairing them by index. Each kind of copy is switched on by its own flag, and Awake logs an error
 * when the paired arrays differ in length.
 */
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class SyncInterfacePause : MonoBehaviour
    {
        [SerializeField] private bool useTextSync;
        [ConditionalProperty(nameof(useTextSync))] [SerializeField] private TextMeshProUGUI[] textToRead;
        [ConditionalProperty(nameof(useTextSync))] [SerializeField] private TextMeshProUGUI[] textToSync;

        [SerializeField] private bool useImageSync;
        [ConditionalProperty(nameof(useImageSync))] [SerializeField] private Image[] imageToRead;
        [ConditionalProperty(nameof(useImageSync))] [SerializeField] private Image[] imageToSync;

        private void Awake()
        {
            // A length mismatch is only logged; enabling still runs the copy.
            if (useTextSync)
                if (textToRead.Length != textToSync.Length)
                    GameLog.LogError("No match number elements", gameObject);

            if (useImageSync)
                if (imageToRead.Length != imageToSync.Length)
                    GameLog.LogError("No match number elements", gameObject);
        }

        private void OnEnable()
        {
            if (useTextSync)
                SyncText();

            if (useImageSync)
                SyncImage();
        }

        private void SyncImage()
        {
            // The loop is bounded by the read array, so each read index needs a sync element at
            // the same index; with three read images and two sync images, index 2 throws.
            for (int i = 0; i < imageToRead.Length; i++)
            {
                imageToSync[i].sprite = imageToRead[i].sprite;
            }
        }

        private void SyncText()
        {
            for (int i = 0; i < textToRead.Length; i++)
            {
                textToSync[i].text = textToRead[i].text;
            }
        }
    }
}
