using System;

namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.Goal
{
    /// <summary>
    /// The goal of a rule: what kind of goal it is and the count it has to reach.
    /// </summary>
    [Serializable]
    public class GoalRule
    {
        public TypeGoal typeGoal;
        public QuantityGoalOptions quantityGoalOptions;
    }
}
