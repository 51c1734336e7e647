/*
 * Keeps one shared instance of the player's play statistics. Start loads the stored counters and
 * total play time from JSON. Each focus loss adds the seconds since the last focus gain to
 * timePlayed and saves it. While enabled, the component subscribes to the ship game manager's
 * state events; its handlers take no action for any listed state and throw for values outside the
 * enum. When resetData is set, disabling the component writes "0" as the stored play time.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem
{
    public class GeneralStats : MonoBehaviour
    {
        /// <summary>
        /// The first instance to run Awake becomes Instance; later ones log an error but stay in
        /// the scene.
        /// </summary>
        public static GeneralStats Instance { get; set;}
        public double timePlayed;
        public int quantityDeaths;
        public int quantityTurboBootsUse;
        public int quantitySlowDownUse;
        public int quantityObjectsDodge;
        public int quantityFuelUse;
        public int quantityOxygenUse;
        private DateTime _startPlayGame;
        public bool resetData;
        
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

        /// <summary>
        /// Unity also calls Reset in the editor when the component is added or reset in the
        /// Inspector; it clears only the stored timePlayed and leaves the counters alone.
        /// </summary>
        private void Reset()
        {
            Helpers.SaveDataToJson("0", FolderEnum.PlayerDataFolder, "timePlayed");
        }
        
        private void Start()
        {
            // A missing key reads as null and is replaced with "0", so that counter starts at 0;
            // stored text that is not a number makes Convert throw.
            string storedTimePlayed = Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "timePlayed") ?? "0";
            quantityTurboBootsUse = Convert.ToInt32(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "quantityTurboBootsUse") ?? "0");
            quantitySlowDownUse = Convert.ToInt32(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "quantitySlowDownUse") ?? "0");
            quantityObjectsDodge = Convert.ToInt32(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "quantityObjectsDodge") ?? "0");
            quantityFuelUse = Convert.ToInt32(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "quantityFuelUse") ?? "0");
            quantityOxygenUse = Convert.ToInt32(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "quantityOxygenUse") ?? "0");
            // This parse and the ToString used when saving both use the current culture.
            timePlayed = Convert.ToDouble(storedTimePlayed);
        }

        private void OnEnable()
        {
            GameManagerShip.Instance.OnStateGeneral += ChangeGeneral;
            GameManagerShip.Instance.OnStateGameplay += ChangeGameplay;
        }

        private void OnDisable()
        {
            // When resetData is set, this returns before unsubscribing from the general-state
            // event.
            if (resetData)
            {
                Reset();
                return;
            }
            GameManagerShip.Instance.OnStateGeneral -= ChangeGeneral;
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
            {
                // Marks the start of the session that the next focus loss will measure.
                _startPlayGame = DateTime.Now;
            }
            else
            {
                // Counts the session up to the focus loss and keeps the total.
                AddSessionTime(DateTime.Now);
                // E.g. focus gained at 10:00:00 and lost at 10:05:30 adds 330 seconds before the
                // total is saved.
                Helpers.SaveDataToJson(timePlayed.ToString(), FolderEnum.PlayerDataFolder, "timePlayed");
            }
        }
        
        private void ChangeGameplay(GameManagerStateGameplay state)
        {
            switch (state)
            {
                case GameManagerStateGameplay.None:
                    break;
                case GameManagerStateGameplay.Start:
                    break;
                case GameManagerStateGameplay.Restart:
                    break;
                case GameManagerStateGameplay.End:

                    break;
                case GameManagerStateGameplay.CompleteLevel:
                    break;
                case GameManagerStateGameplay.Pause:
                    break;
                case GameManagerStateGameplay.Resume:
                    break;
                default:
                    // Only values outside the listed enum members reach this branch.
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }

        private void AddSessionTime(DateTime dateEnd)
        {
            // Local wall-clock time is used, so a change to the system clock during a session
            // changes the measured length.
            TimeSpan duration = dateEnd - _startPlayGame;
            double durationInSeconds = duration.TotalSeconds;
            timePlayed = timePlayed + durationInSeconds;

        }

        private bool IsValidDateTime(string dateString, out DateTime date)
        {
            // When parsing fails, date is left as default(DateTime) and the method returns false.
            return DateTime.TryParse(dateString, out date);
        }

        private void ChangeGeneral(GameManagerStateGeneral state)
        {
            switch (state)
            {
                case GameManagerStateGeneral.Initialization:
                    break;
                case GameManagerStateGeneral.Loading:
                    break;
                case GameManagerStateGeneral.Lobby:
                    break;
                case GameManagerStateGeneral.LobbyWorldSelector:
                    break;
                case GameManagerStateGeneral.Gameplay:
                    break;
                case GameManagerStateGeneral.Settings:
                    break;
                case GameManagerStateGeneral.Selection:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
    }
}
