/*
 * When enabled, immediately releases its linked RecycleObject and then deactivates its own
 * GameObject.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    public class RecycleComponent : MonoBehaviour
    {
        [SerializeField] RecycleObject recycleObject;
        
        void OnEnable()
        {
            recycleObject.Release();
            gameObject.SetActive(false);
        }
    }
}
