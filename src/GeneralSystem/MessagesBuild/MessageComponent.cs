/*
 * A UI component that shows a message by writing it into its assigned TextMeshPro text.
 */
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.MessagesBuild
{
    public class MessageComponent : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI textMesh;

        public void SetText(string message)
        {
            textMesh.text = message;
        }
    }
}
