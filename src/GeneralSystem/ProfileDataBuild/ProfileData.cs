using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.MilestoneBuild;
using RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild;

namespace RaldaLor.Scripts.GeneralSystem.ProfileDataBuild
{
    /// <summary>
    /// The player's saved profile: wallet, energy, progress, personal data and the list of coin
    /// transactions. ProfileDataManager saves it as one JSON object.
    /// </summary>
    [Serializable]
    public class ProfileData
    {
        public int protoCoins;
        public int masterCoins;
        /// <summary>
        /// A new profile starts with full energy; the interface shows it out of 100.
        /// </summary>
        public int energyPower = 100;
        
        public int levelUser;
        public float expUser;
        public Tier tierPlayer;
        
        public string namePlayer;
        public int agePlayer;
        public int imageProfile;
        
        public int totalMatch;
        public int totalComplete;
        public string lastConnection;
        
        public List<TransactionsByPlayer> TransactionsByPlayers = new List<TransactionsByPlayer>();
    }
}
