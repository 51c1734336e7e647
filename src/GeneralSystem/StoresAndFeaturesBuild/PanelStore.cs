using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild
{
    /// <summary>
    /// Component with no members; it only gives an object a typed component that other code can
    /// look up.
    /// </summary>
    public class PanelStore : MonoBehaviour
    {

    }
}
