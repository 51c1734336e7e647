/*
 * Plays one of three feedback setups for a button whenever Execute is called, with typeFeel
 * choosing which setup runs.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild {
    [RequireComponent(typeof(Button))]
    public class ButtonFeelLite : MonoBehaviour {
        [SerializeField] private TypeFeel typeFeel;

        [ConditionalHide(nameof(typeFeel), (int)TypeFeel.Lite)] [SerializeField]
        private InteractionFeelLite actionsLite;

        [ConditionalHide(nameof(typeFeel), (int)TypeFeel.Complete)] [SerializeField]
        private InteractionFeelComponent actionsComplete;
        
        [ConditionalHide(nameof(typeFeel), (int)TypeFeel.Minimal)] [SerializeField]
        private InteractionFeelMinimal actionsMinimal;

        /// <summary>
        /// Passed on to the Lite and Minimal setups only; the Complete setup ignores it.
        /// </summary>
        public bool active = true;

        /// <summary>
        /// Only the field that matches typeFeel is read, so the other two may be left unassigned.
        /// </summary>
        public void Execute() {
            switch (typeFeel) {
                case TypeFeel.Lite:
                    actionsLite.ExecuteFeeling(active);
                    break;
                case TypeFeel.Minimal:
                    actionsMinimal.ExecuteFeeling(active);
                    break;
                case TypeFeel.Complete:
                    // Always sends 0 here, whatever the value of active.
                    actionsComplete.FeelEvent(0);
                    break;
                default:
                    // Reached only for values outside the three handled cases, such as an
                    // undefined integer cast to TypeFeel.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
