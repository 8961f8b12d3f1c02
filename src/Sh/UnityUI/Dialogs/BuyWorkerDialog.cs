/*
 * Shows how many workers the location has against the maximum and sells the next worker for
 * diamonds. Awake creates one marker per possible worker and calls Refresh. Refresh lights the
 * markers up to the current count and shows either the price of the next worker or a label saying
 * the maximum is reached. OnBuyButtonClicked checks the diamonds, sends the purchase to the
 * server, applies the cost and the new worker locally, and refreshes.
 */
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class BuyWorkerDialog : BaseDialog
    {
        [SerializeField] private Image _worker;
        [SerializeField] private GridLayoutGroup _countsGrid;
        [SerializeField] private Text _countLabel;
        [SerializeField] private PriceView _price;
        [SerializeField] private RectTransform _maxCountLabel;
        [SerializeField] private RectTransform _button;
        [SerializeField] private Sprite _activeSprite;
        [SerializeField] private Sprite _inactiveSprite;
        [SerializeField] private Image _pointPrefab;
        [SerializeField] private RawIconLoader _iconLoader;

        protected void Awake()
        {
            // The worker image stays hidden until the icon loader's callback shows it.
            _worker.gameObject.SetActive(false);
            _iconLoader.Load(_worker, () => { _worker.gameObject.SetActive(true); }, "workman");

            int maxCount = DataHelper.GetMaxPossibleWorkersCount();
            for (int i = 0; i < maxCount; i++)
            {
                var point = Instantiate(_pointPrefab, _countsGrid.transform, false);
                point.gameObject.SetActive(true);
                point.sprite = _inactiveSprite;
            }

            Refresh();
        }

        protected void OnDestroy()
        {

        }

        private void Refresh()
        {
            int maxCount = DataHelper.GetMaxPossibleWorkersCount();
            int workerCount = Game.Instance.Location.WorkersCount;

            _countLabel.text = Localization.Get("LID.Window.BuyWorkerDialog.CountLabel") + " " + workerCount + "/" + maxCount;

            
            // Marks the first workerCount children of the grid as owned; the rest keep the
            // inactive sprite set in Awake.
            for (int i = 0; i < workerCount; i++)
            {
                var point = _countsGrid.transform.GetChild(i);
                var image = point.GetComponent<Image>();
                image.sprite = _activeSprite;
            }

            if (maxCount > workerCount)
            {
                // The price depends on how many workers the location already has.
                var price = DataHelper.GetPriceForBuyWorker(Game.Instance.Location.WorkersCount);
                _price.Init(ResourceType.DIAMOND, price);
            }
            else
            {
                // At the maximum, the buy button is replaced by the max-count label.
                _button.gameObject.SetActive(false);
                _maxCountLabel.gameObject.SetActive(true);
            }
        }

        public void OnBuyButtonClicked()
        {
            var price = new ResourcesCollection(ResourceType.DIAMOND, DataHelper.GetPriceForBuyWorker(Game.Instance.Location.WorkersCount));
            // If the check fails for lack of diamonds, this callback reopens this dialog.
            CheckerCase checker = CheckerCaseFactory.CreateForHasEnoughResources(price, () =>
            {
                Main.Instance.GuiManager.ShowDialog<BuyWorkerDialog>();
            });

            if (ComplexChecker.CheckAndShowDialog(checker, OnBuyButtonClicked))
            {
                // The request is built before AddWorker, so it carries the same count that set
                // this purchase's price.
                var request = new ExtendedGameRequest<BuyWorkerRequest>(BaseRequest.Types.Type.BUY_WORKER, BuyWorkerRequest.Cmd, new BuyWorkerRequest(Game.Instance.Location.WorkersCount));
                ServerConnector.Instance.Send(request);

                // The price is inverted and applied as a delta, which takes the diamonds off the
                // local resources right after the request is sent.
                Game.Instance.Location.OurResources.DeltaResources(price.Invert());
                Game.Instance.Location.AddWorker();

                Refresh();
            }
            else
            {
                // A failed check hides this dialog; the restore callback above can open it again.
                Hide(false);
            }
        }
    }
}
