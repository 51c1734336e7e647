/*
 * Holds the run's proto coin count as a first-come singleton and announces every change through
 * OnProtoCoinsUpdate. RetrievedProtoCoins adds an amount, ChangeGameplay sets the count to zero on
 * Start or Restart, and both invoke the callback with the new total.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow
{
    public class DataFlowInterface : MonoBehaviour
    {
        public int protoCoins;
        
        public Action<int> OnProtoCoinsUpdate;
        
        /// <summary>
        /// Set by the first Awake; a later instance only logs an error and stays alive, while
        /// Instance keeps pointing at the first one.
        /// </summary>
        public static DataFlowInterface Instance { get; set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
            // Removes ChangeGameplay from GameManagerShip's state event; GameManagerShip.Instance
            // has to exist when this object is disabled.
            GameManagerShip.Instance.OnStateGameplay -= ChangeGameplay; 
        }
        
        public void ChangeGameplay(GeneralSystem.GameManagerBuild.GameManagerStateGameplay state)
        {
            switch (state)
            {
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.Start:
                    protoCoins = 0;
                    break;
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.Restart:
                    protoCoins = 0;
                    break;
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.None:
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.End:
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.CompleteLevel:
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.Pause:
                case GeneralSystem.GameManagerBuild.GameManagerStateGameplay.Resume:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
            
            // Runs for every handled state, so listeners receive the total even when the state
            // leaves it unchanged.
            OnProtoCoinsUpdate?.Invoke(protoCoins);
        }
        
        public void RetrievedProtoCoins(int amount)
        {
            // The amount is not checked, so a negative amount lowers the count, and nothing stops
            // it going below zero.
            protoCoins += amount;
            OnProtoCoinsUpdate?.Invoke(protoCoins);
        }
        
    }
}
