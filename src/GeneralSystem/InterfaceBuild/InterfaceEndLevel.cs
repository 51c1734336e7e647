/*
 * Plays feelComponent's effect each time this object is enabled, so showing the end screen
 * triggers it; Awake logs an error if no component was assigned.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{

    public class InterfaceEndLevel : MonoBehaviour
    {

        #region Serialiable

        [SerializeField] private InteractionFeelComponent feelComponent;

        #endregion

        #region MyRegion

        private void Awake()
        {
            if (feelComponent == null)
            {
                GameLog.LogError("Empty component", gameObject);
            }
        }

        private void OnEnable()
        {
            feelComponent.FeelEvent();
        }

        #endregion


    }

}
