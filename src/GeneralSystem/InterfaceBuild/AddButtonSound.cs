/*
 * Hands the Button on the same GameObject to UIButtonPressChecker.Instance once at Start, then
 * destroys only this component and leaves the Button in place.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    [RequireComponent(typeof(Button))]
    public class AddButtonSound : MonoBehaviour
    {
        private Button button;

        private void Start()
        {
            button = GetComponent<Button>();
            
            UIButtonPressChecker.Instance.AddButtonSystem(button);
            Destroy(this);
        }
    }
}
