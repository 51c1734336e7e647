/*
 * Serializable data for one tutorial entry: a section id, a name, a taken flag, a flag against
 * suggesting it to the user, and a feel to run.
 */
namespace RaldaLor.Scripts.GeneralSystem.SuggestBuild.Tutorial
{
    using GeneralSystem.InteractionComponentsBuild;
    using System;
    using UnityEngine;

    [Serializable]
    public class TutorialComponent
    {
        public int nameSectionId;

        public string name;

        public bool isTake;
        
        public bool noSuggestToUser;

        public InteractionFeelLite interactionFeelComponent;
    }
}
