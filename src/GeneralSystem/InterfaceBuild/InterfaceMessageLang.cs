/*
 * Declares a MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceMessageLang : MonoBehaviour
    {
    }
}
