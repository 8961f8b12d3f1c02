/*
 * Lets the player move craft pieces from a storage carousel into a fixed set of slots, shows the
 * combined diffuse time and price, starts the diffuse, and later collects the reward or pays
 * diamonds to finish early. Init rebuilds everything from storage and the room. Select and remove
 * events go through an optional count dialog into OnCraftPieceAdded or OnCraftPieceRemoved, which
 * shift counts between carousel items and slots and then call UpdateView. CraftPiecesDiffuseUtils
 * computes price, reward and time from per-piece diffuse settings, interpolating time between
 * table points. Starting and collecting change local storage or resources, send a request, then
 * call Init again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms.Gemstomes;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Gemstones.Carousel;
using Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones;
using UnityEngine;
using UnityEngine.UI;
using Resources = Sh.Settings.Resources;

namespace Sh.UnityUI.Dialogs.Gemstones.CraftPieceProcessing
{
	public class CraftPieceProcessingPanel : BaseEnchantmentPanel
	{
		/// <summary>
		/// Slots holding the selected pieces; a slot whose Data is null is free, and
		/// OnCraftPieceAdded merges by craft piece id, so one id normally occupies a single slot.
		/// </summary>
		[SerializeField]
		GemCraftPieceSlot[] _itemSlots;
		
		[SerializeField]
		GemCarousel _gemCarousel;
		
		[SerializeField]
		DragItemBase _rightPanel;
		
		[SerializeField]
		GemDustsPanel _dustsPanel;
		
		[SerializeField]
		Text _warningMessageLabel;
		
		GemstonesRoom _room;
		
		readonly List<GemCarouselRowData> _carouselRows = new List<GemCarouselRowData>();
		/// <summary>
		/// One entry per storage craft piece; its count drops as pieces move into slots and rises
		/// as they come back.
		/// </summary>
		readonly List<GemCraftPieceData> _activeCraftPieceItems = new List<GemCraftPieceData>();
		#region Implementation

		internal override EnchantmentPanelType Type
		{
			get { return EnchantmentPanelType.CraftPieceProcessing; }
		}
		
		/// <summary>
		/// Subscriptions are made here once, because Init runs again after every start and collect
		/// and would otherwise stack handlers.
		/// </summary>
		void Awake()
		{
			_rightPanel.SetDropAction(DropGemObjectOnRightSlot);
			for (var i = 0; i < _itemSlots.Length; i++)
				_itemSlots[i].OnDropCraftPiece += SelectCraftPiece;

			_dustsPanel.OnStartDiffuse += OnStartDiffuse;
			_dustsPanel.OnSpeedUpDiffuse += OnSpeedUpDiffuse;
			_dustsPanel.OnCollect += OnCollect;
		}

		internal override void Init(GemstonesRoom gemstonesRoom)
		{
			_room = gemstonesRoom;

			// Slots are emptied before repopulating, so a rebuild never keeps a stale selection.
			Reset();
			
			// В общем ресурсе осталось только кол-ва осколков
			_activeCraftPieceItems.Clear();

			foreach (var craftPiece in Game.Instance.Location.Storage.CraftPieces)
			{
				// Fresh data objects are built on each Init from the current storage counts, which
				// OnStartDiffuse has already reduced.
				var cpData = new GemCraftPieceData(craftPiece.Description, craftPiece.Count, GemCraftPieceData.StateType.InStorePanel, _room);
				cpData.OnSelect += SelectCraftPiece;
				cpData.OnRemove += RemoveCraftPiece;
				_activeCraftPieceItems.Add(cpData);
			}

			InitGemCarousel();
			UpdateView();
			// While a diffuse runs, the slots show the room's pieces in InActivePanel state.
			// UpdateView above ran with the slots still empty, so _dustsPanel.Init(_room)
			// afterwards replaces that empty setup with the room's progress.
			if (_room.HasActiveDiffuseElements())
			{
				var i = 0;
				foreach (var cp in _room.GetCraftPieces())
				{
					var data = CreateCraftPieceDataItem(DataHelper.Craft.GetCraftPiece(cp.CraftPieceId), cp.Count, GemCraftPieceData.StateType.InActivePanel);
					// Pieces beyond the slot count are skipped, because i stops advancing once
					// every slot is filled.
					if (i < _itemSlots.Length)
					{
						_itemSlots[i].SetCraftPiece(data);
						i++;
					}
				}
				
				_gemCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
				_dustsPanel.Init(_room);
			}

			if (_room.HasActiveDiffuseElements())
			{
				_warningMessageLabel.gameObject.SetActive(true);
				_warningMessageLabel.text = Localization.Get("LID.CraftPieceProcessing.CraftPiecesDiffuseInProcess");
			}
			else
			{
				// Outside a diffuse, the empty-storage warning is shown only when storage held no
				// craft pieces at all.
				_warningMessageLabel.gameObject.SetActive(_activeCraftPieceItems.Count == 0);
				_warningMessageLabel.text = Localization.Get("LID.CraftPieceProcessing.EmptyCraftPieces");
			}
		}

		public override bool HasInfoAndBackButton()
		{
			return true;
		}

		public override void PrepareInfoTooltip(Tourney.SimpleTooltipWithHeaderLeftAligned tooltip)
		{
			tooltip.Init(
				Localization.Get("LID.GemstonesDialog.RecyclePiece.Tooltip.Caption"),
				Localization.Get("LID.GemstonesDialog.RecyclePiece.Tooltip.Text"));
		}
		
		void Reset()
		{
			for (var i = 0; i < _itemSlots.Length; i++)
				_itemSlots[i].Clear();
		}
		
		/// <summary>
		/// Recomputes time and price from whatever the slots hold and pushes them to the dusts
		/// panel, so it must follow every change to slot contents.
		/// </summary>
		void UpdateView()
		{
			// UpdateView могут позвать слишком часто и анимация списка слетает на начало
			_gemCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
			foreach (var slot in _itemSlots)
				slot.UpdateCount();
			var items = _itemSlots.Where(s => s.Data != null).Select(s => s.Data).ToList();
			var time = CraftPiecesDiffuseUtils.GetTime(items);
			var price = CraftPiecesDiffuseUtils.GetPrice(items);
			_dustsPanel.Init(items, time, price);
		}
		
		/// <summary>
		/// Sorts by rarity, highest first, then chunks into rows of five: 12 items give rows of 5,
		/// 5 and 2.
		/// </summary>
		void InitGemCarousel()
		{
			_carouselRows.Clear();
			var gems = new List<GemDragItemData>();

			_activeCraftPieceItems.Sort(CompareItems);
			foreach (var item in _activeCraftPieceItems)
			{
				gems.Add(item);
				if (gems.Count == 5)
				{
					_carouselRows.Add(new GemCarouselRowData(gems));
					gems = new List<GemDragItemData>();
				}
			}
			
			if (gems.Any())
				_carouselRows.Add(new GemCarouselRowData(gems));
			
			_gemCarousel.Init(_carouselRows);
		}

		GemCraftPieceData CreateCraftPieceDataItem
		(
			CraftPiece craftPiece,
			int count,
			GemCraftPieceData.StateType state)
		{
			return new GemCraftPieceData(craftPiece, count, state, _room);
		}
		
		/// <summary>
		/// Caps the addable count by the resource maximum rather than the current amount. Example:
		/// Max is 1000, the slots already cost 300 of that type, and one piece costs 100, so the
		/// limit is 700 and countByPrice is 7. With 10 available, count becomes 7 and the dialog
		/// gets the AddMoreThanPriceAllows case.
		/// </summary>
		void SelectCraftPiece(GemCraftPieceData data)
		{
			var count = data.Count();
			var addType = MoveCraftPiecesDialog.TooltipCase.AddMoreThanHas;
			var items = _itemSlots.Where(s => s.Data != null).Select(s => s.Data).ToList();
			var priceInItems = new List<GemCraftPieceData> {
				CreateCraftPieceDataItem(data.CraftPiece, 1, GemCraftPieceData.StateType.InStorePanel)
			};
			// The price of a single piece fixes the resource type; only its first value is used.
			var priceForOneGem = CraftPiecesDiffuseUtils.GetPrice(priceInItems).ValuesList.First();
			
			var priceInDefuse = CraftPiecesDiffuseUtils.GetPrice(items).ValuesList.FirstOrDefault(value => value.Type == priceForOneGem.Type);
			var maxDefuseResourceLimit = Game.Instance.Location.OurResources.Max[priceForOneGem.Type] - (priceInDefuse == null ? 0 : priceInDefuse.Value);
			var countByPrice = maxDefuseResourceLimit / priceForOneGem.Value;
			if (countByPrice < count)
			{
				count = countByPrice;
				addType = MoveCraftPiecesDialog.TooltipCase.AddMoreThanPriceAllows;
			}
			
			// A zero or negative count, from an empty item or a full budget, adds nothing.
			if (count <= 0) return;
			
			// A single piece is added directly; larger counts open the dialog, which calls
			// OnCraftPieceAdded with the chosen amount.
			if (count == 1)
				OnCraftPieceAdded(data.CraftPiece, count);
			else
			{
				var panel = Main.Instance.GuiManager.ShowDialog<MoveCraftPiecesDialog>();
				panel.InitAdd(CreateCraftPieceDataItem(data.CraftPiece, count, GemCraftPieceData.StateType.InStorePanel), OnCraftPieceAdded, addType);
			}
		}

		/// <summary>
		/// A count of 1 is removed directly; larger counts open the dialog, which calls back
		/// OnCraftPieceRemoved.
		/// </summary>
		void RemoveCraftPiece(GemDragItemData data)
		{
			var cpData = (GemCraftPieceData) data;

			var count = cpData.Count();
			if (count == 1)
				OnCraftPieceRemoved(cpData.CraftPiece, count);
			else
			{
				var panel = Main.Instance.GuiManager.ShowDialog<MoveCraftPiecesDialog>();
				panel.InitRemove(cpData, OnCraftPieceRemoved);
			}
		}
		
		/// <summary>
		/// Merges into the slot already holding this id, or else takes the first free slot. When no
		/// slot is free it returns before touching the carousel count, so nothing is lost.
		/// </summary>
		void OnCraftPieceAdded(CraftPiece craftPiece, int count)
		{
			if (count < 1) return;
			
			// Находим CP
			int itemIndex;
			var cpData = GetSelectedCraftPieceData(craftPiece.Id, out itemIndex);

			// Если CP не найдено то создаем новый дата итем
			if (cpData == null)
			{
				var freeIndex = GetFreeSelectedSlotIndex();
				if (freeIndex == -1) return;

				cpData = CreateCraftPieceDataItem(craftPiece, count, GemCraftPieceData.StateType.InActivePanel);
				cpData.OnRemove += RemoveCraftPiece;
				_itemSlots[freeIndex].SetCraftPiece(cpData);
			}
			// Иначе меняем его кол-во
			else
			{
				cpData.ChangeCount(count);
			}
						
			// Уменьшаем список активных CP
			var cp = _activeCraftPieceItems.First(cpItem => cpItem.CraftPiece.Id == craftPiece.Id);
			cp.ChangeCount(-count);
			
			// Обновляем view
			UpdateView();
		}

		/// <summary>
		/// The loop has no break, so every slot holding this id is updated. A count at or above the
		/// slot's count clears the slot rather than leaving zero.
		/// </summary>
		void OnCraftPieceRemoved(CraftPiece craftPiece, int count)
		{
			if (count < 1) return;
			
			// Находим CP в дата итеме и устанавливаем его кол-во
			int itemIndex;
			for (itemIndex = 0; itemIndex < _itemSlots.Length; itemIndex++)
			{
				if (_itemSlots[itemIndex].Data == null) continue;
				if (_itemSlots[itemIndex].Data.CraftPiece.Id != craftPiece.Id) continue;

				// если кол-во удаляемого >= кол-ва то очищаем ячейку
				if (count >= _itemSlots[itemIndex].Data.Count())
					_itemSlots[itemIndex].Clear();
				// Иначе меняем кол-во CP 
				else
					_itemSlots[itemIndex].Data.ChangeCount(-count);

			}

			// Прибавляем в список активных
			var cpData = _activeCraftPieceItems.FirstOrDefault(cpItem => cpItem.CraftPiece.Id == craftPiece.Id);
			// A piece missing from the carousel list gets a new InStorePanel entry; otherwise the
			// returned count is added back.
			if (cpData == null)
				_activeCraftPieceItems.Add(CreateCraftPieceDataItem(craftPiece, count, GemCraftPieceData.StateType.InStorePanel));
			else
				cpData.ChangeCount(count);
			
			// Обновляем view
			UpdateView();
		}
		
		/// <summary>
		/// Returns the slot's data and its index, or null with index -1 when no slot holds the id.
		/// </summary>
		GemCraftPieceData GetSelectedCraftPieceData(int craftPieceId, out int itemIndex)
		{
			itemIndex = -1;
			for (var i = 0; i < _itemSlots.Length; i++)
			{
				if (_itemSlots[i].Data == null) continue;
				if (_itemSlots[i].Data.CraftPiece.Id == craftPieceId)
				{
					itemIndex = i;
					return _itemSlots[i].Data;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns the first slot whose Data is null, or -1 when all are taken.
		/// </summary>
		int GetFreeSelectedSlotIndex()
		{
			var index = -1;
			for (var i = 0; i < _itemSlots.Length; i++)
			{
				if (_itemSlots[i].Data != null) continue;

				index = i;
				break;
			}
			return index;
		}
		
		int CompareItems(GemCraftPieceData x, GemCraftPieceData y)
		{
			// Negating the comparison puts higher rarity first.
			return -x.CraftPiece.Rarity.CompareTo(y.CraftPiece.Rarity);
		}
		
		/// <summary>
		/// Accepts only craft piece drags whose data allows removal and is currently in one of the
		/// slots. It returns true only when the drop was handled, so other drops fall through.
		/// </summary>
		bool DropGemObjectOnRightSlot(DragItemBase dropItem, DragItemBase itemBase)
		{
			var gemDragItem = dropItem as GemDragItem;
			if (gemDragItem == null) return false;

			if (gemDragItem.Type == GemDragItem.GemDragItemType.CraftPiece && gemDragItem.GemCraftPieceView.GemCraftPieceData.CanRemove())
			{

				for (var i = 0; i < _itemSlots.Length; i++)
				{
					if (_itemSlots[i].Data != gemDragItem.GemCraftPieceView.Data) continue;

					RemoveCraftPiece(gemDragItem.GemCraftPieceView.Data);
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// For each filled slot, looks up the storage entry by id and records its storage index
		/// before removing the count locally. It then registers the pieces and the expected
		/// resources in the room, deducts the first price value, sends the request, and rebuilds
		/// through Init.
		/// </summary>
		void OnStartDiffuse()
		{
			var craftPieces = _itemSlots.Where(s => s.Data != null).Select(s => s.Data).ToList();
			var price = CraftPiecesDiffuseUtils.GetPrice(craftPieces);
			var itemInfos = new List<DiffuseCraftPiecesRequest.Types.CraftPieceIndex>();
			IList<GemstoneRoomEntry.Types.CraftPieceCount> sendCraftPiecesList = new List<GemstoneRoomEntry.Types.CraftPieceCount>();
			for (var i = 0; i < craftPieces.Count; i++)
			{
				// Находим индекс в сторэйдже
				var cpStoraged = Game.Instance.Location.Storage.CraftPieces.First(c => c.Description.Id == craftPieces[i].CraftPiece.Id);
				
				itemInfos.Add(new DiffuseCraftPiecesRequest.Types.CraftPieceIndex((int) cpStoraged.Index, craftPieces[i].Count()));
				sendCraftPiecesList.Add(new GemstoneRoomEntry.Types.CraftPieceCount(craftPieces[i].CraftPiece.Id, craftPieces[i].Count()));
				// Вычитаем CP из сторэйджа в игре
				Game.Instance.Location.Storage.Remove(cpStoraged.Index, craftPieces[i].Count());
			}
			// Добавляем CP в комнату
			_room.StartDiffuse(sendCraftPiecesList, CraftPiecesDiffuseUtils.GetResourcesFromCraftPieces(craftPieces));

			// Вычитаем ресурсы в игре
			Game.Instance.Location.OurResources.DeltaResources(new ResourcesCollection(price.ValuesList[0].Type, price.ValuesList[0].Value).Invert());

			// Отправляем в процесс дезинтеграции
			GemstonesCommands.SendStartCraftPieceDefuseRequest(_room.BaseRoom.Id, price, itemInfos);

			Init(_room);
		}

		// Дать дамонды что бы закончить до конца дезинтеграцию
		void OnSpeedUpDiffuse()
		{
			// Выход если окончен дезинтеграция
			if (_room.CanCollectDust()) return;

			// Does nothing once the dust is collectable; otherwise pays the room's diamond price
			// through TryDoActionForDiamonds, which invokes the callback.
			Game.Instance.Location.OurResources.TryDoActionForDiamonds(GetForcePrice(), CompleteSpeedUpWithEnoughDiamongs);
		}

		int GetForcePrice()
		{
			return _room.GetForcePriceInDiamonds();
		}
		
		/// <summary>
		/// Re-reads the price when the callback runs, deducts it locally, and passes it to
		/// FinalizeCollect so the request marks a speed-up.
		/// </summary>
		void CompleteSpeedUpWithEnoughDiamongs()
		{
			var forcePrice = GetForcePrice();

			var price = new ResourcesCollection(ResourceType.DIAMOND, forcePrice);
			Game.Instance.Location.OurResources.DeltaResources(price.Invert());

			FinalizeCollect(forcePrice);
		}

		void OnCollect()
		{
			// Normal collection passes null, meaning no diamonds were spent.
			if (!_room.CanCollectDust()) return;
			FinalizeCollect(null);
		}
		
		/// <param name="forcePriceInDiamonds">Кол-во дамонд при ускорении, иначе null</param>
		void FinalizeCollect(int? forcePriceInDiamonds)
		{
			// Audio
			Main.Instance.Audio.PlaySound("UI_Click_RoomGemstone_collect", 1f);

			// Rewards are read from the room before CollectRewards clears it; reversing those two
			// steps would grant the cleared state instead.
			GemstonesCommands.SendCompleteCraftPieceDiffuseRequest(_room.BaseRoom.Id, forcePriceInDiamonds);

			RewardsManager.GiveWithoutCheck(_room.GetDiffuseRewards());
		
			// Очищаем комнату
			_room.CollectRewards();

			Init(_room);
		}
		#endregion 
	}

	public static class CraftPiecesDiffuseUtils
	{
		/// <summary>
		/// Built lazily on first use and kept for the life of the process, so later changes to the
		/// settings tables are not picked up.
		/// </summary>
		private static ConvertTimeHelper _helper;
		private static ConvertTimeHelper GetHelper()
		{
			if (_helper == null)
				_helper = new ConvertTimeHelper(DataHelper.Gemstones.GetPieceCountTimes(), DataHelper.Gemstones.GetCraftPieceDiffuseSettings());
			return _helper;
		}
		
		// Выдает сколько кристаллов выигрывает игрок за дезинтеграцию
		public static ResourcesCollection GetResourcesFromCraftPieces(IList<GemCraftPieceData> craftPieces)
		{
			// Adds a piece's diffuse resources once per unit: 3 pieces add the same set three
			// times. First throws if a piece has no diffuse settings.
			var collection = ResourcesCollection.CreateEmpty();
			for (var i = 0; i < craftPieces.Count; i++)
			{
				var coefficients = DataHelper.Gemstones.GetCraftPieceDiffuseSettings().First(item => item.CraftPieceId == craftPieces[i].CraftPiece.Id);
				for (var j = 0; j < craftPieces[i].Count(); j++)
					collection += ResourcesCollection.CreateFromData(coefficients.DiffuseResources);
			}

			return collection;
		}
		
		public static IList<Reward> GetRewardsFromCraftPieces(IList<GemCraftPieceData> craftPieces)
		{
			var rewards = new List<Reward>
			{
				GetResourcesFromCraftPieces(craftPieces).AsReward()
			};

			return rewards;
		}
		
		// Дает цену дезинтеграции
		public static Resources GetPrice(IList<GemCraftPieceData> craftPieces)
		{
			// Only the first value of each setting is used, and the result carries the type from
			// the last piece's setting. Example: 2 pieces at 50 plus 3 at 20 give 160. An empty
			// list gives DIAMOND with 0, and null gives null.
			if (craftPieces == null) return null;
			var price = 0;
			var type = ResourceType.DIAMOND;
			for (var i = 0; i < craftPieces.Count; i++)
			{
				var coefficient = DataHelper.Gemstones.GetCraftPieceDiffuseSettings().First(s => s.CraftPieceId == craftPieces[i].CraftPiece.Id);
				type = coefficient.DiffusePrice.ValuesList[0].Type;
				price += coefficient.DiffusePrice.ValuesList[0].Value * craftPieces[i].Count();
			}

			return new Resources(new List<Resources.Types.ResourceValue>
			{
				new Resources.Types.ResourceValue(type, price)
			});
		}
		
		// Дает кол-во в секиндах
		public static int GetTime(IList<GemCraftPieceData> craftPieces)
		{
			// Total seconds is the sum of each slot's time, each computed from its own count and
			// coefficient.
			var time = 0;
			var helper = GetHelper();
			for (var i = 0; i < craftPieces.Count; i++)
			{
				var coef = helper.GetTimeCoefficientForCraftPiece(craftPieces[i].CraftPiece.Id);
				time += GetTimeToCraftPieces(craftPieces[i].Count(), coef);
			}
			
			return time;
		}

		/// <summary>
		/// Same sum for the room's stored piece counts, used when no slot data exists.
		/// </summary>
		public static int GetTime(IList<GemstoneRoomEntry.Types.CraftPieceCount> craftPieces)
		{
			var time = 0;
			var helper = GetHelper();
			for (var i = 0; i < craftPieces.Count; i++)
			{
				var coef = helper.GetTimeCoefficientForCraftPiece(craftPieces[i].CraftPieceId);
				time += GetTimeToCraftPieces(craftPieces[i].Count, coef);
			}
			
			return time;
		}

		/// <summary>
		/// A missing coefficient or an unknown function type logs an error and returns 99999.
		/// LINEAR rounds up: 7 pieces at 1.5 give 10.5, which becomes 11.
		/// </summary>
		private static int GetTimeToCraftPieces(int piecesCount, ConvertCoefficient coefficient)
		{
			if (coefficient == null)
			{
				Utils.Log.Logger.Error("CraftPiecesDiffuseUtils.GetTimeToCraftPieces coefficient is null");
				return 99999;
			}
			
			switch (coefficient.FunctionType)
			{
				case ConvertCoefficient.Types.FunctionType.DEFAULT:
					return GetTimeToDiffuseCraftPieces(piecesCount, coefficient);
				case ConvertCoefficient.Types.FunctionType.LINEAR:
					return MathUtils.CeilToInt(piecesCount * coefficient.Coef);
				default:
					Utils.Log.Logger.Error("CraftPiecesDiffuseUtils.GetTimeToCraftPieces wrong function type " + coefficient.FunctionType);
					return 99999;
			}
		}
		
		/// <summary>
		/// Interpolates cost between the nearest table point strictly below the count and the
		/// nearest at or above it. Example: points (10,100) and (20,160), count 15, give
		/// (15-10)*60/10+100 = 130, then 130 * 1.2 = 156. At or below the smallest point it returns
		/// upper cost times coef. Above the largest point it extrapolates from the two largest
		/// points.
		/// </summary>
		private static int GetTimeToDiffuseCraftPieces(int piecesCount, ConvertCoefficient coefficient)
		{
			var helper = GetHelper();
			var lowerTime = helper.GetLowerTime(piecesCount);
			var upperCost = helper.GetUpperCost(piecesCount);

			if (lowerTime == null)
				return MathUtils.CeilToInt(upperCost.Cost * coefficient.Coef);
			if (upperCost == null)
			{
				upperCost = lowerTime;
				lowerTime = helper.GetLowerTime(upperCost.Value);
			}
			
			// The subtraction starts in double, so the division is not truncated before the first
			// ceiling.
			var time = (int)Math.Ceiling((MathUtils.SafeCastFloatToDouble(piecesCount) - lowerTime.Value) * (upperCost.Cost - lowerTime.Cost) / (upperCost.Value - lowerTime.Value) + lowerTime.Cost);

			return (int)Math.Ceiling(time * MathUtils.SafeCastFloatToDouble(coefficient.Coef));
		}

		/// <summary>Вычисляет время дезинтеграции</summary>
		private class ConvertTimeHelper
		{
			/// <summary>
			/// Table of value/cost points that the time interpolation searches.
			/// </summary>
			private readonly IList<ValueCost> _settings;
			private readonly IList<CraftPieceDiffuseSettings> _diffuseSettings;

			public ConvertTimeHelper(IList<ValueCost> settings, IList<CraftPieceDiffuseSettings> diffuseSettings)
			{
				_settings = settings;
				_diffuseSettings = diffuseSettings;
			}

			/// <summary>
			/// Returns the point with the largest Value strictly below value, or null when none is
			/// below.
			/// </summary>
			internal ValueCost GetLowerTime(int value)
			{
				ValueCost minValueCost = null;
				foreach (var valueCost in _settings)
				{
					if (minValueCost == null && valueCost.Value < value)
					{
						minValueCost = valueCost;
						continue;
					}

					if (valueCost.Value < value && minValueCost.Value < valueCost.Value)
						minValueCost = valueCost;
				}
				
				return minValueCost;
			}

			/// <summary>
			/// Returns the point with the smallest Value at or above value, or null when value
			/// exceeds every point.
			/// </summary>
			internal ValueCost GetUpperCost(int value)
			{
				ValueCost maxValueCost = null;
				foreach (var valueCost in _settings)
				{
					if (maxValueCost == null && valueCost.Value >= value)
					{
						maxValueCost = valueCost;
						continue;
					}
					
					if (valueCost.Value >= value && maxValueCost.Value > valueCost.Value)
						maxValueCost = valueCost;
				}
				
				return maxValueCost;
			}
			
			/// <summary>
			/// Returns the time coefficient of the first settings entry for this id, or null, which
			/// GetTimeToCraftPieces turns into 99999.
			/// </summary>
			internal ConvertCoefficient GetTimeCoefficientForCraftPiece(int craftPieceId)
			{
				ConvertCoefficient currentCoefficient = null;
				for (var i = 0; i < _diffuseSettings.Count; i++)
				{
					var coefficient = _diffuseSettings[i];
					if (coefficient.CraftPieceId == craftPieceId)
					{
						currentCoefficient = coefficient.TimeCoef;
						break;
					}
				}

				return currentCoefficient;
			}
		}
	}
}
