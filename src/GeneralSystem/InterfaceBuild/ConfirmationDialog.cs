/*
 * A singleton yes/no dialog. Show fills the header and question texts and opens the panel. A click
 * on either button passes true or false to the current Callback and then hides the panel. Callback
 * is read at click time, so it can be set before or after Show.
 */
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class ConfirmationDialog : MonoBehaviour
    {
        public static ConfirmationDialog Instance { get; set; }

        public GameObject dialogPanel;
        public TextMeshProUGUI headerText;
        public TextMeshProUGUI questionInfoText;
        public Button yesButton;
        public Button noButton;

        public System.Action<bool> Callback;

        /// <summary>
        /// Only the first instance claims Instance; a later one logs an error and stays alive
        /// without replacing it.
        /// </summary>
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

        void Start()
        {
            dialogPanel.SetActive(false);
            yesButton.onClick.AddListener(OnYesButtonClicked);
            noButton.onClick.AddListener(OnNoButtonClicked);
        }

        public void Show(string header, string question)
        {
            headerText.text = header;
            questionInfoText.text = question;
            dialogPanel.SetActive(true);
        }

        private void OnYesButtonClicked()
        {
            // Callback runs before the panel hides and is not cleared, so the same handler also
            // receives later answers until it is replaced.
            Callback?.Invoke(true);
            dialogPanel.SetActive(false);
        }

        private void OnNoButtonClicked()
        {
            Callback?.Invoke(false);
            dialogPanel.SetActive(false);
        }
    }
}
