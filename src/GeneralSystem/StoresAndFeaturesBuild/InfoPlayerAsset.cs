/*
 * Keeps a stored list of the assets the player got from the store and records currency
 * transactions on the player profile. A single MonoBehaviour registers itself as the static
 * Instance in Awake and reloads the list under the "InfoPlayerAsset" key each time it is enabled.
 * AddItemToPlayerInventory appends a dated entry and writes the whole list back at once.
 * AddTransaction only appends to ProfileDataManager's profile and does not save anything itself.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild
{
    using System;
    using System.Collections.Generic;
    using GeneralSystem.ProfileDataBuild;
    using UnityEngine;
    using UtilsBuild;

    public class InfoPlayerAsset : MonoBehaviour
    {
        /// <summary>
        /// Replaced as a whole by Load, so callers should not keep a reference to it across a
        /// re-enable.
        /// </summary>
        public IdentifierAssetsPlayer elementsGetsByPlayer;

        public static InfoPlayerAsset Instance { get; set; }
        
        private void Awake()
        {
            // A second instance only logs the error: it is not destroyed, and it still loads its
            // own copy in OnEnable.
            if (Instance == null)
            {
                Instance = this;
                return;
            }
            
            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }

        private void OnEnable()
        {
            // Re-reads the stored list on every enable. Nothing is lost, because each added item
            // is saved at once.
            Load();
        }
        
        public void Load()
        {
            elementsGetsByPlayer = Helpers.LoadData<IdentifierAssetsPlayer>("InfoPlayerAsset");

            // A null load result becomes an empty wrapper, so AddItemToPlayerInventory can add to
            // the list without a null check.
            if (elementsGetsByPlayer == null)
            {
                elementsGetsByPlayer = new IdentifierAssetsPlayer();
            }
        }

        public void AddItemToPlayerInventory(int index, StoreBuild.TypeAssetsStore type)
        {
            var itemToAdd = new IdentifierObjects
            {
                indexInAsset = index,
                typeAssetsStore = type,
                date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            
            elementsGetsByPlayer.IdentifierObjectsList.Add(itemToAdd);
            // The full list is rewritten on each add, not just the new entry.
            Save();
        }

        private void Save()
        {
            Helpers.SaveData(elementsGetsByPlayer, "InfoPlayerAsset");
        }

        /// <summary>
        /// A balance equal to the price counts as enough.
        /// </summary>
        public static bool IsEnough(int price)
        {
            return ProfileDataManager.Instance.ReturnProtoCoins() >= price;
        }

        public void AddTransaction(string descriptionTransaction, string typeTransaction, int currencyTransaction, int quantityTransaction, float amountTransaction)
        {
            float balanceBefore = 0;
            float balanceAfter = 0;
            // Only currency 0 gets balances taken from protoCoins. Any other currency records 0
            // for both the before and after balance.
            if (currencyTransaction == 0)
            {
                // The before balance is the current coins minus the amount, clamped at zero. For
                // example, with 100 coins and an amount of 30 it is 70 and the after balance is
                // 100. With 20 coins and an amount of 30 it is 0.
                balanceBefore = ProfileDataManager.Instance.profile.protoCoins - amountTransaction;
                if (balanceBefore < 0)
                {
                    balanceBefore = 0;
                }

                balanceAfter = ProfileDataManager.Instance.profile.protoCoins;
            }
            
            // The id is eight characters from Helpers.RandomStringGenerator, and nothing here
            // checks it against earlier ids.
            var transactionUseItem = new TransactionsByPlayer
            {
                id = Helpers.RandomStringGenerator(8),
                date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                description = descriptionTransaction,
                type = typeTransaction,
                currency = currencyTransaction,
                quantity = quantityTransaction,
                amount = amountTransaction,
                playerBalanceBefore = balanceBefore,
                playerBalanceAfter = balanceAfter
            };
            // Added to the in-memory profile only. It persists only when the profile itself is
            // saved elsewhere.
            ProfileDataManager.Instance.profile.TransactionsByPlayers.Add(transactionUseItem);
        }
    }

    /// <summary>
    /// One logged transaction. The balances are stored as double, although AddTransaction computes
    /// them as float.
    /// </summary>
    [Serializable]
    public class TransactionsByPlayer
    {
        public string id;
        public string date;
        public string description;
        public string type;
        public int currency;
        public int quantity;
        public double amount;
        public double playerBalanceBefore;
        public double playerBalanceAfter;
    }
    
    [Serializable]
    public class IdentifierAssetsPlayer
    {
        /// <summary>
        /// Initialized so that a fresh wrapper, including the fallback in Load, has a list ready to
        /// add to.
        /// </summary>
        public List<IdentifierObjects> IdentifierObjectsList = new List<IdentifierObjects>();
    }
}
