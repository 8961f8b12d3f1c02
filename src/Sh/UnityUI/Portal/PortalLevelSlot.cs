/*
 * Fills one carousel slot for a portal level. Init shows the lock unless the level is opened,
 * loads the background icon, shows the level name and completion count, builds the reward slots
 * and adds one icon per required mob. Refresh only updates the count label and the wins button,
 * and only when the new data IsSame as the data Init stored. InitForProfile sets a flag, runs Init
 * and then hides the interactive parts, and both click handlers return early while that flag is
 * set. Clear destroys the reward and mob children that Init added.
 */
using System.Collections.Generic;
using Sh.Portal;
using Sh.ResourceLoading;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using static Sh.Settings.Reward;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal {
  public class PortalLevelSlot : CarouselItem<PortalLevel> {
    [SerializeField] Image _levelBackgroundImage;
    [SerializeField] RawIconLoader _iconLoader;
    [SerializeField] RectTransform _mobsContainer;
    [SerializeField] PortalMobSlot _mobSlot;
    [SerializeField] Text _waveLevelLabel;
    [SerializeField] Text _levelCompleteCountDescriptionLabel;
    [SerializeField] Text _levelCompleteCountLabel;
    [SerializeField] Image _lockImage;
    [SerializeField] RectTransform _rewardLayout;
    [SerializeField] Button _levelCompleteButton;
    [SerializeField] Text _rewardDescriptionLabel;
    [SerializeField] GameObject _completedRewardDecorator;
    /// <summary>
    /// Set only by InitForProfile and never reset, so once a slot is used for a profile neither
    /// click handler does anything.
    /// </summary>
    bool _isForProfile;

    public override PortalLevel Data { get; protected set; }

    public override void Init(PortalLevel data) {
      Data = data;
      name = Data.GameObjectName;
      _levelCompleteButton.gameObject.name = string.Format("LevelCompleteLabel{0}", Data.GameObjectName);
      _lockImage.gameObject.SetActive(!data.IsOpened);
      // The background stays hidden until the loader's callback turns it on, so the image is not
      // shown before its sprite has loaded.
      _levelBackgroundImage.gameObject.SetActive(false);
      _iconLoader.Load(_levelBackgroundImage, () => _levelBackgroundImage.gameObject.SetActive(true), data.BackgroundSprite);
      _waveLevelLabel.text = data.LevelNameLocalized;
      _levelCompleteCountLabel.text = StringUtils.FormatInt(data.CompletedCount);
      // The wins button shows only for counts from 1 up to the configured maximum; with a maximum
      // of 10, a count of 0 hides it, 5 shows it and 11 hides it.
      _levelCompleteButton.gameObject.SetActive(data.CompletedCount > 0 && data.CompletedCount <= DataHelper.Portal.GetLevelMaxVisibilityCompleteCount());
      // Additional rewards are built first so that the completed decoration applies only to them;
      // regular rewards are appended afterwards and stay undecorated.
      var windowSlots = RewardSlotGenerator.CreateRewards(data.AdditionalRewards, false);
      if (data.IsCompleted) {
        foreach (var windowSlot in windowSlots) {
          DecorateCompletedRewardSlot(windowSlot);
        }
      }
      windowSlots.AddRange(RewardSlotGenerator.CreateRewards(data.Rewards, false));
      // The current soul modifier is applied to the combined list, so it covers both additional
      // and regular rewards.
      RewardSlotGenerator.AddResourceMultiplier(windowSlots, ResourceType.SOUL, Main.Instance.Session.TravelMap.Portal.GetCurrentSoulModifier(), false);
      foreach (var windowSlot in windowSlots) {
        // The cast is made only after the builder reports a resources reward, and only soul slots
        // get a click handler that opens the tooltip at the slot's position.
        if (windowSlot.GetBuilder().GetRewardType() == Reward.Types.Type.RESOURCES_REWARD) {
          if (((ResourceRewardSlot)windowSlot).GetResourceType() == ResourceType.SOUL) {
            windowSlot.CustomClickHandler += (slot => Main.Instance.GuiManager.ShowTooltip<DarkSoulsTooltip>(GetComponentInParent<GuiBase>(), slot.transform.position));
          }
        }
        // Passing false keeps the slot's local layout values instead of its world position when it
        // moves under the reward layout.
        windowSlot.transform.SetParent(_rewardLayout, false);
      }

      // One copy of the _mobSlot template is created per required mob sprite.
      foreach (var mobSprite in data.RequiredMobSprites) {
        var slot = Instantiate(_mobSlot);
        slot.Init(mobSprite);
        slot.transform.SetParent(_mobsContainer, false);
      }
    }

    /// <summary>
    /// Always desaturates the slot; the overlay is added only when a decorator prefab is assigned,
    /// and it is stretched to fill the slot.
    /// </summary>
    void DecorateCompletedRewardSlot(BaseRewardSlot slot) {
      Desaturation.SetEnabled(slot.gameObject, true);

      if(_completedRewardDecorator == null) {
        return;
      }

      var decorator = Instantiate(_completedRewardDecorator, slot.transform, false);
      decorator.GetComponent<RectTransform>().SetAnchorsToFullRect();
    }

    /// <summary>
    /// Init adds children without removing old ones, so this is what empties both containers before
    /// the slot is reused.
    /// </summary>
    public override void Clear() {
      name = "PortalWaveUnknown";
      _rewardLayout.DestroyChildren();
      _mobsContainer.DestroyChildren();
    }

    /// <summary>
    /// Data for a different level is ignored, and the lock, rewards and mobs are not rebuilt.
    /// </summary>
    public void Refresh(PortalLevel data) {
      if (Data.IsSame(data) == false) {
        return;
      }
      Data = data;
      _levelCompleteCountLabel.text = StringUtils.FormatInt(Data.CompletedCount);
      _levelCompleteButton.gameObject.SetActive(Data.CompletedCount > 0 && Data.CompletedCount <= DataHelper.Portal.GetLevelMaxVisibilityCompleteCount());
    }

    /// <summary>
    /// The flag is set before Init, and the visibility Init chose for the lock and the wins button
    /// is then overridden.
    /// </summary>
    public void InitForProfile(PortalLevel data) {
      _isForProfile = true;
      Init(data);
      _levelCompleteButton.gameObject.SetActive(false);
      _lockImage.gameObject.SetActive(false);
      _waveLevelLabel.gameObject.SetActive(true);
      _levelCompleteCountDescriptionLabel.gameObject.SetActive(false);
      _rewardLayout.gameObject.SetActive(false);
      _rewardDescriptionLabel.gameObject.SetActive(false);
      _levelCompleteCountLabel.gameObject.SetActive(false);
    }

    public void OnSlotClicked() {
      if (_isForProfile) {
        return;
      }
      // LastViewedPortalLevel is recorded only when the travel info was actually shown.
      if (Main.Instance.Session.TravelMap.Portal.TryShowTravelInfo(Data)) {
        Main.Instance.Session.TravelMap.LastViewedPortalLevel = Data;
      }
    }

    public void OnLevelWinsClicked() {
      if (_isForProfile) {
        return;
      }
      var dialog = Main.Instance.GuiManager.ShowDialog<PortalLevelWinsDialog>();
      // The dialog is given only the level number and loads its winners itself.
      dialog.Init(Data.Level);
    }
  }
}
