/*
 * Applies the same typeObject-driven effect as a touch pickup, but as soon as the GameObject is
 * enabled rather than on a trigger. Afterwards it deactivates its own GameObject instead of
 * handing it to a pool. Each enable therefore applies the effect once, and enabling the object
 * again repeats it.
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
    public class RecollectComponent : MonoBehaviour
    {
        [SerializeField] private TypeObject typeObject;


        [SerializeField, ConditionalHide("typeObject", 1)]
        [Range(1, 20)] private int quantityItem = 1;


        [SerializeField, ConditionalHide("typeObject", 2)] [Range(1, 20)]
        private string valueCollectable;


        [SerializeField, ConditionalHide("typeObject", 2)]
        private TypeObjectCollectable typeObjectCollectable;


        [SerializeField, ConditionalHide("typeObject", 3)]
        private TypeObjectWorldElements typeObjectWorldElement;

        [SerializeField, ConditionalHide("typeObject", 1)]
        private InventoryItemSo inventoryItemSo;

        [SerializeField, ConditionalHide("typeObject", 4)] [TagSelector]
        private string customTagDamage;

        /// <summary>
        /// Used only by the Recollect branch, though it is shown in the inspector for every type.
        /// </summary>
        [SerializeField] private DataItemSettings dataItemSettings;


        [Header("Interaction Feel")] [SerializeField]
        private bool useFeelComponent;

        [SerializeField] [ConditionalProperty(nameof(useFeelComponent))]
        private InteractionFeelComponent interactionFeelComponent;

        private RecycleObject _recycleObject;


        private void OnEnable()
        {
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

            // Turning the GameObject off right after the effect is what limits it to one
            // application per enable.
            gameObject.SetActive(false);
        }
    }
}
