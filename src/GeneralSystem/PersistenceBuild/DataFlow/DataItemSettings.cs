/*
 * Defines a data item asset that keeps one value as text in dataSave and a running integer count
 * in valueToCount. LoadData fills dataSave from the encrypted store. SaveData either copies
 * iniValue or stores and writes out the given value, with SetDataInfo adding the count to integer
 * values. ExecuteOperation adds to the count, reports to listeners or to the proto coin counter
 * depending on the item type, then checks any attached goal rule.
 */
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.JsonUtilityData;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using Goal = RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.Goal;
using UnityEngine;
using RaldaLor.Scripts.UtilsBuild;
using System;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow
{
    [CreateAssetMenu(fileName = "DataItem", menuName = "GameLogic/DataFlow/DataItem", order = 1)]
    public class DataItemSettings : ScriptableObject
    {
        public string IdData = "ini";
        
        public ContainerTypeData typeDataContainer;

        public string iniValue;

        public DataItemType dataItemType;
        
        public int valueToCount;

        public bool hasRule;

        [ConditionalProperty("hasRule")]
        public RuleComponentSettings ruleComponentSettings;
        
        public string dataSave;
        
        public event Action<string> OnValueChange;

        /// <summary>
        /// Replaces the default "ini" id with a random six-character one, and that id then names
        /// the item's saved file.
        /// </summary>
        public void AwakeFunctions()
        {
            if (IdData == "ini")
            {
                IdData = Helpers.RandomStringGenerator(6);
            }
        }

        public void DestroyFunctions()
        {
            dataSave = null;
        }

        public void StartFunctions()
        {
            OnValueChange?.Invoke(dataSave);
        }
        
        /// <summary>
        /// Unlike DestroyFunctions this also zeroes the count, so a later integer save adds nothing
        /// to the stored value.
        /// </summary>
        public void LeaveFunctions()
        {
            dataSave = null;
            valueToCount = 0;
        }
        
        public string LoadData()
        {
            // Reads from the first folder in InitializationGame.FolderNameGameDataUser, under this
            // item's id.
            dataSave = PersistenceJsonUtilityData.GetData(InitializationGame.FolderNameGameDataUser[0], IdData);
            OnValueChange?.Invoke(dataSave);
            return dataSave;
        }
        
        public void SaveData(string value)
        {
            switch (typeDataContainer)
            {
                case ContainerTypeData.Bridge:
                    // Bridge ignores the value argument and writes nothing to disk; only the value
                    // held in memory changes.
                    dataSave = iniValue;
                    SetDataInfo();
                    break;
                case ContainerTypeData.Container:
                    dataSave = value;
                    SetDataInfo();
                    
                    // Saves after SetDataInfo, so an integer item stores the value plus the count:
                    // saving "10" with a count of 3 writes "13".
                    Helpers.SaveDataToJson(dataSave, FolderEnum.PlayerDataFolder, IdData);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void ExecuteOperation(string valueAmount)
        {
            // Whole amounts are counted; any other amount, such as "0.5" or null, leaves the count.
            if (int.TryParse(valueAmount, out var amount)) valueToCount += amount;
            
            if (dataItemType == DataItemType.Vector)
            {
                Vector3 sampleVector = new Vector3(1f, 9.23f, 10.23f);
                string vectorText = sampleVector.ToString();
                Debug.Log(vectorText);
                Debug.Log(Helpers.GetVector3(vectorText));
            }
            
            if (dataItemType == DataItemType.String)
            {
                // String items report the count, not dataSave.
                OnValueChange?.Invoke(valueToCount.ToString());
            }

            if (dataItemType == DataItemType.Protocoin)
            {
                // Unlike the TryParse above, Convert.ToInt32 throws on text that is not a whole
                // number, and gives 0 for null.
                DataFlowInterface.Instance.RetrievedProtoCoins(Convert.ToInt32(valueAmount));
            }
            
            ValidationRule();
        }
        
        public void ValidationRule()
        {
            // Runs whenever a rule is assigned, whatever hasRule says.
            if(ruleComponentSettings == null) return;
            
            switch (ruleComponentSettings.typeRule)
            {
                case TypeRule.Goal:
                    switch (ruleComponentSettings.goalRule.typeGoal)
                    {
                        case Goal.TypeGoal.Quantity:
                            // The count compared is the one on the data item the goal names, which
                            // can be a different asset from this one; reaching or passing
                            // goalEndQuantity marks the rule complete.
                            if (ruleComponentSettings.goalRule.quantityGoalOptions.dataItemSettings.valueToCount 
                                >= ruleComponentSettings.goalRule.quantityGoalOptions.goalEndQuantity)
                            {
                                GameLog.LogMessage("Complete Mission -- From Source");
                                ruleComponentSettings.isRuleComplete = true;
                            }
                            else
                            {
                                GameLog.LogMessage("Is not complete");
                            }
                            break;
                        case Goal.TypeGoal.Time:
                            // The Time goal checks for exact equality and only logs; it never sets
                            // isRuleComplete.
                            if (ruleComponentSettings.goalRule.quantityGoalOptions.dataItemSettings.valueToCount == 
                                ruleComponentSettings.goalRule.quantityGoalOptions.goalEndQuantity)
                            {
                                GameLog.LogMessage("completado");
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                case TypeRule.Game:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        public void SetDataInfo()
        {
            switch (dataItemType)
            {
                case DataItemType.Integer:
                    // Convert.ToInt32 gives 0 for a null dataSave and throws on text that is not
                    // numeric.
                    int retValue = Convert.ToInt32(dataSave) + valueToCount;
                    dataSave = retValue.ToString();
                    break;
                case DataItemType.Floating:
                    break;
                case DataItemType.String:
                    break;
                case DataItemType.Vector:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

    }
}
