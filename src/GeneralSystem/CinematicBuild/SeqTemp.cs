/*
 * Each enable schedules a load after time seconds that replaces all open scenes with the cutscene
 * scene named in LoadNextCutscene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RaldaLor.Scripts.GeneralSystem.CinematicBuild
{
    public class SeqTemp : MonoBehaviour
    {
        public float time;

        private void Start()
        {
            
        }

        private void OnEnable()
        {
            Invoke(nameof(LoadNextCutscene), time);
        }

        private void LoadNextCutscene()
        {
            SceneManager.LoadScene("Part 2 - cutscene", LoadSceneMode.Single);
        }
    }
}
