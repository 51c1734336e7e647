/*
 * Each time its object is enabled, it triggers one ground spawn through the InstantiateOnGround
 * singleton and then turns itself off again.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Player
{
    public class InstantiateOnGroundComponent : MonoBehaviour
    {
        private void OnEnable()
        {
            InstantiateOnGround.Instance.InstanceOnGround();
            gameObject.SetActive(false);
        }
    }
}
