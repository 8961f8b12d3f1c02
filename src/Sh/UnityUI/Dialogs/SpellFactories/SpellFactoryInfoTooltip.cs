/*
 * Fills one tooltip panel with a spell's details in one of several modes: building in a production
 * room, upgrading in an upgrade room, read-only info, lottery reward, or shop purchase. Each Init
 * method switches the same serialized widgets on or off, sets the name and level text, and passes
 * a generated ability entry to the description. The build and upgrade modes also rebuild the price
 * slots and store a click closure in _onBuildClick; OnBuildClick runs it, and it checks the room
 * again at click time. Awake creates the buy button and records the rect offsets that Start and
 * OnEnable later widen by the screen safe area. OnEnable and OnDisable pair up the reward-event
 * subscription and the background blur.
 */
using System;
using Sh.Crusade;
using Sh.Rooms.SpellFactory;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Settings;
using static Sh.Settings.LocationFeature.Types;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Resources = UnityEngine.Resources;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
	public class SpellFactoryInfoTooltip : BaseTooltip, IPurchaseInfoDialog, IDialogWithBottomContent
	{
		[SerializeField]
		private SpellFactoryUISlot _slot;

		[SerializeField]
		private Text _spellName;

		[SerializeField]
		private Text _spellGrade;

		[SerializeField]
		private AbilityDescription _abilityDescription;

		[SerializeField]
		private GameObject _warningPanel;

		[SerializeField]
		private Text _warningText;

		[SerializeField]
		private Text _usedInBattleLabel;

		[SerializeField]
		private Text _upgradeRoomToUnlockSpellLabel;

		[SerializeField]
		private RectTransform _pricesLayout;

		[SerializeField]
		private PriceSlotComponent _priceSlotPrefab;

		[SerializeField]
		private GameObject _buildLayout;

		[SerializeField]
		private Button _buildButton;

		[SerializeField]
		private Image _buildButtonImage;

		[SerializeField]
		private GameObject _buildTimeInfo;

		[SerializeField]
		private Text _buildTimeLabel;

		[SerializeField]
		private Text _cannotBuildLabel;

		[SerializeField]
		private Text _buildButtonText;

		[SerializeField]
		private Text _descriptionLabel;

		/// <summary>
		/// Shows the "x" count prefix text in the lottery and purchase modes and is hidden in the
		/// info modes.
		/// </summary>
		[SerializeField]
		private Text buyCountLabel;

		[SerializeField]
		private Text _buyCountDescriptionLabel;

		[SerializeField]
		private RectTransform _buyButtonHolder;

		[SerializeField]
		private GameObject _buyPanel;

		[SerializeField]
		private RawImage _blurTarget;

		/// <summary>
		/// Set only by InitForBuild or InitForUpgrade; until one of them runs it stays null and
		/// OnBuildClick does nothing.
		/// </summary>
		private Action _onBuildClick;

		/// <summary>
		/// Created once in Awake under _buyButtonHolder. GetPurchaseButton hands it out, and the
		/// crusade shop Init sets its diamond price.
		/// </summary>
		private BuyShopGoodEntityButton _buyButton;

		/// <summary>
		/// The offsets are captured before any safe-area change so that every refresh starts from
		/// the same baseline instead of growing a little more on each OnEnable.
		/// </summary>
		private Vector2 _initialOffsetMin;

		private Vector2 _initialOffsetMax;

		protected override void Awake()
		{
			base.Awake();
			_buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
			RectTransform component = GetComponent<RectTransform>();
			// Read here in Awake, before Start or OnEnable has applied the safe-area expansion.
			_initialOffsetMin = component.offsetMin;
			_initialOffsetMax = component.offsetMax;
		}

		/// <summary>
		/// Pushes each edge of the rect outward by twice that side's safe-area inset, starting from
		/// the stored offsets. For example, a top inset of 44 raises offsetMax.y by 88 over its
		/// Awake value; the horizontal inset widens both the left and right edges by the same
		/// amount.
		/// </summary>
		private void RefreshSafeAreaIncreasing()
		{
			Vector2 initialOffsetMin = _initialOffsetMin;
			Vector2 initialOffsetMax = _initialOffsetMax;
			initialOffsetMax.y += DeviceUtils.SafeArea.GetTopScreenSafeField() * 2;
			initialOffsetMax.x += DeviceUtils.SafeArea.GetHorizontalScreenSafeField() * 2;
			initialOffsetMin.y -= DeviceUtils.SafeArea.GetBottomScreenSafeField() * 2;
			initialOffsetMin.x -= DeviceUtils.SafeArea.GetHorizontalScreenSafeField() * 2;
			RectTransform component = GetComponent<RectTransform>();
			component.offsetMin = initialOffsetMin;
			component.offsetMax = initialOffsetMax;
		}

		protected void Start()
		{
			RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform as RectTransform, Vector2.zero, null, out var _);
			RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform as RectTransform, new Vector2(Screen.width, Screen.height), null, out var _);
			RefreshSafeAreaIncreasing();
		}

		protected void OnEnable()
		{
			// Any reward-list response closes the tooltip while it is enabled. Unsubscribing in
			// OnDisable stops the static event from calling into an inactive or destroyed tooltip.
			RandomRewardCommand.OnRewardListResponse += HideAfterPurchase;
			// The RawImage field is passed by ref, so Show and Hide can both read and reassign it.
			Main.Instance.GuiManager.BlurredBackground.Show(ref _blurTarget, BlurSettings.Forced);
			RefreshSafeAreaIncreasing();
		}

		protected void OnDisable()
		{
			RandomRewardCommand.OnRewardListResponse -= HideAfterPurchase;
			Main.Instance.GuiManager.BlurredBackground.Hide(ref _blurTarget);
		}

		private void HideAfterPurchase()
		{
			Hide();
		}

		public void ShowInLeft(RectTransform targetPanel)
		{
			PositionToParent(targetPanel, -1f);
		}

		public void ShowInRight(RectTransform targetPanel)
		{
			PositionToParent(targetPanel, 1f);
		}

		public void ShowInCenter(RectTransform targetPanel)
		{
			PositionToParent(targetPanel, 0f);
		}

		/// <summary>
		/// Stretches this rect to its parent, then places Content a quarter of the target panel's
		/// width from the panel's local origin. For a panel 800 wide, leftRightValue -1 gives x =
		/// -200 in panel space; that point goes to world space and then into the local space of
		/// this tooltip's parent.
		/// </summary>
		private void PositionToParent(RectTransform targetPanel, float leftRightValue)
		{
			UIUtils.SetAnchorsToFullRect(GetComponent<RectTransform>());
			Content.localPosition = base.transform.parent.InverseTransformPoint(targetPanel.TransformPoint(new Vector3(targetPanel.rect.size.x / 4f * leftRightValue, 0f, 0f)));
		}

		/// <summary>
		/// Shows one of three states. If the spell is locked, the button and prices are hidden and
		/// the required room grade is shown. If it is unlocked but blocked, a warning, a negative
		/// button colour and the cannot-build label appear. If it is ready, the prices and build
		/// time appear. The build button is visible in both unlocked states.
		/// </summary>
		public void InitForBuild(Spell spell, SpellFactoryRoom room)
		{
			_buildLayout.SetActive(true);
			_slot.InitAsBuildSlot(spell, room.IsSpellUnlockedForProduction(spell), null);
			_spellName.text = Localization.Get(spell.Name);
			int spellGrade = room.GetSpellGrade(spell);
			_spellGrade.text = Localization.Get("LID.SpellFactoryDialog.Level", spellGrade);
			AbilityEntry entry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(spell.AbilityId), spellGrade);
			_abilityDescription.InitAndUseAbilityInsteadOfEntry(entry, spellGrade);
			if (!room.IsSpellUnlockedForProduction(spell))
			{
				_warningPanel.SetActive(false);
				_buildButton.gameObject.SetActive(false);
				_upgradeRoomToUnlockSpellLabel.text = Localization.Get("LID.SpellFactory.NeedRoomGrade$", spell.FactoryRoomGrade);
				_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(true);
				_pricesLayout.gameObject.SetActive(false);
			}
			else
			{
				bool noFreeSpace = !room.HasFreeSpaceInSpells();
				bool underConstruction = room.IsUnderConstruction();
				if (noFreeSpace || underConstruction)
				{
					_warningPanel.SetActive(true);
					// When both conditions hold, the no-free-space message wins over the
					// construction message.
					_warningText.text = (noFreeSpace ? room.GetNoFreeSpaceMessage() : Localization.Get("LID.SpellFactory.CannotProduceWhileUpgrade"));
					_pricesLayout.gameObject.SetActive(false);
					_buildButtonImage.color = Palette.GetColor(Palette.Button.Negative);
					_cannotBuildLabel.gameObject.SetActive(true);
					_buildTimeInfo.gameObject.SetActive(false);
				}
				else
				{
					_warningPanel.SetActive(false);
					_pricesLayout.gameObject.SetActive(true);
					_cannotBuildLabel.gameObject.SetActive(false);
					_buildTimeInfo.gameObject.SetActive(true);
					_buildButtonImage.color = Palette.GetColor(Palette.Button.Common);
					int baseSpellProductionTime = room.GetBaseSpellProductionTime(spell);
					int timeReduction = 0;
					if (Main.Instance.Session.Features.HasFeature(FeatureType.SPELL_PRODUCTION_TIME_REDUCTION))
					{
						TimeReductionFeatureIntegrator feature = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(FeatureType.SPELL_PRODUCTION_TIME_REDUCTION);
						// The reduction is floored before it is subtracted. Example: a base of 600
						// s with an integrated reduction of 0.25 gives 150, so the label shows 450
						// s.
						timeReduction = (int)Mathf.Floor((float)baseSpellProductionTime * feature.GetIntegratedTimeReduction());
					}
					_buildTimeLabel.text = DateUtils.FormatSeconds(baseSpellProductionTime - timeReduction, 2);
					// Old price slots are destroyed first so that calling init again does not
					// stack duplicate prices.
					UIUtils.DestroyChildren(_pricesLayout);
					Settings.Resources buyPrice = spell.GetGrade(spellGrade).BuyPrice;
					foreach (Settings.Resources.Types.ResourceValue item in buyPrice.ValuesList)
					{
						PriceSlotComponent priceSlotComponent = UnityEngine.Object.Instantiate(_priceSlotPrefab);
						// Without a Game instance every price counts as affordable. Amounts the
						// player cannot cover are drawn in the BattleBlood colour.
						bool affordable = Game.Instance == null || Game.Instance.Location.OurResources.HasEnoughResource(item.Type, item.Value);
						priceSlotComponent.Init(item.Type, item.Value, (!affordable) ? Palette.GetColor(Palette.Text.BattleBlood) : Palette.GetColor(Palette.Text.Common));
						priceSlotComponent.transform.SetParent(_pricesLayout, false);
					}
				}
				_buildButton.gameObject.SetActive(true);
				_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(false);
			}
			_usedInBattleLabel.gameObject.SetActive(false);
			// The room is queried again when the button is clicked because its state can change
			// while the tooltip is open. The checks run in this order: construction, free space,
			// unlock. Production starts only if all of them pass, and then the tooltip closes.
			_onBuildClick = delegate
			{
				if (room.IsUnderConstruction())
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellFactory.CannotProduceWhileUpgrade"));
				}
				else if (!room.HasFreeSpaceInSpells())
				{
					room.ShowNoFreeSpaceMessage();
				}
				else if (!room.IsSpellUnlockedForProduction(spell))
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellFactory.NeedRoomGrade$", spell.FactoryRoomGrade));
				}
				else
				{
					room.StartProduction(spell.Id);
					Hide();
				}
			};
		}

		public void HideGradeLabel()
		{
			_spellGrade.gameObject.SetActive(false);
		}

		public void HideUseInBattleLabel()
		{
			_usedInBattleLabel.gameObject.SetActive(false);
		}

		/// <summary>
		/// Whether the spell has a next grade decides whether the description uses the upgrade view
		/// and whether the button and prices appear at all. A spell at its maximum grade gets a
		/// read-only layout.
		/// </summary>
		public void InitForUpgrade(Spell spell, SpellUpgradeFactoryRoom room)
		{
			_buildLayout.gameObject.SetActive(true);
			_slot.InitAsInfo(spell, false, false);
			_spellName.text = Localization.Get(spell.Name);
			int spellGrade = room.GetSpellGrade(spell);
			_spellGrade.text = Localization.Get("LID.SpellFactoryDialog.Level", spellGrade);
			bool hasNextGrade = room.SpellHasNextGrade(spell);
			AbilityEntry entry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(spell.AbilityId), spellGrade);
			if (hasNextGrade)
			{
				_abilityDescription.InitForUpgrade(entry, spellGrade);
			}
			else
			{
				_abilityDescription.InitAndUseAbilityInsteadOfEntry(entry, spellGrade);
			}
			_warningPanel.SetActive(false);
			_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(false);
			_usedInBattleLabel.gameObject.SetActive(false);
			if (!hasNextGrade)
			{
				_buildButton.gameObject.SetActive(false);
				_pricesLayout.gameObject.SetActive(false);
			}
			else
			{
				_buildButton.gameObject.SetActive(true);
				_pricesLayout.gameObject.SetActive(true);
				bool unlockedForUpgrade = room.IsSpellUnlockedForUpgrade(spell);
				bool upgradingNow = room.IsUpgradingNow();
				bool cannotUpgrade = !unlockedForUpgrade || upgradingNow;
				// A blocked upgrade uses the translucent grey from GetDisabledButtonColor rather
				// than the negative palette colour used in build mode.
				_buildButtonImage.color = ((!cannotUpgrade) ? Palette.GetColor(Palette.Button.Common) : GetDisabledButtonColor());
				// These removals persist on the instance, so the same labels no longer carry a
				// Localizator if the tooltip is later reused for building.
				this.RemoveComponentIfExists<Localizator>(_cannotBuildLabel.gameObject);
				this.RemoveComponentIfExists<Localizator>(_buildButtonText.gameObject);
				_cannotBuildLabel.text = Localization.Get("LID.SpellUpgradeFactoryDialog.CannotUpgrade");
				_buildButtonText.text = Localization.Get("LID.SpellUpgradeFactoryDialog.Upgrade");
				_cannotBuildLabel.gameObject.SetActive(cannotUpgrade);
				_buildTimeInfo.gameObject.SetActive(!cannotUpgrade);
				int baseSpellUpgradeTime = room.GetBaseSpellUpgradeTime(spell);
				int timeReduction = 0;
				// Upgrade time is shortened by the same production feature, with the same flooring
				// as in build mode.
				if (Main.Instance.Session.Features.HasFeature(FeatureType.SPELL_PRODUCTION_TIME_REDUCTION))
				{
					TimeReductionFeatureIntegrator feature = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(FeatureType.SPELL_PRODUCTION_TIME_REDUCTION);
					timeReduction = (int)Mathf.Floor((float)baseSpellUpgradeTime * feature.GetIntegratedTimeReduction());
				}
				_buildTimeLabel.text = DateUtils.FormatSeconds(baseSpellUpgradeTime - timeReduction, 2);
				UIUtils.DestroyChildren(_pricesLayout);
				// The cost comes from the next grade's UpgradePrice. A spell at grade 3 shows
				// grade 4's price.
				Settings.Resources upgradePrice = spell.GetGrade(spellGrade + 1).UpgradePrice;
				foreach (Settings.Resources.Types.ResourceValue item in upgradePrice.ValuesList)
				{
					PriceSlotComponent priceSlotComponent = Object.Instantiate(_priceSlotPrefab, _pricesLayout, worldPositionStays: false);
					bool affordable = Game.Instance == null || Game.Instance.Location.OurResources.HasEnoughResource(item.Type, item.Value);
					priceSlotComponent.Init(item.Type, item.Value, (!affordable) ? Palette.GetColor(Palette.Text.BattleBlood) : Palette.GetColor(Palette.Text.Common));
				}
			}
			// The click checks run in this order: maximum grade, locked (with the room's own
			// reason text), an upgrade already running, construction. Only after all of them pass
			// does it start the upgrade and close the tooltip.
			_onBuildClick = delegate
			{
				if (!room.SpellHasNextGrade(spell))
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellUpgradeFactoryDialog.MaximumLevel.Long"));
				}
				else if (!room.IsSpellUnlockedForUpgrade(spell))
				{
					string spellLockedReason = room.GetSpellLockedReason(spell);
					Main.Instance.GuiManager.ShowMessage(spellLockedReason);
				}
				else if (room.IsUpgradingNow())
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellUpgradeFactoryDialog.OneUpgradeAtATime"));
				}
				else if (room.IsUnderConstruction())
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellFactory.CannotUpgradeWhileUpgrade"));
				}
				else
				{
					room.StartUpgrade(spell.Id);
					Hide();
				}
			};
		}

		/// <summary>
		/// Called with this. as the receiver but never uses the tooltip itself. Unity's Destroy
		/// removes the component at the end of the current frame, not immediately.
		/// </summary>
		private void RemoveComponentIfExists<T>(GameObject target) where T : MonoBehaviour
		{
			T component = target.GetComponent<T>();
			if (component != null)
			{
				UnityEngine.Object.Destroy(component);
			}
		}

		private static Color GetDisabledButtonColor()
		{
			// Scaling white by 0.9 also scales alpha to 0.9, so alpha is then set explicitly. The
			// result is (0.9, 0.9, 0.9, 0.5).
			Color color = Color.white * 0.9f;
			color.a = 0.5f;
			return color;
		}

		/// <summary>
		/// A read-only view: the level and description are shown, all buy, build and price widgets
		/// are hidden, and the used-in-battle label follows the flag.
		/// </summary>
		public void InitAsInfo(ISpellProvider spell, int grade, bool usedInBattle)
		{
			_slot.InitAsReadySpell(spell, null, spell.GetTotalSpellsCount(), usedInBattle, null);
			_spellGrade.gameObject.SetActive(true);
			_descriptionLabel.gameObject.SetActive(true);
			buyCountLabel.gameObject.SetActive(false);
			_buyCountDescriptionLabel.gameObject.SetActive(false);
			_buyPanel.SetActive(false);
			_spellName.text = Localization.Get(spell.GetNameLid());
			_spellGrade.text = Localization.Get("LID.SpellFactoryDialog.Level", grade);
			AbilityEntry entry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(spell.GetAbilityId()), grade);
			_abilityDescription.InitAndUseAbilityInsteadOfEntry(entry, grade);
			_warningPanel.SetActive(false);
			_buildButton.gameObject.SetActive(false);
			_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(false);
			_pricesLayout.gameObject.SetActive(false);
			_usedInBattleLabel.gameObject.SetActive(usedInBattle);
		}

		public void InitAsLotteryReward(ISpellProvider spell, int grade, bool usedInBattle, int count)
		{
			_slot.InitAsReadySpell(spell, null, spell.GetTotalSpellsCount(), usedInBattle, null);
			_descriptionLabel.gameObject.SetActive(false);
			buyCountLabel.gameObject.SetActive(true);
			// A count of 5 is shown as "x5", with the number formatted by StringUtils.FormatInt.
			buyCountLabel.text = string.Format("x{0}", StringUtils.FormatInt(count));
			_buyCountDescriptionLabel.gameObject.SetActive(true);
			_buyCountDescriptionLabel.text = Localization.Get("LID.SpellRewardInfo.GetDescription");
			_spellName.text = Localization.Get(spell.GetNameLid());
			_spellGrade.text = Localization.Get("LID.SpellFactoryDialog.Level", grade);
			AbilityEntry entry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(spell.GetAbilityId()), grade);
			_abilityDescription.InitAndUseAbilityInsteadOfEntry(entry, grade);
			_warningPanel.SetActive(false);
			_buildButton.gameObject.SetActive(false);
			_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(false);
			_pricesLayout.gameObject.SetActive(false);
			_usedInBattleLabel.gameObject.SetActive(usedInBattle);
		}

		/// <summary>
		/// Resolves the spell's provider by Id and reuses the provider-based info layout.
		/// </summary>
		public void InitAsInfo(Spell spell, int grade, bool usedInBattle)
		{
			InitAsInfo(DataHelper.Spells.GetSpellProvider(spell.Id), grade, usedInBattle);
		}

		/// <summary>
		/// A crusade spell is shown through the portal-spell slot with a fixed count of 1, and the
		/// used-in-battle label is always hidden.
		/// </summary>
		public void InitAsInfo(Settings.CrusadeSpell crusadeSpell, int grade)
		{
			_slot.InitAsPortalSpell(crusadeSpell.Icon, 1);
			_spellGrade.gameObject.SetActive(true);
			_descriptionLabel.gameObject.SetActive(true);
			buyCountLabel.gameObject.SetActive(false);
			_buyCountDescriptionLabel.gameObject.SetActive(false);
			_buyPanel.SetActive(false);
			_spellName.text = Localization.Get(crusadeSpell.Name);
			_spellGrade.text = Localization.Get("LID.SpellFactoryDialog.Level", grade);
			AbilityEntry entry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(crusadeSpell.AbilityId), grade);
			_abilityDescription.InitAndUseAbilityInsteadOfEntry(entry, grade);
			_warningPanel.SetActive(false);
			_buildButton.gameObject.SetActive(false);
			_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(false);
			_pricesLayout.gameObject.SetActive(false);
			_usedInBattleLabel.gameObject.SetActive(false);
		}

		/// <summary>
		/// Runs whichever closure the last build or upgrade init stored.
		/// </summary>
		public void OnBuildClick()
		{
			if (_onBuildClick != null)
			{
				_onBuildClick();
			}
		}

		public void Init(PortalSpellGoodEntity shopGoodEntity)
		{
			PortalSpell spell = shopGoodEntity.GetSpell();
			ISpellProvider spellProvider = DataHelper.Spells.GetSpellProvider(spell.Id);
			InitForPurchase(spellProvider.GetPurchaseDescriptionLid(), spell.Icon, spell.Name, spell.AbilityId, shopGoodEntity.GetStoredSpellCount(), shopGoodEntity.GetCount(), shopGoodEntity.GetSpellAbilityGrade());
		}

		/// <summary>
		/// InitForPurchase turns the buy panel on, so canBuy must be applied after it to take
		/// effect.
		/// </summary>
		public void Init(CrusadeSpellShopItem crusadeShopSlot, int storedCount, int grade, bool canBuy)
		{
			ISpellProvider spellProvider = DataHelper.Spells.GetSpellProvider(crusadeShopSlot.SpellId);
			InitForPurchase(spellProvider.GetPurchaseDescriptionLid(), spellProvider.GetIcon(), spellProvider.GetNameLid(), spellProvider.GetAbilityId(), storedCount, crusadeShopSlot.GetSpellCount(), grade);
			_buyButton.SetPrice(Settings.ResourceType.DIAMOND, crusadeShopSlot.GetPriceInDiamonds());
			_buyPanel.gameObject.SetActive(canBuy);
		}

		/// <summary>
		/// The purchase layout hides the level and generic description, and shows the buy count,
		/// the purchase description and the buy button holder.
		/// </summary>
		public void InitForPurchase(string purchaseLid, string iconName, string nameLid, int abilityId, int storedCount, int buyCount, int spellGrade)
		{
			_slot.InitAsPortalSpell(iconName, storedCount);
			_spellName.text = Localization.Get(nameLid);
			_spellGrade.gameObject.SetActive(false);
			_descriptionLabel.gameObject.SetActive(false);
			buyCountLabel.gameObject.SetActive(true);
			buyCountLabel.text = string.Format("x{0}", StringUtils.FormatInt(buyCount));
			_buyCountDescriptionLabel.gameObject.SetActive(true);
			_buyCountDescriptionLabel.text = Localization.Get(purchaseLid);
			AbilityEntry entry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(abilityId), spellGrade);
			_abilityDescription.InitAndUseAbilityInsteadOfEntry(entry, spellGrade);
			_warningPanel.SetActive(false);
			_buildButton.gameObject.SetActive(false);
			_upgradeRoomToUnlockSpellLabel.gameObject.SetActive(false);
			_pricesLayout.gameObject.SetActive(false);
			_usedInBattleLabel.gameObject.SetActive(false);
			_buyPanel.SetActive(true);
			_buyButtonHolder.gameObject.SetActive(true);
		}

		public BuyShopGoodEntityButton GetPurchaseButton()
		{
			return _buyButton;
		}

		public void HideOnPurchase()
		{
			Hide();
		}

		public override bool ShouldBeFullScreenAligned()
		{
			return true;
		}

		/// <summary>
		/// Places the given content as a sibling of the buy panel, keeping its local layout values.
		/// </summary>
		public void SetCustomContent(Transform content)
		{
			content.SetParent(_buyPanel.transform.parent, worldPositionStays: false);
		}

		/// <summary>
		/// The immediate flag has no effect here; both values call the parameterless Hide.
		/// </summary>
		public new void Hide(bool immediate)
		{
			Hide();
		}
	}
}
