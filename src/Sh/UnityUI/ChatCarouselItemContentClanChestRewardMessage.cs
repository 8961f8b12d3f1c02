/*
 * Shows a clan chest reward in chat. It fills in the receiving character's name and clan role,
 * then shows one of four reward panels chosen by reward type. Each reward type maps to a stateless
 * displayer, shared by all instances, that writes into the fields of the view it is given. A
 * displayer may also set _clickAction, which OnInfoClicked runs to open a details dialog.
 * Unsupported types log an error and leave every reward panel hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.ServerInteraction;
using Sh.Restrictions;
using Sh.Settings;
using Sh.Storage;
using Sh.Utils;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class ChatCarouselItemContentClanChestRewardMessage : ChatCarouselItemContent<Sh.Clans.Events.ClanChatMessageGiveOutClanReward> {
        /// <summary>
        /// These are static because they hold no state. Everything they change belongs to the
        /// target passed to Display.
        /// </summary>
        static readonly IDisplayer EquipmentDisplayerInstance = new EquipmentDisplayer();

        static readonly IDisplayer ResourcesDisplayerInstance = new ResourcesDisplayer();

        static readonly IDisplayer CraftPieceDisplayerInstance = new CraftPieceDisplayer();

        static readonly IDisplayer GemstoneDisplayerInstance = new GemstoneDisplayer();

        [SerializeField]
        [Header("Character info")]
        Text _characterName;

        [SerializeField]
        Text _characterRole;

        [Header("Equipment params")]
        [SerializeField]
        GameObject _equipmentRoot;

        [SerializeField]
        GameObject _equipmentClassRoot;

        [SerializeField]
        Image _equipmentClassIcon;

        [SerializeField]
        Text _equipmentName;

        [SerializeField]
        Image _equipmentStatIcon;

        [SerializeField]
        Text _equipmentStatValue;

        [Header("Reward params")]
        [SerializeField]
        GameObject _rewardRoot;

        [SerializeField]
        ChatCarouselResourcesView _resourcesView;

        [Header("Craft piece params")]
        [SerializeField]
        GameObject _craftPieceRoot;

        [SerializeField]
        Image _craftPieceIcon;

        [SerializeField]
        Text _craftPieceCount;

        [SerializeField]
        [Header("Gemstone params")]
        GameObject _gemstoneRoot;

        [SerializeField]
        Image _gemstoneImage;

        [SerializeField]
        Text _gemstoneNameLabel;

        /// <summary>
        /// Set only by the equipment and gemstone displayers. For resources and craft pieces it
        /// stays null, so the info click does nothing.
        /// </summary>
        System.Action _clickAction;

        ResourceGenericView _genericResourceView;

        protected override void RefreshContent() {
            var character = ChatMessage.Event.GetTarget();
            _characterName.text = character.Name;
            // If the character has no clan member record, the role label is set to an empty
            // string.
            _characterRole.text = character.ClanMember != null ? Clan.GetRole(character.ClanMember.ClanMemberRole).LocalizedName : string.Empty;

            // All panels are hidden and the click action cleared first. This keeps a reused view
            // from showing leftovers from an earlier message of a different reward type.
            _rewardRoot.SetActive(false);
            _equipmentRoot.SetActive(false);
            _craftPieceRoot.SetActive(false);
            _gemstoneRoot.SetActive(false);
            _clickAction = null;
            var rewardMessage = ChatMessage.Event.GetReward();
            var displayer = GetDisplayer(rewardMessage.Type);
            if (displayer == null) {
                Utils.Log.Logger.Error("Unsupported reward type: " + rewardMessage.Type);
                return;
            }

            displayer.Display(rewardMessage, this);
        }

        /// <summary>
        /// Lets callers check ahead of time whether a reward type can be shown, using the same
        /// switch that RefreshContent uses.
        /// </summary>
        public static bool CanDisplay(Reward.Types.Type rewardType) {
            return GetDisplayer(rewardType) != null;
        }

        /// <summary>
        /// Returns null for any reward type other than equipment, resources, craft piece or
        /// gemstone.
        /// </summary>
        static IDisplayer GetDisplayer(Reward.Types.Type rewardType) {
            switch (rewardType) {
                case Reward.Types.Type.EQUIPMENT_REWARD:
                    return EquipmentDisplayerInstance;
                case Reward.Types.Type.RESOURCES_REWARD:
                    return ResourcesDisplayerInstance;
                case Reward.Types.Type.CRAFT_PIECE_REWARD:
                    return CraftPieceDisplayerInstance;
                case Reward.Types.Type.GEMSTONE_REWARD:
                    return GemstoneDisplayerInstance;
            }
            return null;
        }

        public void OnInfoClicked() {
            if (_clickAction != null) {
                _clickAction();
            }
        }

        interface IDisplayer {
            void Display(Reward reward, ChatCarouselItemContentClanChestRewardMessage target);
        }

        class EquipmentDisplayer : IDisplayer
        {
            public void Display(Reward reward, ChatCarouselItemContentClanChestRewardMessage target)
            {
                target._equipmentRoot.SetActive(true);
                var entry = reward.GetExtension(EquipmentReward.Ext).Equipment;
                var equipment = DataHelper.EquipmentData.GetEquipment(entry.EquipmentId);
                // The class icon row is shown only for equipment that has a battle class.
                // Otherwise it is hidden explicitly, because a reused view may still show it from
                // earlier.
                if (equipment.HasBattleClass)
                {
                    target._equipmentClassRoot.SetActive(true);
                    var battleClass = DataHelper.GetBattleClass(equipment.BattleClass);
                    target._equipmentClassIcon.sprite = Main.Instance.SpriteStorages.BattleClasses.GetSprite(battleClass.Icon);
                }
                else
                {
                    target._equipmentClassRoot.SetActive(false);
                }

                var storedItem = StoredItemFactory.CreateEquipmentCandidate(entry, 1);
                target._equipmentName.text = storedItem.GetName();
                target._equipmentName.color = RarityColors.GetColor(storedItem.GetRarity(), SlotColorType.Text);

                var restrictions = EquipmentRestrictionsHelper.GetSortedByValueRestrictions(entry.RestrictionsList);
                // Indexing element zero requires at least one restriction. That first
                // restriction's stat provides the icon.
                var restriction = restrictions[0];
                target._equipmentStatIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(restriction.GetData().Stat);
                target._equipmentStatValue.text = GetFormattedStatValue(restrictions);

                // The closure captures storedItem, so the dialog shows the item built at display
                // time.
                target._clickAction = () => {
                    var dialog = Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>();
                    dialog.Init(storedItem, true, true);
                };
            }

            /// <summary>
            /// With one restriction, its required value is shown alone. With two or more, only the
            /// first two are used, as a range ending one below the second. For example, required
            /// values 10 and 20 give "10-19".
            /// </summary>
            string GetFormattedStatValue(List<RestrictionUnitStat> restrictions)
            {
                if (restrictions.Count == 1)
                {
                    return StringUtils.FormatInt(restrictions[0].GetData().RequiredValue);
                }
                return string.Format("{0}-{1}",
                    StringUtils.FormatInt(restrictions[0].GetData().RequiredValue),
                    StringUtils.FormatInt(restrictions[1].GetData().RequiredValue - 1)
                );
            }
        }

        class ResourcesDisplayer : IDisplayer {
            public void Display(Reward reward, ChatCarouselItemContentClanChestRewardMessage target) {
                // Only the first resource value is shown. First throws if the list is empty.
                var entry = reward.GetExtension(ResourcesReward.Ext).Resources.ValuesList.First();

                target._rewardRoot.SetActive(true);
                target._resourcesView.Init(entry.Type, entry.Value);
            }
        }

        class CraftPieceDisplayer : IDisplayer {
            public void Display(Reward reward, ChatCarouselItemContentClanChestRewardMessage target) {
                target._craftPieceRoot.SetActive(true);
                var extension = reward.GetExtension(CraftPieceReward.Ext);
                var craftPiece = DataHelper.Craft.GetCraftPiece(extension.CraftPieceId);
                // The small icon is used unless it is null or empty, in which case the full icon
                // is used.
                target._craftPieceIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(string.IsNullOrEmpty(craftPiece.IconSmall) ? craftPiece.Icon : craftPiece.IconSmall);
                target._craftPieceCount.text = StringUtils.FormatInt(extension.Count);
            }
        }

        class GemstoneDisplayer : IDisplayer {
            public void Display(Reward reward, ChatCarouselItemContentClanChestRewardMessage target) {
                target._gemstoneRoot.SetActive(true);
                var extension = reward.GetExtension(GemstoneReward.Ext);
                var gemstone = DataHelper.Gemstones.GetGemstone(extension.Gemstone.GemstoneId);
                // The localized gemstone name is inserted into the localized header string.
                target._gemstoneNameLabel.text = Localization.Get("LID.GemStoneInfoDialog.Header", Localization.Get(gemstone.Name));
                target._gemstoneNameLabel.color = RarityColors.GetColor(gemstone.Rarity);
                target._gemstoneImage.color = RarityColors.GetColor(gemstone.Rarity, SlotColorType.Reward);
                // The dialog is centered and its share button disabled, so it works only for
                // viewing.
                target._clickAction = () => {
                    var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
                    dialog.Init(new GemstoneData(StoredItemFactory.CreateGemstoneCandidate(extension.Gemstone, 1)), ShareToChatDialogButtons.All);
                    dialog.ShowOnCenter();
                    dialog.DisableShareButton();
                };
            }
        }
    }
}
