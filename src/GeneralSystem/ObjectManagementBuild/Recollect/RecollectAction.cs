/*
 * Handles pickups that act on touch. When a collider whose tag is in interactObject enters the
 * trigger, the component optionally plays a feel event and applies one effect chosen by
 * typeObject. It then returns this object to its pool through the required RecycleObject. Item
 * adds inventoryItemSo to InventoryPlayer, Damage passes customTagDamage to
 * ObjectManagerPlayer.Damageable, and every other type goes to ObjectManagerPlayer.Recollect with
 * the collectable and world-element settings.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer;
using RaldaLor.Scripts.GeneralSystem.SubSystem_Core.InventoryPlayer.ItemLogic;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Recollect
{
    [RequireComponent(typeof(RecycleObject))]
    public class RecollectAction : MonoBehaviour
    {
        [SerializeField] private TypeObject typeObject;

        /// <summary>
        /// The inspector limits the item count to 1 through 20, and the value is passed unchanged
        /// to CollectItem.
        /// </summary>
        [SerializeField, ConditionalHide("typeObject", 1)]
        [Range(1, 20)] private int quantityItem = 1;

        [SerializeField, ConditionalHide("typeObject", 2)]
        private string valueCollectable;

        [SerializeField, ConditionalHide("typeObject", 2)]
        private TypeObjectCollectable typeObjectCollectable;


        [SerializeField, ConditionalHide("typeObject", 3)]
        private TypeObjectWorldElements typeObjectWorldElement;

        [SerializeField, ConditionalHide("typeObject", 1)]
        private InventoryItemSo inventoryItemSo;

        [SerializeField, ConditionalHide("typeObject", 4)]
        private string customTagDamage;

        [TagSelector] [SerializeField] private string[] interactObject;

        [ConditionalHide("typeObject", 2)] [SerializeField]
        private DataItemSettings dataItemSettings;

        [Header("Interaction Feel")] [SerializeField]
        private bool useFeelComponent;

        [SerializeField] [ConditionalProperty(nameof(useFeelComponent))]
        private InteractionFeelComponent interactionFeelComponent;

        private RecycleObject _recycleObject;


        private void Awake()
        {
            _recycleObject = GetComponent<RecycleObject>();
        }

        private void OnTriggerEnter(Collider entity)
        {
            // Colliders with an unlisted tag do nothing: no effect is applied and the object is
            // not released.
            if (!Helpers.VerifiedString(interactObject, entity.tag))
            {
                return;
            }

            // When useFeelComponent is set, interactionFeelComponent must be assigned, because it
            // is called before any effect is applied.
            if (useFeelComponent)
            {
                interactionFeelComponent.FeelEvent(0);
            }

            if (typeObject == TypeObject.Item)
            {
                InventoryPlayer.Instance.CollectItem(inventoryItemSo, quantityItem);
            }
            else if (typeObject == TypeObject.Damage)
            {
                ObjectManagerPlayer.Instance.Damageable(customTagDamage);
            }
            else
            {
                ObjectManagerPlayer.Instance.Recollect(typeObject, typeObjectCollectable, typeObjectWorldElement,
                    dataItemSettings, valueCollectable);
            }

            // The effect has already been applied when this check runs, so a missing RecycleObject
            // leaves the object active in the world and able to trigger again.
            if (_recycleObject == null)
            {
                GameLog.LogWarning("There arent attach recycleObject", gameObject);
                return;
            }

            _recycleObject.ReleaseObject();
        }
    }
}
