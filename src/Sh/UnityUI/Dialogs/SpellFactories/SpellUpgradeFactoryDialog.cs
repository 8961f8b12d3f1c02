/*
 * Main window of a spell upgrade factory room. Init stores the room, subscribes to its OnChanged
 * event and renders. From then on every change closes any open tooltip and calls Refresh again,
 * and OnDestroy unsubscribes through Clear. Refresh rebuilds one tile per factory spell, then
 * shows either the block for the upgrade in progress or a hint about what to do next. While an
 * upgrade runs, Update recalculates the progress bar and the force price every frame.
 */
using System;
using System.Linq;
using Sh.ResourceLoading.Icons;
using Sh.Rooms.SpellFactory;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
	public class SpellUpgradeFactoryDialog : BaseDialog
	{
		/// <summary>
		/// Holds the widgets of the block shown only while an upgrade is running.
		/// </summary>
		[Serializable]
		public class UnderUpgradeBlock
		{
			public Text Name;

			public Text Level;

			public AbilityDescription AbilityDescription;

			public Text ForcePrice;

			public ValueProgressBar ProgressBar;

			public SpellUpgradeFactoryUISlot Slot;
		}

		[SerializeField]
		private Image _donaldImage;

		[SerializeField]
		private Text _caption;

		[SerializeField]
		private SpellUpgradeFactoryUISlot _slotPrefab;

		[SerializeField]
		private RectTransform _spellsParent;

		[SerializeField]
		private GameObject _hasProduction;

		[SerializeField]
		private GameObject _noProduction;

		[SerializeField]
		private Text _noProductionText;

		[SerializeField]
		private UnderUpgradeBlock _underUpgradeBlock;

		[SerializeField]
		private RawIconLoader _iconLoader;

		private SpellUpgradeFactoryRoom _room;

		private SpellFactoryInfoTooltip _currentTooltip;

		public void Init(SpellUpgradeFactoryRoom room)
		{
			_room = room;
			_room.OnChanged.Add(OnSomethingChanged);
			Refresh();
		}

		/// <summary>
		/// Orders spells by ascending FactoryRoomGrade, then by ascending Id. For example, two
		/// grade-1 spells with ids 7 and 3 give 7 - 3 = 4, so id 3 comes first.
		/// </summary>
		public static int SortSpells(Spell a, Spell b)
		{
			int aGrade = a.FactoryRoomGrade;
			int bGrade = b.FactoryRoomGrade;
			if (aGrade != bGrade)
			{
				return (aGrade >= bGrade) ? 1 : (-1);
			}
			return a.Id - b.Id;
		}

		private void Refresh()
		{
			UIUtils.DestroyChildren(_spellsParent);
			var spellsForUpgradeFactory = DataHelper.Spells.GetSpellsForUpgradeFactory(_room.BaseArticle.Id);
			spellsForUpgradeFactory.Sort(SortSpells);
			foreach (Spell item in spellsForUpgradeFactory)
			{
				SpellUpgradeFactoryUISlot spellUpgradeFactoryUISlot = UnityEngine.Object.Instantiate(_slotPrefab);
				SpellUpgradeFactoryUISlot.ViewType viewType;
				string text;
				bool showCounter = false;
				// The checks run in priority order. A spell locked in the production room is
				// transparent and has no counter. While another spell upgrades, the rest are
				// desaturated. A maxed spell shows the short max-level text. A spell locked for
				// upgrade is desaturated with its lock reason. Every other spell, including the
				// one being upgraded, is normal.
				if (!_room.IsSpellUnlockedInProductionRoom(item))
				{
					viewType = SpellUpgradeFactoryUISlot.ViewType.Transparent;
					text = null;
				}
				else if (_room.IsUpgradingNow() && item.Id != _room.GetCurrentUpgrade().SpellId)
				{
					viewType = SpellUpgradeFactoryUISlot.ViewType.Desaturated;
					text = null;
					showCounter = true;
				}
				else if (!_room.SpellHasNextGrade(item))
				{
					viewType = SpellUpgradeFactoryUISlot.ViewType.Normal;
					text = Localization.Get("LID.SpellUpgradeFactoryDialog.MaximumLevel.Short");
					showCounter = true;
				}
				else if (!_room.IsSpellUnlockedForUpgrade(item))
				{
					viewType = SpellUpgradeFactoryUISlot.ViewType.Desaturated;
					text = _room.GetSpellLockedReason(item);
					showCounter = true;
				}
				else
				{
					viewType = SpellUpgradeFactoryUISlot.ViewType.Normal;
					text = null;
					showCounter = true;
				}
				// The copy is what the click delegate captures. The last argument makes the
				// counter show the room's current grade for this spell.
				Spell spellCopy = item;
				spellUpgradeFactoryUISlot.Init(item, viewType, text, delegate
				{
					OnSpellClick(spellCopy);
				}, showCounter, _room.GetSpellGrade(item));
				// The tile is created without a parent and then attached, with false so it keeps
				// its local layout values.
				spellUpgradeFactoryUISlot.transform.SetParent(_spellsParent, false);
			}
			_caption.text = ((!_room.IsUpgradingNow()) ? Localization.Get(_room.BaseArticle.Name) : Localization.Get("LID.SpellUpgradeFactoryDialog.UnderUpgrade"));
			_hasProduction.SetActive(_room.IsUpgradingNow());
			_noProduction.SetActive(!_room.IsUpgradingNow());
			if (_room.IsUpgradingNow())
			{
				Spell spell = DataHelper.Spells.GetSpell(_room.GetCurrentUpgrade().SpellId);
				int spellGrade = _room.GetSpellGrade(spell);
				// The description comes from an ability entry made for the spell's current grade
				// with the Random generator strategy.
				AbilityEntry abilityEntry = OfflineDataGenerator.GenerateAbilityEntry(DataHelper.AbilityData.GetAbilityById(spell.AbilityId), spellGrade, GeneratorStrategy.Random);
				_underUpgradeBlock.AbilityDescription.InitForUpgrade(abilityEntry, spellGrade);
				_underUpgradeBlock.Name.text = Localization.Get(spell.Name);
				_underUpgradeBlock.Level.text = Localization.Get("LID.SpellUpgradeFactoryDialog.UnderUpgradeShortLevel", spellGrade);
				// Passing null as onClick disables this slot's Button, and false hides its
				// counter.
				_underUpgradeBlock.Slot.Init(spell, SpellUpgradeFactoryUISlot.ViewType.Normal, null, null, false, 0);
				UpdateProgressBar();
			}
			else
			{
				// anyReadyToUpgrade marks any spell ready to upgrade, anyNeedsRoomUpgrade one with a
				// next grade that is locked, anyLockedInProductionRoom one not yet unlocked in the
				// production room; the hint shown follows that priority.
				bool anyReadyToUpgrade = false;
				bool anyNeedsRoomUpgrade = false;
				bool anyLockedInProductionRoom = false;
				foreach (Spell candidate in spellsForUpgradeFactory)
				{
					if (!_room.IsSpellUnlockedInProductionRoom(candidate))
					{
						anyLockedInProductionRoom = true;
					}
					else if (_room.SpellHasNextGrade(candidate))
					{
						if (_room.IsSpellUnlockedForUpgrade(candidate))
						{
							anyReadyToUpgrade = true;
						}
						else
						{
							anyNeedsRoomUpgrade = true;
						}
					}
				}
				string hintText;
				if (anyReadyToUpgrade)
				{
					hintText = Localization.Get("LID.SpellUpgradeFactoryDialog.ChooseSpell");
				}
				else if (anyNeedsRoomUpgrade)
				{
					hintText = Localization.Get("LID.SpellUpgradeFactoryDialog.UpgradeRoom");
				}
				else if (anyLockedInProductionRoom)
				{
					// Reached only when anyLockedInProductionRoom is set, so a spell matching the
					// predicate exists.
					Spell inaccessibleSpell = DataHelper.Spells.GetSpellsForUpgradeFactory(_room.BaseArticle.Id).FirstOrDefault((Spell spell) => !_room.IsSpellUnlockedInProductionRoom(spell));
					// The hint is the lock reason of the first spell in the factory list that is
					// still locked in the production room.
					hintText = _room.GetSpellLockedReason(inaccessibleSpell);
				}
				else
				{
					hintText = Localization.Get("LID.SpellUpgradeFactoryDialog.AllAtMaximum");
				}
				_noProductionText.text = hintText;
			}
		}

		private void UpdateProgressBar()
		{
			_underUpgradeBlock.ForcePrice.text = StringUtils.FormatInt(_room.GetDiamondsToForce());
			int realFullUpgradeTime = _room.GetRealFullUpgradeTime();
			// The bar gets the total time and the elapsed time. For example, a full time of 600
			// with 150 left gives 450 of 600.
			_underUpgradeBlock.ProgressBar.SetProgress(realFullUpgradeTime, realFullUpgradeTime - _room.GetRealLeftUpgradeTime());
		}

		private void OnSpellClick(Spell spell)
		{
			bool blocked = false;
			string text = null;
			// Only a production-room lock or a maxed spell blocks the tooltip. A spell that is
			// locked for upgrade, or one picked while another is upgrading, still opens it.
			if (!_room.IsSpellUnlockedInProductionRoom(spell))
			{
				blocked = true;
				text = _room.GetSpellLockedReason(spell);
			}
			else if (!_room.SpellHasNextGrade(spell))
			{
				blocked = true;
				text = Localization.Get("LID.SpellUpgradeFactoryDialog.MaximumLevel.Long");
			}
			if (blocked)
			{
				Main.Instance.GuiManager.ShowMessage(text);
				return;
			}
			// The tooltip is kept so that OnSomethingChanged can close it when the room changes.
			_currentTooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryInfoTooltip>(this, Vector3.zero);
			_currentTooltip.InitForUpgrade(spell, _room);
			_currentTooltip.transform.SetParent(base.transform.parent, false);
			_currentTooltip.ShowInCenter(GetComponent<RectTransform>());
		}

		private void Clear()
		{
			if (_room != null)
			{
				_room.OnChanged.Remove(OnSomethingChanged);
				_room = null;
			}
		}

		private void OnSomethingChanged()
		{
			if (_currentTooltip != null)
			{
				// The gameObject check guards against the tooltip having been destroyed on the
				// Unity side while the reference is still held.
				if (_currentTooltip.gameObject != null)
				{
					_currentTooltip.Hide();
				}
				_currentTooltip = null;
			}
			Refresh();
		}

		protected void Awake()
		{
			// The image is made visible only once the "DonaldSmall" icon has finished loading.
			_iconLoader.Load(_donaldImage, delegate
			{
				_donaldImage.gameObject.SetActive(true);
			}, "DonaldSmall");
		}

		protected void OnDestroy()
		{
			Clear();
		}

		public void OnForceUpgradeClick()
		{
			_room.ForceUpgrade();
		}

		protected void Update()
		{
			// _room is set only by Init, and Update reads it every frame.
			if (_room.IsUpgradingNow())
			{
				UpdateProgressBar();
			}
		}
	}
}
