/*
 * Plays a shared feedback effect whenever any registered UI button is clicked. Buttons listed in
 * the Inspector are hooked up in Start, and AddButtonSystem lets other code register buttons
 * later. All of them call the same handler, which fires feelButtonPress.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class UIButtonPressChecker : MonoBehaviour
    {
        public static UIButtonPressChecker Instance { get; set; }
        public Button[] buttonsList;
        [SerializeField] private InteractionFeelComponent feelButtonPress;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                return;
            }

            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        // Start is called before the first frame update
        public void Start()
        {
            foreach (var button in buttonsList)
            {
                button.onClick.AddListener(OnButtonClicked);
            }
        }

        // This method is called when the button is clicked
        private void OnButtonClicked()
        {
            feelButtonPress.FeelEvent();
        }

        /// <summary>
        /// Can be called before or after Start; listeners added here sit alongside those added from
        /// buttonsList.
        /// </summary>
        public void AddButtonSystem(Button button)
        {
            button.onClick.AddListener(OnButtonClicked);
        }

        // Check for Duplicates
        private static bool CheckForDuplicates(List<Button> list)
        {
            // Walks the list once, remembering buttons already seen, and stops at the first repeat
            // and logs its index. For example, [A, B, A] logs 2 and returns true, while an empty
            // list returns false.
            HashSet<Button> set = new HashSet<Button>();
            for (var i = 0; i < list.Count; i++)
            {
                var element = list[i];
                if (set.Contains(element))
                {
                    GameLog.LogError("The element repeat is " + i, null);
                    return true;
                }

                set.Add(element);
            }

            return false;
        }
    }
}
