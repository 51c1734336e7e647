/*
 * Binds the store screen to StoreManager. Navigation and purchase buttons forward to StoreManager,
 * and SetNameItem displays the current item. SetNameItem writes the name, description and price
 * labels, sets the availability state, swaps the stats panel for ships and places the item's
 * object in the store display. While enabled, the store's asset-loading event goes to the
 * InterfaceManagerBk loading handler; disabling unhooks it and asks StoreManager to clean up.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.CameraBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store
{
    public class InterfaceStoreManager : MonoBehaviour
    {
        public static InterfaceStoreManager Instance { get; set; }

        //---VARIABLES----
        public StoreAssetsSo storeAssets;
        public TextMeshProUGUI nameItemLabel;
        public TextMeshProUGUI descriptionItemLabel;
        public TextMeshProUGUI priceItemLabel;

        public InteractionFeelComponent availableState;
        public InteractionFeelComponent notAvailableState;
        public InteractionFeelComponent getState;
        public InteractionFeelComponent viewModeInteraction;
        public InteractionFeelComponent statsShip;
        public InteractionFeelComponent statsEsthectic4s;

        public Ship.StatsShipInterface statsShipInterface;
        /// <summary>
        /// Stats panel shown for the previous item, kept so the next item can hide it before
        /// showing its own.
        /// </summary>
        private InteractionFeelComponent currentStats;

        //----------------
        //----METHOD------
        //----------------
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                return;
            }

            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }


        private void OnEnable()
        {
            // The same handler is added on enable and removed on disable, so repeated open and
            // close cycles keep one subscription.
            StoreManager.Instance.OnAssetIsLoading += InterfaceManagerBk.Instance.LoadingAssetProcess;
        }

        private void OnDisable()
        {
            StoreManager.Instance.CleanUp();
            StoreManager.Instance.OnAssetIsLoading -= InterfaceManagerBk.Instance.LoadingAssetProcess;
        }

        public void Buy()
        {
            StoreManager.Instance.GetItem();
        }

        public void NextButton()
        {
            StoreManager.Instance.NextItem();
        }

        public void PriorButton()
        {
            StoreManager.Instance.PriorItem();
        }

        public void EnterViewMode()
        {
            // The feel event fires before the camera enters view mode, which orbits the position
            // of the store's main displayed object.
            viewModeInteraction.FeelEvent();
            CameraOrbit.Instance.EnterViewMode(PositionerStore.Instance._positionMainObject.position,
                viewModeInteraction);
        }

        public void SetNameItem(string nameItem, string descriptionItem, int price, StateBuy stateBuy,
            GameObject obj, TypeAssetsStore typeAsset,
            int indexObject, StoreItemSo data)
        {
            // Both states start off so that only the branches below decide what is shown.
            availableState.DisableAction();
            notAvailableState.DisableAction();

            nameItemLabel.text = nameItem;
            descriptionItemLabel.text = descriptionItem;
            // "N0" adds group separators and drops decimals; for example, 12500 becomes "12,500"
            // under an English culture.
            priceItemLabel.text = price.ToString("N0");

            // An item whose data is NotAvailable keeps the available state off whatever stateBuy
            // says; otherwise Enable shows it and Disable hides it.
            if (data.State == StateItem.NotAvailable)
            {
                availableState.DisableAction();
            }
            else
            {
                switch (stateBuy)
                {
                    case StateBuy.Enable:
                        availableState.EnableAction();
                        break;
                    case StateBuy.Disable:
                        availableState.DisableAction();

                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(stateBuy), stateBuy, null);
                }
            }


            // Esthetics items do not enable a stats panel, so once the previous panel is hidden
            // none is visible for them.
            if (currentStats)
                currentStats.DisableAction();

            switch (typeAsset)
            {
                case TypeAssetsStore.Ship:
                    statsShip.EnableAction();
                    currentStats = statsShip;

                    FindShipStats(indexObject);
                    PositionerStore.Instance.SetObjectInPosition(obj);
                    break;

                case TypeAssetsStore.Esthetics:
                    PositionerStore.Instance.SetObjectInPosition(obj);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(typeAsset), typeAsset, null);
            }
        }

        private void FindShipStats(int index)
        {
            statsShipInterface.Execute();
        }
    }
}
