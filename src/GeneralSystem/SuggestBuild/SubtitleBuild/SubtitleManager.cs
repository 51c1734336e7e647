/*
 * Singleton list of on-screen subtitles. AddSubtitle creates a line under the scroll content,
 * scrolls to the bottom after layout, and removes the line after a fixed duration. The scroll
 * panel is shown when a line is added and hidden once no lines remain. Nothing is shown while the
 * subtitle setting is off.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemLocalizationBuild;

namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.SubtitleBuild
{
    using System.Collections;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class SubtitleManager : MonoBehaviour
    {
        public static SubtitleManager Instance { get; set; }
        /// <summary>
        /// Measured in scaled time. At timeScale 0.5 a line stays about 10 real seconds, and at
        /// timeScale 0 it stays until time resumes.
        /// </summary>
        private const float SubtitleDuration = 5f;

        [Header("References")] public GameObject subtitlePrefab; 
        public Transform content;
        public ScrollRect scrollRect;

        public GameObject scrollComponent;

        /// <summary>
        /// Tracks the lines still alive, so the panel hides only after the last one goes. For
        /// example, if line A is added at 0 s and line B at 3 s, A leaves at 5 s with the panel
        /// still shown, and B leaves at 8 s and hides it.
        /// </summary>
        private readonly List<GameObject> _dataCreated = new List<GameObject>();
        
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                return;
            }
            
            UtilsBuild.GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        public void AddSubtitle(string text)
        {
            // With subtitles off, no line is created and the panel's visibility is left as it is.
            if (!LocalizationSystemManager.Instance.GetStateSubTitle())
            {
                return;
            }

            scrollComponent.SetActive(true);
            
            // Instancia el prefab como un nuevo objeto en el Content
            GameObject subtitleObj = Instantiate(subtitlePrefab, content);
            // The prefab's root object must carry a TMP_Text.
            subtitleObj.GetComponent<TMP_Text>().text = text;
            
            _dataCreated.Add(subtitleObj);
            
            // Bajar el scroll automáticamente
            StartCoroutine(AutoScroll());

            // Eliminar la subtitulo después de la duración
            StartCoroutine(RemoveSubtitleAfterTime(subtitleObj, SubtitleDuration));
        }

        private IEnumerator AutoScroll()
        {
            yield return new WaitForEndOfFrame(); // Espera un frame para que el Content se actualice
            scrollRect.normalizedPosition = new Vector2(0, 0); // Mueve el scroll hacia abajo
        }

        private IEnumerator RemoveSubtitleAfterTime(GameObject subtitleObj, float delay)
        {
            yield return new WaitForSeconds(delay); // Espera el tiempo de delay
            _dataCreated.Remove(subtitleObj);
            
            Destroy(subtitleObj); // Elimina la subtitulo
            
            // Hides the panel only after removing the line, so a line added in the meantime keeps
            // it visible.
            if (_dataCreated.Count == 0)
            {
                scrollComponent.SetActive(false);
            }
        }
    }
}
