/*
 * Links a dialog asset to a shared DialogSequence. Enabling the component starts its dialog from
 * the first message, and disabling it stops typing and any scheduled advance. AddDialog replaces
 * the current dialog, so enabling another component on the same sequence takes over.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.DialogBuild
{
    using RaldaLor.Scripts.UtilsBuild;
    using TMPro;
    using GeneralSystem.InteractionComponentsBuild;
    using UnityEngine;

    public class DialogComponent : MonoBehaviour
    {
        public DialogSequence dialog;
        public DialogDataSo dataDialog;

        public bool hasSoundOnTyping;
        public InteractionFeelLite soundType;
        
        private void OnEnable()
        {
            dialog.AddDialog(this);
        }

        private void OnDisable()
        {
            dialog.RemoveDialog();
        }
    }
}
