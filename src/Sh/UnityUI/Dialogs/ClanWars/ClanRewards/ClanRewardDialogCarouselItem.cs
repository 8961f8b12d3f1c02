/*
 * Shows one clan reward entry: its reward slot, an optional panel with the owner's name and level,
 * and info dialogs opened by clicks. InitInner stores the data and two mode flags, refreshes the
 * owner panel and builds the slot. It takes the slot from the IBaseRewardsCache pool when one is
 * set, and otherwise replaces the parent's children with a generated slot. Clicking the slot opens
 * a dialog chosen by reward type through DistributeClanRewardInfoDialogFactory. In full mode the
 * click also fills the dialog's distribution content, depending on whether the reward has an owner
 * and whether the player's role may distribute. The factory handles four reward types and returns
 * null for any other.
 */
using System;
using System.Collections.Generic;
using Sh.Clans;
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.UI;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    public class ClanRewardDialogCarouselItem : CarouselItem<ClanRewardDialogCarouselItemInfo>
    {
        [SerializeField]
        private RectTransform _rewardSlotParent;
        [SerializeField]
        private OwnerPanel _ownerPanel;

        /// <summary>
        /// Assigned only on the pooled path, so Clear hands back only pooled slots. A generated
        /// fallback slot is never stored here.
        /// </summary>
        [HideInInspector]
        public BaseRewardSlot RewardSlot;

        /// <summary>
        /// The dialog opened by the latest click, hidden in OnDestroy so it does not outlive the
        /// item.
        /// </summary>
        private BaseDialog _itemInfoDialog;
        private bool _showButtonsInInfoDialog;
        private bool _displayOwner;

        public override ClanRewardDialogCarouselItemInfo Data { get; protected set; }
        public IBaseRewardsCache BaseRewardsCache { get; set; }

        /// <summary>
        /// The panel shows only when owner display is on, data is set, an owner exists and the data
        /// asks for the panel. Every other case hides it.
        /// </summary>
        private void UpdateOwnerPanelVisibility()
        {
            if (_displayOwner && Data != null && Data.HasOwner() && Data.ShouldShowOwnerPanel)
            {
                _ownerPanel.Show(Data.GetOwner());
            }
            else
            {
                _ownerPanel.Hide();
            }
        }

        /// <summary>
        /// Full mode: the info dialog gets distribution content, and the owner panel may show.
        /// </summary>
        public override void Init(ClanRewardDialogCarouselItemInfo data)
        {
            InitInner(data, true, true);
        }

        /// <summary>
        /// Mode for the distribution dialog: the info dialog stays plain and the owner panel is
        /// always hidden.
        /// </summary>
        public void InitForDistributeRewardDialog(ClanRewardDialogCarouselItemInfo element)
        {
            InitInner(element, false, false);
        }

        private void InitInner(ClanRewardDialogCarouselItemInfo element, bool showButtonsInInfoDialog, bool displayOwner)
        {
            Data = element;
            _showButtonsInInfoDialog = showButtonsInInfoDialog;
            _displayOwner = displayOwner;
            UpdateOwnerPanelVisibility();

            IRewardSlotBuilder builder = GetRewardSlotBuilder(element);
            if (BaseRewardsCache != null)
            {
                RewardSlot = BaseRewardsCache.RestoreRewardSlot(builder, _rewardSlotParent);
                builder.Build(RewardSlot);
                // The click handler is set again on every Init because a pooled slot may have been
                // used by another item before.
                RewardSlot.SetUniqueClickHandler(OnSlotClick);
            }
            else
            {
                // Without a cache, old children are destroyed first so repeated Init calls do not
                // stack slots.
                UIUtils.DestroyChildren(_rewardSlotParent);
                BaseRewardSlot slot = RewardSlotGenerator.CreateSlot(builder, SlotVisualOptions.Default.SetBackResource(SlotBackResource.Filled));

                slot.transform.SetParent(_rewardSlotParent, false);
                slot.SetUniqueClickHandler(OnSlotClick);
                slot.GetComponent<RectTransform>().SetAnchorsToFullRect();
            }
        }

        private void OnSlotClick(BaseRewardSlot obj)
        {
            // The dialog is shown before any mode check. In the distribution mode the early return
            // leaves it as a plain info view.
            IDistributeClanRewardInfoDialog dialog = DistributeClanRewardInfoDialogFactory.ShowAndPrepareDialog(Data.RewardElement);
            _itemInfoDialog = dialog as BaseDialog;
            if (!_showButtonsInInfoDialog && dialog != null)
            {
                return;
            }

            DistributeClanRewardInfoContent distributeContent;
            // Content is only requested from a dialog that exists. A null dialog or null content
            // ends the click without distribution options.
            if (dialog == null || (distributeContent = dialog.CreateDistributeClanRewardContent()) == null)
            {
                return;
            }

            // An owner means already distributed. Otherwise a role that may distribute gets the
            // distribute controls, and any other role only gets a description.
            if (Data.HasOwner())
            {
                distributeContent.InitAlreadyDistributed(Data.GetOwner());
            }
            else if (Main.Instance.Session.ClanManager.GetPlayerRole().CanDistributeRewards)
            {
                distributeContent.InitDistribute(Data.RewardElement);
            }
            else
            {
                distributeContent.InitDistributeDescription();
            }
        }

        public override void Clear()
        {
            // Only a pooled slot goes back to the cache. The field is always cleared, so a second
            // Clear cannot store the same slot twice.
            if (BaseRewardsCache != null && RewardSlot != null)
            {
                BaseRewardsCache.StoreRewardSlot(RewardSlot);
            }

            RewardSlot = null;
        }

        public static IRewardSlotBuilder GetRewardSlotBuilder(ClanRewardDialogCarouselItemInfo element)
        {
            // Exactly one builder is expected. With more, an error is logged and the first is
            // used; with none, an error is logged and null is returned.
            List<IRewardSlotBuilder> builders = RewardSlotGenerator.CreateBuilders(element.GetReward());
            if (builders.Count != 1)
            {
                Logger.Error("ClanRewardDialogItem.Init wrong reward slot builders count");
            }

            return builders.Count > 0 ? builders[0] : null;
        }

        public void OnInfoClick()
        {
            // The tooltip describes the owner, so an entry without data or owner only logs an
            // error.
            if (Data == null || !Data.HasOwner())
            {
                Logger.Error("ClanRewardDialogItem.OnInfoClick no element or owner");
                return;
            }

            CharacterTooltipContext context = CreateTooltipContext(Data.GetOwner());
            // The tooltip opens only when its context offers buttons, placed at the owner panel's
            // tooltip anchor.
            if (context != null && context.HasButtons())
            {
                CharacterTooltip instance = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _ownerPanel.GetTooltipPosition());
                instance.Init(context);
            }
        }

        private static CharacterTooltipContext CreateTooltipContext(Sh.ServerInteraction.Character character)
        {
            return new CharacterTooltipContext(CharacterTooltipContext.Type.ProfileAndVisit, new TooltipCharacterInfo(character));
        }

        protected void OnDestroy()
        {
            if (_itemInfoDialog != null)
            {
                _itemInfoDialog.Hide(false);
            }
        }

        /// <summary>
        /// Serialized value type for the inspector. Its methods only change the Unity objects it
        /// refers to, so working on a copy still affects the scene.
        /// </summary>
        [Serializable]
        private struct OwnerPanel
        {
            [SerializeField]
            private GameObject _object;
            [SerializeField]
            private Text _name;
            [SerializeField]
            private Text _level;
            [SerializeField]
            private Transform _tooltipPositionTransform;

            public void Hide()
            {
                _object.SetActive(false);
            }

            public void Show(Character character)
            {
                _name.text = character.Name;
                _level.text = character.Level.ToString();
                _object.SetActive(true);
            }

            public Vector3 GetTooltipPosition()
            {
                return _tooltipPositionTransform.position;
            }
        }
    }

    public static class DistributeClanRewardInfoDialogFactory
    {
        public static IDistributeClanRewardInfoDialog ShowAndPrepareDialog(ClanResourceRewardElement rewardElement)
        {
            // Each supported reward type opens its own dialog. The returned dialog is also the one
            // the caller fills with distribution content.
            switch (rewardElement.GetReward().Type)
            {
                case Sh.Settings.Reward.Types.Type.RESOURCES_REWARD:
                    ResourcesReward resourcesReward = rewardElement.GetReward().GetExtension<ResourcesReward>(ResourcesReward.Ext);
                    Sh.Settings.Resources resources = resourcesReward.Resources;
                    // Only resource rewards with exactly one value are supported. For example, a
                    // reward with two resource values logs an error and opens nothing.
                    if (resources == null || resources.ValuesList == null || resources.ValuesList.Count != 1)
                    {
                        Logger.Error($"unsupported resources: {resources}");
                        return null;
                    }
                    Sh.Settings.Resources.Types.ResourceValue resourceValue = resources.ValuesList[0];

                    RandomResourcesInfoDialog resourcesInfoDialog = Main.Instance.GuiManager.ShowDialog<RandomResourcesInfoDialog>();
                    resourcesInfoDialog.Init(new DistributeClanResourcesInfoProvider(resourceValue));

                    return resourcesInfoDialog;

                case Sh.Settings.Reward.Types.Type.CRAFT_PIECE_REWARD:
                    CraftPieceReward craftPieceReward = rewardElement.GetReward().GetExtension<CraftPieceReward>(CraftPieceReward.Ext);
                    RandomResourcesInfoDialog resourcesDialog = Main.Instance.GuiManager.ShowDialog<RandomResourcesInfoDialog>();
                    resourcesDialog.Init(new DistributeClanCraftPiecesInfoProvider(craftPieceReward.CraftPieceId, craftPieceReward.Count));

                    return resourcesDialog;

                case Sh.Settings.Reward.Types.Type.EQUIPMENT_REWARD:
                    EquipmentReward equipmentReward = rewardElement.GetReward().GetExtension<EquipmentReward>(EquipmentReward.Ext);
                    StoredEquipment storedEquipment = equipmentReward.Equipment.CreateEquipmentCandidate(1);
                    ItemsInfoDialog itemInfoDialog = Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>();
                    itemInfoDialog.Init(storedEquipment, new ClanRewardsEquipmentDialogButtonsController());

                    return itemInfoDialog;

                case Sh.Settings.Reward.Types.Type.GEMSTONE_REWARD:
                    GemItemInfoDialog gemInfoDialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
                    GemstoneReward reward = rewardElement.GetReward().GetExtension<GemstoneReward>(GemstoneReward.Ext);
                    // The gemstone candidate is built with the reward's count. Sharing from this
                    // dialog is limited to the clan chat, and only this case centres its dialog.
                    gemInfoDialog.Init(new GemstoneData(reward.Gemstone.CreateGemstoneCandidate(reward.Count), null), ShareToChatDialogButtons.OnlyToClan);
                    gemInfoDialog.ShowOnCenter();

                    return gemInfoDialog;

                // A null result makes OnSlotClick stop without distribution content.
                default:
                    Logger.Error($"unknown reward type: {rewardElement.GetReward().Type}");
                    return null;
            }
        }
    }
}
