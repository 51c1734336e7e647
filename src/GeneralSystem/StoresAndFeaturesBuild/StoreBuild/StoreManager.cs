using System;
using System.Threading.Tasks;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    /// <summary>
    /// Runs the store that is open: steps through its items, loads the shown item's model from the
    /// assets of InterfaceStoreManager.storeAssets, shows it through InterfaceStoreManager and buys
    /// it with the player's proto coins.
    /// </summary>
    public class StoreManager : MonoBehaviour
    {
        public static StoreManager Instance;

        public Action<StoreComponentSo> OnChangeStore;
        /// <summary>
        /// True while an item's model is being loaded, false once it has arrived.
        /// </summary>
        public Action<bool> OnAssetIsLoading;

        public StoreComponentSo currentStore;

        private int _currentIndex;
        /// <summary>
        /// Grows with every item shown, so a model that arrives after the player has moved on to
        /// another item is dropped.
        /// </summary>
        private int _showRequest;

        private AssetForStore _currentAsset;
        private AssetReference _currentReference;
        private GameObject _currentModel;

        private StoreItemSo CurrentItem => currentStore.StoreItemSo[_currentIndex];

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }

        /// <summary>
        /// The store becomes current and its first item is shown.
        /// </summary>
        public void EnterToStore(StoreComponentSo store)
        {
            currentStore = store;
            _currentIndex = 0;

            OnChangeStore?.Invoke(store);
            ShowItem();
        }

        /// <summary>
        /// Past the last item it goes back to the first.
        /// </summary>
        public void NextItem()
        {
            _currentIndex = (_currentIndex + 1) % currentStore.StoreItemSo.Length;
            ShowItem();
        }

        /// <summary>
        /// Before the first item it goes to the last.
        /// </summary>
        public void PriorItem()
        {
            _currentIndex = (_currentIndex - 1 + currentStore.StoreItemSo.Length) % currentStore.StoreItemSo.Length;
            ShowItem();
        }

        /// <summary>
        /// Buys the shown item when its buy state allows it: the price leaves the wallet, the
        /// transaction is recorded in the profile and the item is added to the player's assets.
        /// </summary>
        public void GetItem()
        {
            var item = CurrentItem;

            if (_currentAsset == null || GetStateBuy(item, _currentAsset) == StateBuy.Disable)
            {
                GameLog.LogMessage("Item can not be bought: " + item.NameItem, gameObject);
                return;
            }

            ProfileDataManager.Instance.AddProtoCoins(-item.PriceItem, TypeTransaction.Buy.ToString());
            // The amount is negative, so the recorded balance before the purchase is the balance
            // now plus the price.
            InfoPlayerAsset.Instance.AddTransaction(item.NameItem, TypeTransaction.Buy.ToString(), 0, 1,
                -item.PriceItem);
            InfoPlayerAsset.Instance.AddItemToPlayerInventory(item.IndexObject, _currentAsset.TypeAssetsStore);
            // AddTransaction does not save the profile.
            ProfileDataManager.Instance.SaveWithUpdateEntireScreen();

            // The same model stays; only the buy state shown changes.
            UpdateInterfaceItem();
        }

        /// <summary>
        /// Removes the shown model.
        /// </summary>
        public void CleanUp()
        {
            _showRequest++;

            if (_currentModel != null)
            {
                _currentReference.ReleaseInstance(_currentModel);
            }

            _currentModel = null;
            _currentReference = null;
            _currentAsset = null;
        }

        private async void ShowItem()
        {
            int request = ++_showRequest;
            var item = CurrentItem;

            var asset = Array.Find(InterfaceStoreManager.Instance.storeAssets.AssetForStores,
                a => a.IdAssetStore == item.IdAssetStore);
            if (asset == null)
            {
                GameLog.LogWarning("No store asset with id " + item.IdAssetStore, gameObject);
                return;
            }

            var reference = asset.AssetsObject[item.IndexObject];
            GameObject model = await LoadModel(reference);

            // A failed load gives no model (Addressables has already logged why).
            if (model == null)
            {
                return;
            }

            if (request != _showRequest)
            {
                reference.ReleaseInstance(model);
                return;
            }

            CleanUp();
            _currentAsset = asset;
            _currentReference = reference;
            _currentModel = model;

            UpdateInterfaceItem();
        }

        private async Task<GameObject> LoadModel(AssetReference reference)
        {
            OnAssetIsLoading?.Invoke(true);

            var handle = reference.InstantiateAsync();
            await handle.Task;

            OnAssetIsLoading?.Invoke(false);
            return handle.Result;
        }

        private void UpdateInterfaceItem()
        {
            var item = CurrentItem;

            InterfaceStoreManager.Instance.SetNameItem(item.NameItem, item.DescriptionItem, item.PriceItem,
                GetStateBuy(item, _currentAsset), _currentModel, _currentAsset.TypeAssetsStore, item.IndexObject, item);
        }

        /// <summary>
        /// An item can be bought while it is available, the player has at least as many coins as its price
        /// and, for a Unique item, the player does not own it yet.
        /// </summary>
        private static StateBuy GetStateBuy(StoreItemSo item, AssetForStore asset)
        {
            if (item.State == StateItem.NotAvailable || !InfoPlayerAsset.IsEnough(item.PriceItem))
            {
                return StateBuy.Disable;
            }

            if (item.TypeBuy == TypeBuy.Unique && IsOwned(item, asset))
            {
                return StateBuy.Disable;
            }

            return StateBuy.Enable;
        }

        private static bool IsOwned(StoreItemSo item, AssetForStore asset)
        {
            return InfoPlayerAsset.Instance.elementsGetsByPlayer.IdentifierObjectsList.Exists(owned =>
                owned.indexInAsset == item.IndexObject && owned.typeAssetsStore == asset.TypeAssetsStore);
        }
    }
}
