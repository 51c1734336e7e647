/*
 * Fires feel events when this object is enabled or disabled, each only when its flag is set. The
 * matching InteractionFeelComponent must then be assigned.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Generator
{
    public class ObjectGenerateAction : MonoBehaviour
    {
        [SerializeField]
        private bool useFeelEventWhenGenerate;
        [SerializeField]
        private bool useFeelEventWhenDisable;


        [ConditionalProperty(nameof(useFeelEventWhenGenerate))]
        [SerializeField]
        private InteractionFeelComponent interactionFeelGenerate;

        [ConditionalProperty(nameof(useFeelEventWhenDisable))]
        [SerializeField]
        private InteractionFeelComponent interactionFeelDisable;


        void OnEnable()
        {
            if (useFeelEventWhenGenerate)
            {
                // Runs on each re-enable as well, not only the first.
                interactionFeelGenerate.FeelEvent();
            }
        }

        void OnDisable()
        {
            if (useFeelEventWhenDisable)
            {
                interactionFeelDisable.FeelEvent();
            }
        }
    }
}
