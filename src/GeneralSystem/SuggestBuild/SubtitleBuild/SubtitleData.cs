/*
 * Asset holding an author name and a subtitle line, which SubtitleComponent joins into one
 * displayed message.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.SubtitleBuild
{
    using UnityEngine;
    
    [CreateAssetMenu(fileName = "Subtitle Data", menuName = "GameLogic/Subtitle/Subtitle Data", order = 1)]
    public class SubtitleData : ScriptableObject
    {
        public string author;
        public string subtitle;
    }
}
