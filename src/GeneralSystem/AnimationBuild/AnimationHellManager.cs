/*
 * Registers the first AnimationHellManager to awake as the shared Instance holding the animatorIas
 * list. Any later one only logs a warning and stays active, but it cannot be reached through
 * Instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    public class AnimationHellManager : MonoBehaviour
    {
        public List<Animator> animatorIas;
        public static AnimationHellManager Instance {get; set;}

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                UtilsBuild.GameLog.LogWarning("There are other Instance AnimationHellManager.", gameObject);
            }
        }
    }
}
