using System;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;

namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.Goal
{
    /// <summary>
    /// The goal is reached when the valueToCount of dataItemSettings gets to goalEndQuantity.
    /// </summary>
    [Serializable]
    public class QuantityGoalOptions
    {
        public DataItemSettings dataItemSettings;
        public int goalEndQuantity;
    }
}
