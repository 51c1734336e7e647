/*
 * Enabling this object marks the cinematic as seen by saving hasCinematic as 1, then loads the
 * BootUp scene.
 */
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RaldaLor.Scripts.GeneralSystem.CutSceneBuild
{
    public class EndCinematicActions : MonoBehaviour
    {
        void OnEnable()
        {
            PersistencePlayerPrefs.SavePrefsInt("hasCinematic", 1);
            SceneManager.LoadScene("BootUp");
        }
    }
}
