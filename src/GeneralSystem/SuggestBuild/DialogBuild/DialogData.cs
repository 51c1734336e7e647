/*
 * Per-message settings, and an asset holding them as an ordered array that DialogSequence reads by
 * index.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.DialogBuild
{
    using System;
    using RaldaLor.Scripts.UtilsBuild;
    using UnityEngine;

    [Serializable]
    public class DialogStruct
    {
        public string actor;
        public TypeMode modeType;
        [TextArea]
        public string message;
        public bool canSkip;
        public bool autoSkip;
        [ConditionalProperty("autoSkip")] public bool useDelayAutoSkip;
        [ConditionalProperty("useDelayAutoSkip")][Range(0.1f, 10f)] 
        public float timeToAutoSkip;
        
        /// <summary>
        /// In ByChar mode this is the wait in seconds after each character.
        /// </summary>
        [ConditionalHide("modeType", (int)TypeMode.ByChar)] [Range(0.01f, 1f)]
        public float typingSpeed = 0.05f;
        
        /// <summary>
        /// In ByTime mode the whole message is spread over this many seconds. For example, 5
        /// seconds over 50 characters gives 0.1 seconds per character.
        /// </summary>
        [ConditionalHide("modeType", (int)TypeMode.ByTime)] [Range(0.01f, 20)]
        public float totalTime = 5;
    }

    
    [CreateAssetMenu(fileName = "Dialog Component", menuName = "GameLogic/Dialog/Dialog Item", order = 1)]
    public class DialogDataSo : ScriptableObject
    {
        [SerializeField] private DialogStruct[] listMessage;
        
        public DialogStruct[] ListMessage => listMessage;
    }
}
