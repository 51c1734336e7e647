/*
 * Loads the scene whose name is set in NameLevelToLoad when ActionEnter is called, for example
 * from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.SeletedMenuBuild
{
    public class ButtonEnter : MonoBehaviour
    {
        public string NameLevelToLoad;

        public void ActionEnter()
        {
            SceneManager.LoadScene(NameLevelToLoad);
        }
    }
}
