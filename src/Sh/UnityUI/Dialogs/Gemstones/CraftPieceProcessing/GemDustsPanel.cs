/*
 * Switches its controls between two modes. The Init taking the chosen pieces shows the preview
 * before a diffusion starts. The Init taking the room shows a diffusion in progress. Button clicks
 * are only forwarded to three events, so the owning panel decides what happens, and it must call
 * the right Init again whenever the room's state changes.
 */
using System;
using System.Collections.Generic;
using Sh.Rooms.Gemstomes;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.CraftPieceProcessing
{
    /// <summary>
    /// The diffusion panel's result side: before a diffusion, the dust the chosen pieces give, its
    /// time and price and the start button; while one runs, the speed-up (with its diamond price)
    /// or, when done, the collect button.
    /// </summary>
    public class GemDustsPanel : MonoBehaviour
    {
        [SerializeField] private Text _dustText;
        [SerializeField] private Text _timeText;
        [SerializeField] private PriceView _price;
        [SerializeField] private Button _startButton;
        [SerializeField] private Button _speedUpButton;
        [SerializeField] private PriceView _speedUpPrice;
        [SerializeField] private Button _collectButton;

        public event Action OnStartDiffuse;
        public event Action OnSpeedUpDiffuse;
        public event Action OnCollect;

        private void Awake()
        {
            // The event is read at click time, so handlers added after Awake are still reached.
            // With no handler, a click does nothing.
            _startButton.onClick.AddListener(() => Raise(OnStartDiffuse));
            _speedUpButton.onClick.AddListener(() => Raise(OnSpeedUpDiffuse));
            _collectButton.onClick.AddListener(() => Raise(OnCollect));
        }

        public void Init(IList<GemCraftPieceData> items, int time, Settings.Resources price)
        {
            // The dust from all chosen pieces, one resource per line.
            _dustText.text = CraftPiecesDiffuseUtils.GetResourcesFromCraftPieces(items).ToString("\n");
            _timeText.text = DateUtils.FormatSeconds(time, 3);
            // An empty price hides the price view. Otherwise only its first entry is shown.
            _price.gameObject.SetActive(price.ValuesCount > 0);
            if (price.ValuesCount > 0)
            {
                _price.Init(price.ValuesList[0].Type, price.ValuesList[0].Value);
            }

            _startButton.gameObject.SetActive(true);
            // With no pieces chosen, the start button stays visible but can't be pressed.
            _startButton.interactable = items.Count > 0;
            _speedUpButton.gameObject.SetActive(false);
            _collectButton.gameObject.SetActive(false);
        }

        public void Init(GemstonesRoom room)
        {
            // Exactly one of collect and speed-up is shown. The speed-up diamond price is only
            // refreshed when speed-up is the one shown.
            bool canCollect = room.CanCollectDust();
            _startButton.gameObject.SetActive(false);
            _price.gameObject.SetActive(false);
            _collectButton.gameObject.SetActive(canCollect);
            _speedUpButton.gameObject.SetActive(!canCollect);
            if (!canCollect)
            {
                _speedUpPrice.Init(ResourceType.DIAMOND, room.GetForcePriceInDiamonds());
            }
        }

        private static void Raise(Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
