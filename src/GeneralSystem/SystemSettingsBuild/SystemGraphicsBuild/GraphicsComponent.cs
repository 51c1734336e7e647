/*
 * Switches scene effects to match the graphics tier. For the current tier it enables one "applied"
 * InteractionFeelComponent and disables its "not applied" partner. Logic runs once in Start and
 * again on every OnGraphicsChange while enabled, first undoing the tier it applied before.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild
{
    public class GraphicsComponent : MonoBehaviour
    {
        /// <summary>
        /// Indexed by tier: 0 Low, 1 Medium, 2 High, 3 Ultra. Both arrays need at least four
        /// entries.
        /// </summary>
        [SerializeField] private InteractionFeelComponent[] feelComponentGraphicsApplied;
        [SerializeField] private InteractionFeelComponent[] feelComponentGraphicsNoApplied;

        /// <summary>
        /// -1 means no tier has been applied yet, so the first Logic call has nothing to undo.
        /// </summary>
        private int _current = -1;

        private void OnEnable()
        {
            GraphicsSystemManager.Instance.OnGraphicsChange += ChangeGraphics;
        }
        
        private void Start()
        {
            Logic();
        }
        
        private void OnDisable()
        {
            GraphicsSystemManager.Instance.OnGraphicsChange -= ChangeGraphics;
        }

        private void ChangeGraphics()
        {
            Logic();
        }

        private void Logic()
        {
            // The previously applied tier is turned off, and its not-applied marker back on, before
            // the new one is turned on, so only one applied component stays active.
            if (_current!=-1)
            {
                feelComponentGraphicsApplied[_current].DisableAction();
                feelComponentGraphicsNoApplied[_current].EnableAction();
            }
            
            // Example: a change from High to Low first disables applied slot 2 and enables
            // not-applied slot 2. It then enables applied slot 0 and disables not-applied slot 0.
            switch (GraphicsSystemManager.Instance.currentGraphicsLevel)
            {
                case GraphicsTier.Low:
                    feelComponentGraphicsApplied[0].EnableAction();
                    feelComponentGraphicsNoApplied[0].DisableAction();
                    _current = 0;
                    break;
                case GraphicsTier.Medium:
                    feelComponentGraphicsApplied[1].EnableAction();
                    feelComponentGraphicsNoApplied[1].DisableAction();
                    _current = 1;
                    break;
                case GraphicsTier.High:
                    feelComponentGraphicsApplied[2].EnableAction();
                    feelComponentGraphicsNoApplied[2].DisableAction();
                    _current = 2;
                    break;
                case GraphicsTier.Ultra:
                    feelComponentGraphicsApplied[3].EnableAction();
                    feelComponentGraphicsNoApplied[3].DisableAction();
                    _current = 3;
                    break;
                default:
                    // Reached only for a GraphicsTier value outside the four cases.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
