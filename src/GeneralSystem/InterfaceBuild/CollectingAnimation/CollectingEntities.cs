using DG.Tweening;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.CollectingAnimation
{
    /// <summary>
    /// Coin collecting animation. InterfaceManagerBk sets the static values and then activates this
    /// object: coins fly from startLocation to EndLocation one after another, textCoin counts up to
    /// QuantityToCollect as they arrive, and the object switches itself off when the last one lands.
    /// </summary>
    public class CollectingEntities : MonoBehaviour
    {
        public static int QuantityToCollect;
        public static Transform EndLocation;
        // ReSharper disable once InconsistentNaming
        public static TextMeshProUGUI textCoin;

        [SerializeField] private GameObject coinPrefab;
        [SerializeField] private Transform startLocation;
        /// <summary>
        /// At most this many coins fly; each one then stands for a share of QuantityToCollect.
        /// </summary>
        [SerializeField] private int maxCoinsShown = 10;
        [SerializeField] private float timeToArrive = 1f;
        [SerializeField] private float delayBetweenCoins = 0.1f;

        private int _coinsToArrive;
        private int _coinsArrived;

        private void OnEnable()
        {
            _coinsArrived = 0;
            _coinsToArrive = Mathf.Min(QuantityToCollect, maxCoinsShown);
            textCoin.text = "0";

            if (_coinsToArrive <= 0)
            {
                Invoke(nameof(EndCollect), timeToArrive);
                return;
            }

            for (int i = 0; i < _coinsToArrive; i++)
            {
                var coin = Instantiate(coinPrefab, transform);
                coin.transform.position = startLocation.position;

                coin.transform.DOMove(EndLocation.position, timeToArrive)
                    .SetDelay(i * delayBetweenCoins)
                    .OnComplete(() => CoinArrived(coin));
            }
        }

        /// <summary>
        /// The count shown grows by each coin's share, so the last coin shows exactly
        /// QuantityToCollect: 50 with 10 coins counts 5, 10, ... 50.
        /// </summary>
        private void CoinArrived(GameObject coin)
        {
            _coinsArrived++;
            textCoin.text = (QuantityToCollect * _coinsArrived / _coinsToArrive).ToString();

            Destroy(coin);

            if (_coinsArrived == _coinsToArrive)
            {
                EndCollect();
            }
        }

        private void EndCollect()
        {
            gameObject.SetActive(false);
        }
    }
}
