/*
 * Keeps one rule manager per scene and a list of rule assets, and resets every listed rule to
 * incomplete when it wakes. ValidateRules walks each rule by type. For a quantity goal it compares
 * the counted value with the goal's end quantity and logs the result. ValidateRulesOptimization
 * only reports rules whose flag is already set.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild
{
    public class RuleManager : MonoBehaviour
    {
        /// <summary>
        /// The first instance to wake sets this; a later one logs an error and leaves it unchanged.
        /// </summary>
        public static RuleManager Instance { get; set; }
        
        public List<RuleComponentSettings> ruleComponents;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("There are Instance for RuleManager is not empty.");
            }
            
            // This runs even on a duplicate instance. The settings are shared ScriptableObject
            // assets, so the reset changes them for every holder; a quantity goal's count restarts
            // too.
            foreach (var rule in ruleComponents)
            {
                rule.isRuleComplete = false;
                // typeRule is tested first, so goalRule is only read for rules of type Goal.
                if (rule.typeRule == TypeRule.Goal && rule.goalRule.typeGoal == Goal.TypeGoal.Quantity)
                {
                    rule.goalRule.quantityGoalOptions.dataItemSettings.LeaveFunctions();
                }
            }
        }

        /// <summary>
        /// Logs each rule whose completion flag is set; it changes nothing.
        /// </summary>
        private void ValidateRulesOptimization()
        {
            foreach (var rule in ruleComponents)
            {
                if (rule.isRuleComplete == true)
                {
                    GameLog.LogMessage("The Rule " + rule + " is complete");
                }
            }
        }
        
        /// <summary>
        /// Time goals and Game rules are passed over with no check.
        /// </summary>
        private void ValidateRules()
        {
            foreach (var rule in ruleComponents)
            {
                switch (rule.typeRule)
                {
                    
                    case TypeRule.Goal:
                        switch (rule.goalRule.typeGoal)
                        {
                            case Goal.TypeGoal.Time:
                                break;
                            case Goal.TypeGoal.Quantity:
                              // The goal counts as complete once the count reaches or passes the
                              // end quantity: a count of 5 against a goal of 5 logs complete, and
                              // 4 does not. Only a log results; the rule's flag is not set here.
                              if (rule.goalRule.quantityGoalOptions.dataItemSettings.valueToCount >=
                                    rule.goalRule.quantityGoalOptions.goalEndQuantity)
                                {
                                    Debug.Log("Complete Mission");
                                }
                                else
                                {
                                    Debug.Log("Is not complete");
                                }
                                break;
                            default:
                                // Any enum value without a case throws, which stops the loop
                                // before the remaining rules are checked.
                                throw new System.ArgumentOutOfRangeException();
                        }
                        break;
                    
                    case TypeRule.Game:
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
