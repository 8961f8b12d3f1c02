/*
 * Fills the dialog from an ITravelInfoController chosen by one of the public Init methods, and
 * every later method reads that stored controller. Rewards are placed at once. Enemies are shown
 * either immediately or once the controller has fetched their info, in both cases through
 * ShowEnemies. The Go button checks the full travel price and, if the check passes, hides the
 * dialog and starts the travel. The controller is destroyed with the dialog.
 */
using Sh.Checkers;
using Sh.Portal;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.TravelInfo;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// What a travel point holds before the player goes there: its title, price, enemies with
    /// their power and rewards, as its controller (simple, invasion, festival, portal) gives them.
    /// Going there first checks that the price can be paid.
    /// </summary>
    public class TravelInfoDialog : BaseDialog
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _price;
        [SerializeField] private Text _enemiesPower;
        [SerializeField] private RectTransform _enemiesContainer;
        [SerializeField] private RectTransform _rewardsContainer;
        [SerializeField] private EnemySlot _mobPrefab;
        [SerializeField] private UnitWarriorSlot _unitWarriorSlotPrefab;

        private ITravelInfoController _controller;

        public void InitSimple(TravelPoint point, int zoneId)
        {
            Init(new SimpleTravelInfoController(point, zoneId));
        }

        public void InitInvasion(TravelPoint point, int zoneId)
        {
            Init(new InvasionTravelInfoController(point, zoneId));
        }

        public void InitFestival(TravelPoint point, int zoneId)
        {
            Init(new FestivalTravelInfoController(point, zoneId));
        }

        public void InitPortal(PortalLevel level)
        {
            Init(new PortalTravelInfoController(level));
        }

        public void InitDuel(ServerInteraction.DuelBidInfoResponse info, System.Action onGo)
        {
            Init(new DuelTravelInfoController(info, onGo));
        }

        private void Init(ITravelInfoController controller)
        {
            _controller = controller;
            _title.text = controller.GetLocalizedTitle();
            // Only the FOOD entry of the price is displayed, though the Go check uses the whole
            // price.
            _price.text = StringUtils.FormatInt(controller.GetTravelPrice().Opt(ResourceType.FOOD));

            foreach (BaseRewardSlot slot in controller.GenerateRewardSlots())
            {
                var resourceSlot = slot as ResourceRewardSlot;
                // Resource slots that the controller wants skipped are destroyed. The rest move
                // into the rewards container and keep their local layout, because
                // worldPositionStays is false.
                if (resourceSlot != null && controller.IsSkipResourcesRewardNeeded(resourceSlot.GetResourceType()))
                {
                    Destroy(slot.gameObject);
                    continue;
                }
                slot.transform.SetParent(_rewardsContainer, false);
            }

            if (controller.EnemyInfoInitialized())
            {
                ShowEnemies();
            }
            else
            {
                // Enemy info may arrive later, so ShowEnemies is the callback and the same code
                // runs in both cases.
                controller.RequestEnemyInfo(ShowEnemies);
            }
        }

        private void ShowEnemies()
        {
            // Each call rebuilds the enemy list rather than appending, so repeated calls leave no
            // duplicates.
            foreach (Transform child in _enemiesContainer)
            {
                Destroy(child.gameObject);
            }
            foreach (GameObject enemy in _controller.GenerateEnemiesSlots(_mobPrefab, _unitWarriorSlotPrefab))
            {
                enemy.transform.SetParent(_enemiesContainer, false);
            }
            _enemiesPower.text = StringUtils.FormatInt(_controller.CalculateEnemiesPower());
        }

        public void OnGoButtonClick()
        {
            CheckerCase checker = CheckerCaseFactory.CreateForHasEnoughResources(_controller.GetTravelPrice(), _controller.CheckerRestoreDialogCallback);
            // This method is handed to the check as its callback. Travel starts only when the
            // check returns true.
            if (checker.CheckAndShowDialog(OnGoButtonClick))
            {
                Hide(true);
                _controller.GoToTravel();
            }
        }

        protected void OnDestroy()
        {
            // The controller is null if the dialog is destroyed before any Init ran.
            if (_controller != null)
            {
                _controller.Destroy();
            }
        }
    }
}
