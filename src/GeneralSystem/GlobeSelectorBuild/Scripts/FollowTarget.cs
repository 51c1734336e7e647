/*
 * Each frame moves this object to where the target appears in the main camera's pixel coordinates;
 * with no target it stays where it is.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GlobeSelectorBuild.Scripts
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target != null)
            {
                transform.position = Camera.main.WorldToScreenPoint(target.position);
            }
        }
    }
}
