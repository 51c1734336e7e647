/*
 * Keeps a Cinemachine camera's far clip plane matched to the draw distance chosen in
 * GraphicsSystemManager. It is set on enable and again on each OnGraphicsDraw while enabled.
 */
using Unity.Cinemachine;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemGraphicsBuild
{
    public class DrawDistanceGraphics : MonoBehaviour
    {
        public CinemachineCamera virtualCamera;
        
        private void OnEnable()
        {
            GraphicsSystemManager.Instance.OnGraphicsDraw += ChangeGraphics;
            // Set here as well because the event fires only on later changes; this needs
            // GraphicsSystemManager.Instance to be set already.
            virtualCamera.Lens.FarClipPlane = GraphicsSystemManager.Instance.GetLevelDraw();
        }
        
        private void OnDisable()
        {
            GraphicsSystemManager.Instance.OnGraphicsDraw -= ChangeGraphics;
        }

        private void ChangeGraphics()
        {
            virtualCamera.Lens.FarClipPlane = GraphicsSystemManager.Instance.GetLevelDraw();
        }
    }
}
