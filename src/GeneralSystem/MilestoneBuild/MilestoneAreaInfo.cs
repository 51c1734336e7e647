/*
 * Serializable saved progress of one area: its state, completion and perfect flags, and date
 * strings.
 */
using System;

namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    [Serializable]
    public class MilestoneAreaInfo
    {
        public MilestoneAreaState state;
        public bool isComplete;
        public bool isPerfect;
        public string dateComplete;
        public string datePerfect;
    }
}
