/*
 * Inspector data only: a hit damage amount from 0.1 to 100 and a flag that enables it.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public class DestructionDamage : MonoBehaviour
    {
        [Range(0.1f, 100f)] public float damageHit = 50f;
        public bool canApplyDamage = true;
    }
}
