/*
 * Shows subtitle lines through SubtitleManager and plays each line's audio feel. In
 * self-administered mode, enabling schedules every line by its own time, and Execute shows one
 * line chosen at random. Cinematic lines always play their audio. Other lines play only when the
 * speech setting from LocalizationSystemManager is on.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.SubtitleBuild
{
    using GeneralSystem.InteractionComponentsBuild;
    using SystemSettingsBuild.SystemLocalizationBuild;
    using UnityEngine;

    public class SubtitleComponent :MonoBehaviour
    {
        [SerializeField] private bool selfAdministered;

        [SerializeField] private SubtitleInfo[] subtitleInfos;
        
        /// <summary>
        /// Starts at -1 on enable and goes up by one with each firing.
        /// </summary>
        private int _currentSubtitleIndex;

        private void OnEnable()
        {
            if (!selfAdministered) return; 
            
            // All Invokes are scheduled in the same frame, each with its own timeExecuteNext
            // measured from enable, not from the previous subtitle. Lines still pending from an
            // earlier enable are dropped, as the list starts over.
            CancelInvoke(nameof(ExecuteSpeech));
            _currentSubtitleIndex = -1;
            for (var i = 0; i < subtitleInfos.Length; i++)
            {
                Invoke(nameof(ExecuteSpeech), subtitleInfos[i].timeExecuteNext);
            }
        }

        private void ExecuteSpeech()
        {
            // Each Invoke that fires moves on to the next line, in the order of timeExecuteNext.
            _currentSubtitleIndex++;
            // The author name is shown bold and yellow through TextMeshPro rich-text tags,
            // followed by the line.
            var message = $"<b><color=#FFFF00>{subtitleInfos[_currentSubtitleIndex].data.author}</color></b>: {subtitleInfos[_currentSubtitleIndex].data.subtitle}";
            SubtitleManager.Instance.AddSubtitle(message);
            
            // Cinematic lines skip the speech-setting check.
            if (subtitleInfos[_currentSubtitleIndex].isCinematic)
            {
                subtitleInfos[_currentSubtitleIndex].eventAudio.ExecuteFeeling(true);
                return;
            }

            if (!LocalizationSystemManager.Instance.GetStateSpeech())
            {
                return;
            }
            
            subtitleInfos[_currentSubtitleIndex].eventAudio.ExecuteFeeling(true);
        }

        public void Execute()
        {
            // The integer Random.Range excludes the upper bound, so the id is 0 to Length - 1. An
            // empty array gives 0 and then throws on the index.
            var id = Random.Range(0, subtitleInfos.Length);
            
            var message = $"<b><color=#FFFF00>{subtitleInfos[id].data.author}</color></b>: {subtitleInfos[id].data.subtitle}";
            SubtitleManager.Instance.AddSubtitle(message);
            
            if (subtitleInfos[id].isCinematic)
            {
                subtitleInfos[id].eventAudio.ExecuteFeeling(true);
                return;
            }

            if (!LocalizationSystemManager.Instance.GetStateSpeech())
            {
                return;
            }
            
            subtitleInfos[id].eventAudio.ExecuteFeeling(true);
        }
    }

    [System.Serializable]
    public class SubtitleInfo
    {
        public bool isCinematic;
        public SubtitleData data;
        public InteractionFeelLite eventAudio;
        /// <summary>
        /// Seconds after enable at which a scheduled firing occurs.
        /// </summary>
        public float timeExecuteNext;
    }
}
