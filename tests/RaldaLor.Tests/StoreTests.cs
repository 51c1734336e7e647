/*
 * Drives the store screen as the lobby scene builds it. A profile with coins, the player's
 * owned-asset record, StoreManager, PositionerStore and InterfaceStoreManager are made, with item
 * models loaded from Addressables by key. Each test opens a store through OpenStore, presses
 * interface buttons by sending messages, then checks the labels, the coin balance and the saved
 * profile and asset data, along with which cloned model is shown and where it is placed. Scene
 * must run before Open or Press, because both use the fields it fills.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.Ship;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild;
using RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// The store screen as the lobby scene holds it: profile, player assets, the store managers and their
    /// interface, with item models served by Addressables.
    /// </summary>
    public class StoreTests : GameTest
    {
        /// <summary>
        /// The key is unique to each test instance, so the Addressables registrations of different
        /// tests cannot collide.
        /// </summary>
        private readonly string _key = "store-" + Guid.NewGuid().ToString("N");
        private ProfileDataManager _profile;
        private InfoPlayerAsset _assets;
        private InterfaceStoreManager _ui;
        private GameObject _buyable;
        private GameObject _shipStats;
        private Transform _spotA;
        private Transform _spotB;

        /// <summary>
        /// An item's idAssetStore links it to the AssetForStore with the same id, and indexObject
        /// selects the model reference inside that set.
        /// </summary>
        private static StoreItemSo Item(string name, int index, int price, TypeBuy typeBuy)
        {
            var item = ScriptableObject.CreateInstance<StoreItemSo>();
            Set(item, "nameItem", name);
            Set(item, "idAssetStore", "ships");
            Set(item, "indexObject", index);
            Set(item, "priceItem", price);
            Set(item, "typeBuy", typeBuy);
            return item;
        }

        private static StoreComponentSo Store(string name, params StoreItemSo[] items)
        {
            var store = ScriptableObject.CreateInstance<StoreComponentSo>();
            Set(store, "nameComponent", name);
            Set(store, "storeItemSo", items);
            return store;
        }

        /// <summary>The store scene with the player's coins; PositionerStore places the stores' items.</summary>
        private void Scene(int coins, params StoreComponentSo[] stores)
        {
            _profile = Make<ProfileDataManager>();
            _profile.AddProtoCoins(coins, "start");
            _assets = Make<InfoPlayerAsset>();

            // The model templates sit under an inactive parent and are registered under the keys
            // _key+0 to _key+2. Both asset sets share the same references, so only their id and
            // type differ.
            var prefabs = Inactive("prefabs");
            var references = new AssetReference[3];
            for (int i = 0; i < references.Length; i++)
            {
                var model = NewChild(prefabs, "model" + i);
                references[i] = new AssetReference(_key + i);
                Addressables.RegisterAsset(references[i], model);
            }

            var ships = new AssetForStore();
            Set(ships, "idAssetStore", "ships");
            Set(ships, "typeAssetsStore", TypeAssetsStore.Ship);
            Set(ships, "assetsObject", references);
            var decor = new AssetForStore();
            Set(decor, "idAssetStore", "decor");
            Set(decor, "typeAssetsStore", TypeAssetsStore.Esthetics);
            Set(decor, "assetsObject", references);
            var storeAssets = ScriptableObject.CreateInstance<StoreAssetsSo>();
            Set(storeAssets, "assetForStores", new[] { ships, decor });

            Make<StoreManager>();
            // The first store passed to PositionerStore shows its item at spotA and the second at
            // spotB.
            _spotA = new GameObject("spotA").transform;
            _spotA.position = new Vector3(5, 0, 0);
            _spotB = new GameObject("spotB").transform;
            _spotB.position = new Vector3(0, 0, 9);
            Make<PositionerStore>(p =>
            {
                Set(p, "storeComponents", stores);
                Set(p, "positionSMainObject", new[] { _spotA, _spotB });
            });

            Make<InterfaceManagerBk>(b => Set(b, "loadingAssets", Make<InteractionFeelComponent>()));
            _ui = Make<InterfaceStoreManager>(ui =>
            {
                ui.storeAssets = storeAssets;
                ui.nameItemLabel = Make<TextMeshProUGUI>();
                ui.descriptionItemLabel = Make<TextMeshProUGUI>();
                ui.priceItemLabel = Make<TextMeshProUGUI>();
                // The buy-available and ship-stats states wrap tracked objects, so the tests can
                // read whether each state is shown.
                ui.availableState = Feel(_buyable = new GameObject("buyable"));
                ui.notAvailableState = Make<InteractionFeelComponent>();
                ui.statsShip = Feel(_shipStats = new GameObject("shipStats"));
                ui.statsShipInterface = Make<StatsShipInterface>();
            });
        }

        /// <summary>A store button: its OpenStore enters the store, as the button's click would call it.</summary>
        private static void Open(StoreComponentSo store)
        {
            var open = Make<OpenStore>(o =>
            {
                Set(o, "storeSettings", store);
                Set(o, "operationOnEnter", Make<InteractionFeelComponent>());
            });
            // Calls ActiveStore by name, as the button would. The short run that follows gives the
            // model time to load and be placed.
            open.SendMessage("ActiveStore");
            EngineLoop.Run(0.1f);
        }

        private void Press(string button)
        {
            _ui.SendMessage(button);
            EngineLoop.Run(0.1f);
        }

        /// <summary>The item models loaded into the scene.</summary>
        private static GameObject[] Models() => Array.FindAll(SceneManager.GetActiveScene().GetRootGameObjects(),
            go => go != null && go.name.EndsWith("(Clone)"));

        private static GameObject ShownModel() => Array.Find(Models(), go => go.activeInHierarchy);

        [Fact]
        public void BuyingTheShownItemSpendsCoinsAndRecordsTheItemAndTheTransaction()
        {
            var hangar = Store("Hangar", Item("Ray", 0, 30, TypeBuy.Unique), Item("Eel", 1, 50, TypeBuy.Unique));
            Scene(100, hangar);
            Open(hangar);

            Assert.Equal("Ray", _ui.nameItemLabel.text);
            Assert.Equal(30.ToString("N0"), _ui.priceItemLabel.text);
            Assert.Equal(_spotA.position, ShownModel().transform.position);
            Assert.True(_buyable.activeSelf);

            // Buying Ray at 30 from 100 coins leaves 70. The saved profile records one transaction
            // with a balance of 100 before and 70 after, and one owned Ship asset at index 0.
            Press("Buy");

            Assert.Equal(70, _profile.profile.protoCoins);
            var saved = Helpers.LoadData<ProfileData>("ProfileData");
            Assert.Equal(70, saved.protoCoins);
            var transaction = Assert.Single(saved.TransactionsByPlayers);
            Assert.Equal("Ray", transaction.description);
            Assert.Equal(100, transaction.playerBalanceBefore);
            Assert.Equal(70, transaction.playerBalanceAfter);
            var owned = Assert.Single(Helpers.LoadData<IdentifierAssetsPlayer>("InfoPlayerAsset").IdentifierObjectsList);
            Assert.Equal(0, owned.indexInAsset);
            Assert.Equal(TypeAssetsStore.Ship, owned.typeAssetsStore);
            // The buy state is hidden after the purchase because a Unique item is now owned.
            Assert.False(_buyable.activeSelf);
        }

        [Theory]
        [InlineData(TypeBuy.Unique, 30, 1)]
        [InlineData(TypeBuy.Multiple, 0, 2)]
        public void OnlyAUniqueItemIsRefusedASecondTime(TypeBuy typeBuy, int coinsLeft, int owned)
        {
            // The second Multiple buy spends the last 30 coins: a balance equal to the price is enough.
            var hangar = Store("Hangar", Item("Ray", 0, 30, typeBuy));
            // With 60 coins and a price of 30, a Unique item is bought once and then refused,
            // leaving 30 coins. A Multiple item is bought twice, leaving 0.
            Scene(60, hangar);
            Open(hangar);

            Press("Buy");
            Press("Buy");

            Assert.Equal(coinsLeft, _profile.profile.protoCoins);
            Assert.Equal(owned, _assets.elementsGetsByPlayer.IdentifierObjectsList.Count);
            Assert.Equal(owned, _profile.profile.TransactionsByPlayers.Count);
        }

        [Fact]
        public void WithoutEnoughCoinsNothingIsBought()
        {
            var hangar = Store("Hangar", Item("Ray", 0, 30, TypeBuy.Unique));
            // 20 coins are below the price of 30, so the buy state is hidden from the start and
            // pressing Buy changes nothing.
            Scene(20, hangar);
            Open(hangar);

            Assert.False(_buyable.activeSelf);
            Press("Buy");

            Assert.Equal(20, _profile.profile.protoCoins);
            Assert.Empty(_profile.profile.TransactionsByPlayers);
            Assert.Empty(_assets.elementsGetsByPlayer.IdentifierObjectsList);
        }

        [Fact]
        public void NextAndPriorStepThroughTheItemsWrappingAroundAndShowOneModel()
        {
            var hangar = Store("Hangar", Item("Ray", 0, 30, TypeBuy.Unique), Item("Eel", 1, 50, TypeBuy.Unique),
                Item("Orca", 2, 90, TypeBuy.Unique));
            Scene(100, hangar);
            Open(hangar);

            // From the first item, Prior wraps to the last, Orca with model2. Two Next presses
            // wrap to index 0 and then reach index 1, Eel.
            Press("PriorButton");
            Assert.Equal("Orca", _ui.nameItemLabel.text);
            Assert.Equal("model2(Clone)", ShownModel().name);
            Press("NextButton");
            Press("NextButton");
            Assert.Equal("Eel", _ui.nameItemLabel.text);
            // Only one clone remains in the scene, so stepping removes the previous model instead
            // of stacking models.
            Assert.Equal("model1(Clone)", Assert.Single(Models()).name);
        }

        [Fact]
        public void EachStoreShowsItsItemAtItsOwnSpotWithShipStatsOnlyForAShip()
        {
            var hangar = Store("Hangar", Item("Ray", 0, 30, TypeBuy.Unique));
            // Set returns the item here, and its idAssetStore is changed to "decor", an Esthetics
            // set, so the garage item is not a ship and ship stats are hidden.
            var garage = Store("Garage", Set(Item("Eel", 1, 50, TypeBuy.Unique), "idAssetStore", "decor"));
            Scene(100, hangar, garage);

            Open(hangar);
            Assert.True(_shipStats.activeSelf);
            Open(garage);

            Assert.Equal("Eel", _ui.nameItemLabel.text);
            Assert.Equal(_spotB.position, ShownModel().transform.position);
            Assert.False(_shipStats.activeSelf);
        }

        [Fact]
        public void ClosingTheStoreScreenRemovesTheShownModel()
        {
            var hangar = Store("Hangar", Item("Ray", 0, 30, TypeBuy.Unique));
            Scene(100, hangar);
            Open(hangar);
            Assert.NotNull(ShownModel());

            // Deactivating the interface object is expected to remove the shown model after a
            // short run.
            _ui.gameObject.SetActive(false);
            EngineLoop.Run(0.1f);

            Assert.Null(ShownModel());
        }
    }
}
