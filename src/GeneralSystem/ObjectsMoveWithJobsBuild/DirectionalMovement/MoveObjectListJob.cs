/*
 * Serialized holder for a list of MoveObjectJob components, with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    public class MoveObjectListJob : MonoBehaviour
    {
        public List<MoveObjectJob> listObjectJob;
    }
}
