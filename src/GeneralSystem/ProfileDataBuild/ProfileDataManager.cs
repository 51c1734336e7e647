using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ProfileDataBuild
{
    /// <summary>
    /// Owns the player's profile: loads it in Awake, saves it after every change and raises
    /// OnUpdateInfoPlayer (player data) or OnUpdateWalletPlayer (coins) so the interface shows the
    /// new values.
    /// </summary>
    public class ProfileDataManager : MonoBehaviour
    {
        public static ProfileDataManager Instance;

        private const string ProfileKey = "ProfileData";

        public ProfileData profile;

        public event Action OnUpdateInfoPlayer;
        public event Action OnUpdateWalletPlayer;

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);

            LoadProfile();
        }

        /// <summary>
        /// A missing save gives a new profile. The connection time is written on every load.
        /// </summary>
        private void LoadProfile()
        {
            profile = Helpers.LoadData<ProfileData>(ProfileKey) ?? new ProfileData();

            profile.lastConnection = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            SaveProfile();
        }

        private void SaveProfile()
        {
            Helpers.SaveData(profile, ProfileKey);
        }

        public int ReturnProtoCoins()
        {
            return profile.protoCoins;
        }

        /// <summary>
        /// A negative amount spends coins; the reason only goes to the log.
        /// </summary>
        public void AddProtoCoins(int amount, string reason)
        {
            profile.protoCoins += amount;
            GameLog.LogMessage("ProtoCoins " + amount + " (" + reason + ") => " + profile.protoCoins, gameObject);

            SaveProfile();
            OnUpdateWalletPlayer?.Invoke();
        }

        public void SetName(string namePlayer)
        {
            profile.namePlayer = namePlayer;
            SaveWithUpdateInfo();
        }

        public void SetAge(int agePlayer)
        {
            profile.agePlayer = agePlayer;
            SaveWithUpdateInfo();
        }

        public void SetImageProfile(int imageProfile)
        {
            profile.imageProfile = imageProfile;
            SaveWithUpdateInfo();
        }

        private void SaveWithUpdateInfo()
        {
            SaveProfile();
            OnUpdateInfoPlayer?.Invoke();
        }

        public void CallUpdateEntireInterface()
        {
            OnUpdateInfoPlayer?.Invoke();
            OnUpdateWalletPlayer?.Invoke();
        }

        /// <summary>
        /// For changes made straight on profile (level, transactions): saves them and refreshes
        /// every profile text.
        /// </summary>
        public void SaveWithUpdateEntireScreen()
        {
            SaveProfile();
            CallUpdateEntireInterface();
        }
    }
}
