/*
 * When enabled, sets the bubble manager's typeAreaBossAttack, which decides where the manager
 * sends the bubbles it creates from then on.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    public class BubbleChangeType : MonoBehaviour
    {
        public BubbleManagerComponent component;
        public TypeAreaBossAttack typeAreaBossAttack;

        private void OnEnable()
        {
            component.typeAreaBossAttack = typeAreaBossAttack;
        }
    }
}
