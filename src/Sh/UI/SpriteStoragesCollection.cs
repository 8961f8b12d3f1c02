/*
 * Serves as a single inspector-filled registry of icon storages, single sprites, factories and
 * prefab references that UI code reaches through read-only properties. Each field is assigned in
 * the inspector and returned unchanged by its getter; nothing here loads, checks or caches
 * anything.
 */
using Sh.Rewards;
using Sh.UnityUI;
using UnityEngine;
using Sh.Rewards.AdditionalViews;
using Sh.UnityUI.Dialogs.Components.Scrolls;

namespace Sh.UI
{
    public class SpriteStoragesCollection : MonoBehaviour
    {
        /// <summary>
        /// This is the holder for unit action sprites, whose lookup by event name is done in
        /// UnitActionIcons.
        /// </summary>
        [SerializeField]
        private UnitActionIcons _unitActionIcons;

        public UnitActionIcons UnitActionIcons
        {
            get { return _unitActionIcons; }
        }

        [SerializeField]
        private ResourceIcons _resourceIcons;

        public ResourceIcons ResourceIcons
        {
            get { return _resourceIcons; }
        }

        /// <summary>
        /// Several properties share the SpriteStorage type, but each is a separate inspector slot,
        /// so filling one storage does not fill the others.
        /// </summary>
        [SerializeField]
        private SpriteStorage _smallRewardIcons;

        public SpriteStorage SmallRewardIcons
        {
            get { return _smallRewardIcons; }
        }

        /// <summary>
        /// This slot is typed as UnitStatIcon, unlike the SpriteStorage slots around it.
        /// </summary>
        [SerializeField]
        private UnitStatIcon _unitStatIcons;

        public UnitStatIcon UnitStatIcons
        {
            get { return _unitStatIcons; }
        }

        [SerializeField]
        private SpriteStorage _battleClasses;

        public SpriteStorage BattleClasses
        {
            get { return _battleClasses; }
        }
        
        [SerializeField]
        private SpriteStorage _wishIcons;

        public SpriteStorage WishIcons
        {
            get { return _wishIcons; }
        }
        
        [SerializeField]
        private SpriteStorage _roomProgressIcons;

        public SpriteStorage RoomProgressIcons
        {
            get { return _roomProgressIcons; }
        }

        [SerializeField]
        private RewardSlotCollection _rewardSlotCollection;

        public RewardSlotCollection RewardSlotCollection
        {
            get { return _rewardSlotCollection; }
        }

        [SerializeField]
        private ContextButtonsCollection _contextButtonsCollection;

        public ContextButtonsCollection ContextButtonsCollection
        {
            get { return _contextButtonsCollection; }
        }

        [SerializeField]
        private SpriteStorage _animalIcons;

        public SpriteStorage AnimalIcons
        {
            get { return _animalIcons; }
        }

        /// <summary>
        /// Both headers are drawn above this field in the inspector and mark where the misc section
        /// starts.
        /// </summary>
        [Header("DO NOT put prefabs here! Place them into GuiFactory!!!")]
        [SerializeField]
        [Header("Misc sprites")]
        private InventoryItemContentFactory _inventoryItemContents;

        public InventoryItemContentFactory InventoryItemContents
        {
            get { return _inventoryItemContents; }
        }

        [SerializeField]
        private SpriteStorage _statIcons;

        public SpriteStorage StatIcons
        {
            get { return _statIcons; }
        }

        /// <summary>
        /// Single sprites such as this one are returned directly, with no lookup by key.
        /// </summary>
        [SerializeField]
        private Sprite _genericGemstoneSprite;

        public Sprite GenericGemstoneSprite
        {
            get { return _genericGemstoneSprite; }
        }

        /// <summary>
        /// The property for this field carries a Prefab suffix and returns the stored RectTransform
        /// as is.
        /// </summary>
        [SerializeField]
        private RectTransform _receivedByLotteryLabel;

        public RectTransform ReceivedByLotteryLabelPrefab
        {
            get { return _receivedByLotteryLabel; }
        }

        /// <summary>
        /// Exposed under the shorter name ChestRewards.
        /// </summary>
        [SerializeField]
        private ChestRewardSlotFactory _chestRewardSlots;
        
        public ChestRewardSlotFactory ChestRewards
        {
            get { return _chestRewardSlots; }
        }

        [SerializeField]
        private Sprite _cardsPackSprite;

        public Sprite CardsPackSprite
        {
            get { return _cardsPackSprite; }
        }

        [SerializeField]
        private SpriteStorage _collectionHowToGetIcons;

        public SpriteStorage CollectionHowToGetIcons
        {
            get { return _collectionHowToGetIcons; }
        }

        [SerializeField]
        private ScrollHelperItem _scrollHelperItemPrefab;
        public ScrollHelperItem ScrollHelperItemPrefab
        {
            get { return _scrollHelperItemPrefab; }
        }

        [SerializeField]
        private Sprite _votingIconSprite;
        public Sprite VotingIconSprite
        {
            get { return _votingIconSprite; }
        }

        [SerializeField]
        private SpriteStorage _slotStickerSprites;
        public SpriteStorage SlotStickerSprites
        {
            get { return _slotStickerSprites; }
        }

        /// <summary>
        /// Unity serializes the concrete factory type here, while the property hands it out only as
        /// IAdditionalRewardViewFactory.
        /// </summary>
        [SerializeField]
        private AdditionalRewardViewFactory _additionaRewardViews;

        public IAdditionalRewardViewFactory AdditionalRewardViews
        {
            get { return _additionaRewardViews; }
        }
    }
}
