using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic
{
    /// <summary>
    /// Applies a one-shot health change on enable, then disables itself so that enabling it again
    /// applies the change again.
    /// </summary>
    public class BossModifiedHealthComponent : MonoBehaviour
    {
        [SerializeField][Range(-500, 500)] private int amountToModify;

        private void OnEnable()
        {
            Debug.Log("Boss Modified Health Component");
            // Zero and negative amounts damage the boss by their size through TakeDamage, and
            // positive amounts heal it through TakeHealth.
            if (amountToModify <= 0)
            {
                BossControllerManager.Instance.TakeDamage(-amountToModify);
            }
            else
            {
                BossControllerManager.Instance.TakeHealth(amountToModify);
            }
            
            gameObject.SetActive(false);
        }
    }
}
