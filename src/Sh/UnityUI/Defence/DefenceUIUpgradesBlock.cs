/*
 * A plain serializable block, not a component, so it gets no Unity messages. Its host calls Init
 * to bind a defence type, Update to advance the progress, and Clear to unbind. Refresh chooses
 * which of the four roots to show from three things: whether the type is upgrading, whether it has
 * a next grade, and the local upgrade-view flag. Changes to that flag are reported through the
 * host's callback.
 */
using System;
using System.Linq;
using Sh.Defence;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Defence
{
    /// <summary>
    /// Bottom panel for the selected type's grade: the button that opens the upgrade view, the
    /// upgrade's price and time (start or instant), or the running upgrade's time left and the
    /// diamonds that finish it. The subtypes block shows upgrade descriptions while the upgrade
    /// view is open.
    /// </summary>
    [Serializable]
    public class DefenceUIUpgradesBlock
    {
        [SerializeField]
        private GameObject _goToUpgradeRoot;
        [SerializeField]
        private GameObject _upgradeRoot;
        [SerializeField]
        private GameObject _progressRoot;
        [SerializeField]
        private GameObject _maxGradeRoot;
        [SerializeField]
        private Text _lockedText;
        [SerializeField]
        private Button _startUpgradeButton;
        [SerializeField]
        private PriceView _upgradePrice;
        [SerializeField]
        private Text _upgradeTime;
        [SerializeField]
        private PriceView _instantUpgradePrice;
        [SerializeField]
        private Image _progressBar;
        [SerializeField]
        private Text _timeLeft;
        [SerializeField]
        private PriceView _forcePrice;

        private ArsenalRoom _room;
        private IDefenceTypeRecord _defenceType;
        private Action<bool> _setUpgradeState;
        /// <summary>
        /// Changed only through SetUpgradeView, which reports each change to the host.
        /// </summary>
        private bool _upgradeView;

        public void Init(ArsenalRoom room, IDefenceTypeRecord defenceType, Action<bool> setUpgradeState)
        {
            // Clear unhooks any previously bound type, so a second Init never leaves double
            // subscriptions. It also closes the view through the old callback before the new one
            // is stored.
            Clear();
            _room = room;
            _defenceType = defenceType;
            _setUpgradeState = setUpgradeState;
            _defenceType.UpgradeState.OnUpgradeStart += Refresh;
            _defenceType.UpgradeState.OnUpgradeComplete += OnUpgradeComplete;
            Refresh();
        }

        public void Clear()
        {
            if (_defenceType != null)
            {
                _defenceType.UpgradeState.OnUpgradeStart -= Refresh;
                _defenceType.UpgradeState.OnUpgradeComplete -= OnUpgradeComplete;
                _defenceType = null;
            }

            SetUpgradeView(false);
            _room = null;
            _setUpgradeState = null;
        }

        public void GoToUpgrade()
        {
            SetUpgradeView(true);
            Refresh();
        }

        public void BackFromUpgrade()
        {
            SetUpgradeView(false);
            Refresh();
        }

        /// <summary>
        /// Each frame while the type upgrades: its progress, time left and the price to finish it.
        /// </summary>
        public void Update()
        {
            // Returns at once when nothing is bound or no upgrade is running, so the host can call
            // it unconditionally.
            if (_defenceType == null || !_defenceType.UpgradeState.IsUpgrading())
                return;

            IUpgradeState state = _defenceType.UpgradeState;
            int fullTime = state.GetFullUpgradeTime();
            // A zero full time shows a full bar instead of dividing by zero. For example, 30 of
            // 120 seconds done gives 0.25.
            _progressBar.fillAmount = fullTime > 0 ? (float) state.GetCompletedUpgradeTime() / fullTime : 1f;
            _timeLeft.text = DateUtils.FormatSeconds(state.GetLeftUpdateTime(), 2);
            // The finishing price is recomputed on each call from the seconds still left.
            _forcePrice.Init(ResourceType.DIAMOND, MoneyUtils.GetDiamondsToForce(state.GetLeftUpdateTime(),
                ProcessTimeCost.Types.ProcessType.UPGRADE_DEFENCE_OBJECT_PROCESS));
        }

        private void OnUpgradeComplete()
        {
            // Completion closes the upgrade view and redraws for the new grade.
            SetUpgradeView(false);
            Refresh();
        }

        private void SetUpgradeView(bool upgradeView)
        {
            // Unchanged values return early, so the host is never told the same state twice.
            if (_upgradeView == upgradeView)
                return;
            _upgradeView = upgradeView;
            if (_setUpgradeState != null)
                _setUpgradeState(upgradeView);
        }

        private void Refresh()
        {
            if (_defenceType == null)
                return;

            // Progress shows while upgrading; max grade when idle with no next grade.
            // Go-to-upgrade needs idle, a next grade, the view closed and the type unlocked. The
            // upgrade root needs idle, a next grade and the view open. A locked type with the view
            // closed shows none of them.
            bool upgrading = _defenceType.UpgradeState.IsUpgrading();
            bool hasUpgrade = _defenceType.HasUpgrade();
            _progressRoot.SetActive(upgrading);
            _maxGradeRoot.SetActive(!upgrading && !hasUpgrade);
            _goToUpgradeRoot.SetActive(!upgrading && hasUpgrade && !_upgradeView && _defenceType.IsUnlocked().Available);
            _upgradeRoot.SetActive(!upgrading && hasUpgrade && _upgradeView);
            if (upgrading)
            {
                // Fills the progress texts now instead of waiting for the host's next Update call.
                Update();
                return;
            }

            if (!hasUpgrade || !_upgradeView)
                return;

            DefenceRestrictionsHelper.CheckResult unlocked = _defenceType.IsUpgradeUnlocked();
            _lockedText.gameObject.SetActive(!unlocked.Available);
            _lockedText.text = unlocked.LongDescription;
            // One type of an arsenal upgrades at a time.
            _startUpgradeButton.interactable = unlocked.Available && !_room.IsUpgradingDefenceNow();

            ResourcesCollection price = _defenceType.GetUpgradePrice();
            // Only the first resource of the price collection is shown.
            var firstPrice = price.FirstOrDefault();
            _upgradePrice.Init(firstPrice.Key, firstPrice.Value);
            int fullTime = _defenceType.UpgradeState.GetFullUpgradeTime();
            _upgradeTime.text = DateUtils.FormatSeconds(fullTime, 2);
            // The instant price comes from the full price, the full time and the owner's throne
            // room grade; only its diamond part is shown.
            ResourcesCollection instant = MoneyUtils.GetDiamondsToInstantUpgrade(price, fullTime, Main.Instance.Session.Owner.ThroneRoomGrade);
            _instantUpgradePrice.Init(ResourceType.DIAMOND, instant[ResourceType.DIAMOND]);
        }
    }
}
