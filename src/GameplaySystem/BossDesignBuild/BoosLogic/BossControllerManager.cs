/*
 * Runs the boss fight: it links the boss's health to the boss UI and to the game's state events,
 * and it swaps the boss's attack sequence whenever the health component reports a new phase. Start
 * sets the frame rate and waits one second before DelayOnEnable, which subscribes every handler,
 * initialises health and the damage manager, and selects the phase 1 sequence. TakeDamage and
 * TakeHealth both go through bossHealth.TakeDamage and broadcast the returned health to
 * OnChangeHealthBoss listeners. BossChangePhase stops the running sequence, then enables the
 * sequence that matches bossHealth.currentBossState.
 */
using System;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater;
using RaldaLor.Scripts.GeneralSystem.DamageManager;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic  
{
    public class BossControllerManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake to run; a later duplicate only logs an error and stays active,
        /// and Instance keeps pointing at the first.
        /// </summary>
        public static BossControllerManager Instance { get; set; }
        
        [SerializeField] private BossHealth bossHealth;
        [SerializeField] private BossAttackSequence phase1Sequence;
        [SerializeField] private BossAttackSequence phase2Sequence;
        [SerializeField] private BossAttackSequence phase3Sequence;
        /// <summary>
        /// The sequence now running. It is null until DelayOnEnable assigns phase1Sequence, and
        /// BossChangePhase calls StopCinematic on it, so that assignment must come before the first
        /// phase change.
        /// </summary>
        private BossAttackSequence currentBossAttackSequence;
        
        
        /// <summary>
        /// Carries the health value returned by bossHealth after damage or healing; DelayOnEnable
        /// adds the boss UI's UpdateHealthBoss.
        /// </summary>
        public Action<float> OnChangeHealthBoss;
        /// <summary>
        /// Raised at the start of every phase change, before the old sequence is stopped.
        /// </summary>
        public Action OnChangeBossPhaseNotify;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("There is more than one instance of BossControllerManager", gameObject);
            }
        }

        private void Start()
        {
            Application.targetFrameRate = 60;
            // Delays all wiring by one second, so the GameGeneralManager, BossInterfaceManager and
            // DamageManager singletons are expected to exist by then.
            Invoke(nameof(DelayOnEnable),1);

        }
        private void DelayOnEnable()
        {
            GameGeneralManager.Instance.OnGameplayStateChange += ChangeGameplay;
            GameGeneralManager.Instance.OnGameStateChange += ChangeGame;

            bossHealth.OnBossChangePhase += BossChangePhase;
            OnChangeHealthBoss += BossInterfaceManager.Instance.UpdateHealthBoss;

            // Health and the damage manager are initialised only after all handlers are attached.
            bossHealth.Ini();
            DamageManager.Instance.Init();
            currentBossAttackSequence = phase1Sequence;
        }

        /// <summary>
        /// Removes the same handlers and reads the other singletons' Instance properties, so those
        /// objects are expected to still exist at that point.
        /// </summary>
        private void OnDisable()
        {
            bossHealth.OnBossChangePhase -= BossChangePhase;

            GameGeneralManager.Instance.OnGameplayStateChange -= ChangeGameplay;
            GameGeneralManager.Instance.OnGameStateChange -= ChangeGame;
            OnChangeHealthBoss -= BossInterfaceManager.Instance.UpdateHealthBoss;
            

        }

        /// <summary>
        /// No GameState triggers any action here; only a value outside the enum reaches the default
        /// case and throws.
        /// </summary>
        private void ChangeGame(GameState state)
        {
            switch (state)
            {
                case GameState.None:
                    break;
                case GameState.MainMenu:
                    break;
                case GameState.Options:
                    break;
                case GameState.LevelSelection:
                    break;
                case GameState.Loading:
                    break;
                case GameState.InGame:
                    break;
                case GameState.GlobalPause:
                    break;
                case GameState.GameOver:
                    break;
                case GameState.ResultsScreen:
                    break;
                case GameState.Saving:
                    break;
                case GameState.LoadingSave:
                    break;
                case GameState.Multiplayer:
                    break;
                case GameState.ExitingGame:
                    break;
                case GameState.SpectatorMode:
                    break;
                case GameState.UnlockingContent:
                    break;
                case GameState.UpdatingResources:
                    break;
                case GameState.SystemTesting:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        /// <summary>
        /// LevelStart is the only state that acts, and it runs bossHealth.Ini() again to reset the
        /// boss for the level; any value outside the enum throws.
        /// </summary>
        private void ChangeGameplay(GameplayState state)
        {
            switch (state)
            {
                case GameplayState.None:
                    break;
                case GameplayState.LevelStart:
                    bossHealth.Ini();
                    break;
                case GameplayState.Playing:
                    break;
                case GameplayState.Paused:
                    break;
                case GameplayState.Victory:
                    break;
                case GameplayState.Defeat:
                    break;
                case GameplayState.SpecialEvent:
                    break;
                case GameplayState.BossPreparation:
                    break;
                case GameplayState.LevelTransition:
                    break;
                case GameplayState.Countdown:
                    break;
                case GameplayState.Tutorial:
                    break;
                case GameplayState.Overtime:
                    break;
                case GameplayState.Cinematic:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        /// <summary>
        /// Expects at least one OnChangeHealthBoss handler, which DelayOnEnable adds, because
        /// Invoke is called with no null check.
        /// </summary>
        public void TakeDamage(float damage)
        {
            float newHealth = bossHealth.TakeDamage(damage);
            OnChangeHealthBoss.Invoke(newHealth);
        }

        /// <summary>
        /// The int amount is sent as negative damage; for example, TakeHealth(20) calls
        /// bossHealth.TakeDamage(-20f), and the returned health is broadcast the same way as after
        /// damage.
        /// </summary>
        public void TakeHealth(int health)
        {
            // BossHealth heals on negative damage.
            float newHealth = bossHealth.TakeDamage(-health);
            OnChangeHealthBoss.Invoke(newHealth);
        }
        

        /// <summary>
        /// Listeners are notified first, then the old sequence's cinematic is stopped, then the new
        /// sequence is chosen. The old sequence gets no other call here.
        /// </summary>
        private void BossChangePhase()
        {
            OnChangeBossPhaseNotify?.Invoke();
            currentBossAttackSequence.StopCinematic();
            // Phase1 selects phase1Sequence again; any other BossState value throws.
            switch (bossHealth.currentBossState)
            {
                case BossState.Phase1:
                    currentBossAttackSequence = phase1Sequence;
                    phase1Sequence.CustomEnable();
                    break;
                case BossState.Phase2:
                    currentBossAttackSequence = phase2Sequence;
                    phase2Sequence.CustomEnable();

                    break;
                case BossState.Phase3:
                    currentBossAttackSequence = phase3Sequence;
                    phase3Sequence.CustomEnable();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reads maxHealth straight from bossHealth, with no caching.
        /// </summary>
        public float MaxLifeBoss()
        {
            return bossHealth.maxHealth;
        }
    }
}
