/*
 * Fills the bottom area of a collection's chest view with the collection's extra reward. It loads
 * the reward icon asynchronously and shows the first reward of the reward pack as a view. It also
 * switches groups of objects by whether that reward was already taken and whether the collector's
 * pass is on. Init must run before either click handler, since both use the stored callback,
 * dialog and data. The take-reward button only raises the given callback; the pass button hides
 * the owning dialog and opens the collector's pass dialog.
 */
using System;
using System.Linq;
using Sh.ResourceLoading.Icons;
using Sh.UnityUI.Dialogs.Collections.CollectionsPage;
using Sh.Rewards;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Collections.ChestBottomContents
{
    public class CollectionChestBottomContent : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _iconThrobber;
        [SerializeField] private GameObject[] _gameObjectsEnabledIfRewardTaken;
        [SerializeField] private GameObject[] _gameObjectsEnabledIfRewardNotTaken;
        [SerializeField] private GameObject[] _gameObjectsEnabledIfPassEnabled;
        [SerializeField] private GameObject[] _gameObjectsEnabledIfPassDisabled;
        [SerializeField] private GameObject _getRewardButton;
        [SerializeField] private Text _getRewardButtonText;
        [SerializeField] private RectTransform _rewardSlotTransform;
        /// <summary>
        /// Upper bound for the loaded icon's size after SetNativeSize.
        /// </summary>
        [SerializeField] private Vector2 _maxIconSize;

        private Action _onClick;
        private BaseDialog _dialog;
        private CollectionsPageCarouselItemData _data;

        public void Init(CollectionsPageCarouselItemData data, Action onClick, BaseDialog dialog)
        {
            _data = data;
            _dialog = dialog;
            _onClick = onClick;

            // The throbber stays visible and the image hidden until the load callback runs.
            _iconThrobber.SetActive(true);
            _icon.enabled = false;
            RawIconLoader.Load(_icon, data.Collection.GetAdditionalRewardIconName(), () =>
            {
                _iconThrobber.SetActive(false);
                _icon.preserveAspect = true;
                _icon.SetNativeSize();
                _icon.enabled = true;
                var rect = _icon.GetComponent<RectTransform>();
                // If either side exceeds the limit, both sides are set to the limit and
                // preserveAspect fits the sprite inside. For example, a 300x100 native size with a
                // 200x200 limit becomes a 200x200 rect, drawn at about 200x67.
                if (rect.sizeDelta.x > _maxIconSize.x || rect.sizeDelta.y > _maxIconSize.y)
                    rect.sizeDelta = _maxIconSize;
            });

            bool rewardReceived = data.Manager.GetCollectorsPass().IsBonusRewardReceivedForCollection(data.Collection.Id);

            bool collectorsPassEnabled = data.Manager.GetCollectorsPass().IsCollectorsPassEnabled();
            // A taken reward is shown at 60% opacity and desaturated; otherwise the icon is
            // untinted white.
            _icon.color = rewardReceived ? new Color(1.0f, 1.0f, 1.0f, 0.6f) : Color.white;
            Desaturation.SetEnabled(_icon.gameObject, rewardReceived);
            for (int i = 0; i < _gameObjectsEnabledIfRewardTaken.Length; ++i)
                _gameObjectsEnabledIfRewardTaken[i].SetActive(rewardReceived);
            for (int i = 0; i < _gameObjectsEnabledIfRewardNotTaken.Length; ++i)
                _gameObjectsEnabledIfRewardNotTaken[i].SetActive(!rewardReceived);

            for (int i = 0; i < _gameObjectsEnabledIfPassDisabled.Length; ++i)
                _gameObjectsEnabledIfPassDisabled[i].SetActive(!collectorsPassEnabled);
            for (int i = 0; i < _gameObjectsEnabledIfPassEnabled.Length; ++i)
                _gameObjectsEnabledIfPassEnabled[i].SetActive(collectorsPassEnabled);

            _getRewardButtonText.text = Localization.Get("LID.Collection.ChestContent.MainReward.TakeReward");
            // Only the button's look depends on IsReadyToHarvest here; OnGetRewardClick does not
            // check it.
            Desaturation.SetEnabled(_getRewardButton, !data.IsReadyToHarvest());

            // Old reward views are removed first, so repeated Init calls leave a single view.
            UIUtils.DestroyChildren(_rewardSlotTransform);
            Reward reward = ChestContentInfoDialogLogic.ExtractFirstRewardFromPack(data.Collection.GetAdditionalRewardPackId());
            var chestRewardList = new System.Collections.Generic.List<BaseChestReward>();
            if (reward != null)
            {
                RewardsHelper.AddChestRewardsToList(reward, chestRewardList);
            }
            else
            {
                // With no extractable reward the list stays empty, and the slot is left blank
                // after logging.
                Sh.Utils.Log.Logger.Error("CollectionChestBottomContent.Init cannot extract additionalReward");
            }

            if (chestRewardList.Count > 0)
            {
                // Only the first chest reward is displayed. Nothing is shown when no prefab is
                // registered for its type or when CreateView returns null.
                BaseChestReward chestReward = chestRewardList.First();
                GameObject prefab = Main.Instance.SpriteStorages.ChestRewards.GetPrefab(chestReward.GetRewardType());
                if (prefab != null)
                {
                    var uiView = chestReward.CreateView(prefab, false);
                    // Passing false keeps the view's local layout values relative to the slot
                    // instead of its world position.
                    if (uiView != null)
                        uiView.transform.SetParent(_rewardSlotTransform, false);
                }
            }
        }


        public void OnGetRewardClick()
        {
            if (_onClick != null)
                _onClick();
        }

        public void OnPurchaseCollectorsPassClick()
        {
            if (_dialog != null)
                _dialog.Hide(true);
            _data.Manager.GetCollectorsPass().OpenCollectorPassDialog();
        }
    }
}
