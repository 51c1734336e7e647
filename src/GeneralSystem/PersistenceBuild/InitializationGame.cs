using System;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.JsonUtilityData;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.PersistenceBuild
{
    /// <summary>
    /// Boot component: tells whether this is the game's first run on this machine and creates the
    /// save folders. Its GameObject must be the first of the boot scene, because
    /// LocalizationSystemManager reads gameFirstIni in its own Awake.
    /// </summary>
    public class InitializationGame : MonoBehaviour
    {
        public static InitializationGame Instance;

        /// <summary>
        /// One folder per FolderEnum value, in the same order, so index 0 is the folder that
        /// Helpers writes for FolderEnum.PlayerDataFolder.
        /// </summary>
        public static readonly string[] FolderNameGameDataUser = Enum.GetNames(typeof(FolderEnum));

        /// <summary>
        /// Saved once the first run has started; a missing value reads 0.
        /// </summary>
        private const string FirstIniKey = "gameFirstIni";

        public bool gameFirstIni;

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);

            gameFirstIni = PersistencePlayerPrefs.LoadPrefsInt(FirstIniKey) == 0;

            foreach (var folder in FolderNameGameDataUser)
            {
                PersistenceJsonUtilityData.CreateFolder(folder);
            }

            if (gameFirstIni)
            {
                PersistencePlayerPrefs.SavePrefsInt(FirstIniKey, 1);
                GameLog.LogMessage("First run of the game on this device", gameObject);
            }
        }
    }
}
