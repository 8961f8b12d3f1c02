/*
 * Shows one squad slot. An empty slot shows the add-worker prompt and cannot be dragged. A filled
 * slot shows the unit's fighter stat and battle class icon and can be dragged. The item subscribes
 * to the unit's stat changes to keep the shown stat current. It unsubscribes in Init, Clear and
 * OnDestroy, so a reused item drops the handler of the unit it showed before. Clicking opens the
 * unit info dialog over the whole squad.
 */
using System;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeSquadCarouselItem : CarouselItem<CrusadeSquadUnitCarouselItemData>
	{
		[SerializeField] 
		private UnitSlot _slot;

		[SerializeField] 
		private GameObject _classContainer;

		[SerializeField] 
		private Image _classImage;
		
		private Action _onRefresh;
		private CrusadeSquadCarousel _carousel;

		public void SetOwner(CrusadeSquadCarousel carousel)
		{
			_carousel = carousel;
		}

		private Units.Unit _cachedUnit;

		public override void Init(CrusadeSquadUnitCarouselItemData data)
		{
			// This has to run before _cachedUnit is replaced; otherwise the previous unit would
			// keep calling UpdateStats on this item.
			UnsubcribeStatsChanged();

			Data = data;
			
			_cachedUnit = Data.GetUnit();

			_slot.Init(_cachedUnit, UnitSlot.UnitSlotType.WorkersContainerView, false);
			_slot.SetDropAction(data.DropAction);
			
			if (_cachedUnit == null)
			{
				_slot.ShowAddWorker(true);
				_classContainer.gameObject.SetActive(false);
				_slot.SetDraggable(false);
			}
			else
			{
				InitBattleCalss();
				UpdateStats();
				_slot.SetDraggable(true);
				_cachedUnit.GetStats().OnChanged.Add(UpdateStats);
			}
			
			_slot.SetClickAction(ShowUnitDialog);
		}

		public void SetRefreshAction(Action onRefresh)
		{
			_onRefresh = onRefresh;
		}

		public override CrusadeSquadUnitCarouselItemData Data { get; protected set; }

		private void UpdateStats()
		{
			_slot.SetStatValue(UnitStat.FIGHTER);
		}

		private void ShowUnitDialog(int slotId)
		{
			Units.Unit unit = Data.GetUnit();
			
			if (unit != null)
			{
				// The crusade style is removed while the unit dialog is open and pushed back when
				// the dialog closes.
				Main.Instance.GuiManager.Styles.PopStyle(StyleType.Crusade);
				var unitDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
				unitDialog.AddCloseCallback(() => Main.Instance.GuiManager.Styles.PushStyle(StyleType.Crusade));

				// The dialog receives every non-empty unit in the owning carousel, in carousel
				// order, so SetOwner must have run.
				var squadList = _carousel.GetDataList().Select(d => d.GetUnit()).Where(u => u != null).ToList();
				
				unitDialog.Init(unit, squadList);
				
				if (_onRefresh != null)
				{
					unitDialog.AddCloseCallback(_onRefresh);
				}
			}
		}
		
		private void InitBattleCalss()
		{
			var proto = ServerInteraction.OfflineMode.OfflineUnitGenerator.UnitToProto(Data.GetUnit());
			var battleClassType = Units.UnitEntryHelper.GetBattleClass(proto);

			// Units of the FIRST battle class show no class icon.
			if (battleClassType == BattleClassType.FIRST)
			{
				_classContainer.SetActive(false);
				return;
			}

			var battleClass = DataHelper.GetBattleClass(battleClassType);
			_classImage.sprite = Main.Instance.SpriteStorages.BattleClasses.GetSprite(battleClass.Icon);
			
			_classContainer.SetActive(true);
		}

		public override void Clear()
		{
			_slot.Init(null, UnitSlot.UnitSlotType.WorkersContainerView, false);
			UnsubcribeStatsChanged();
		}

		private void OnDestroy()
		{
			UnsubcribeStatsChanged();
		}

		private void UnsubcribeStatsChanged()
		{
			if (Game.Instance != null && _cachedUnit != null)
			{
				_cachedUnit.GetStats().OnChanged.Remove(UpdateStats);
			}
		}
	}
}
