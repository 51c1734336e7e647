/*
 * Asset holding one rule's state: a completion flag, its rule type, and the goal data that is read
 * when the type is Goal.
 */
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.Goal;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild
{
    [CreateAssetMenu(fileName = "Rule Component", menuName = "GameLogic/Ruler/Ruler Components", order = 1)]
    public class RuleComponentSettings : ScriptableObject
    {
        public bool isRuleComplete;
        public TypeRule typeRule;
        public GoalRule goalRule;
    }
}
