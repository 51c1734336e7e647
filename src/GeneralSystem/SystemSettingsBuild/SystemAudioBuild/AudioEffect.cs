/*
 * A ScriptableObject asset, made from the editor's asset menu, that holds one FMOD event reference
 * for other code to read and play.
 */
using FMODUnity;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild
{
    [CreateAssetMenu(fileName ="Audio Resource",menuName = "GameLogic/Audio/Audio Sound", order = 1)]
    public class AudioEffect : ScriptableObject
    {
        #region Variables
       
        public EventReference audioResourceFromOrigin;
        
        #endregion
    }
}
