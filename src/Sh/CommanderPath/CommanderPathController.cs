/*
 * Builds a layered grid of reward nodes for a festival's commander path from settings, tracks
 * which nodes the server reports as purchased, and spends event currency to unlock them. The
 * constructor wraps each settings node and links it to its predecessors (its UnlockedByList) and
 * to its successors. It then applies content for the current throne level and walks the layers
 * from the root nodes outward, giving each connection a direction. Server state arrives through
 * UpdateState, which marks nodes purchased and sets equipment previews. A throne upgrade reloads
 * node content and requests fresh state, and IsUpdating stays true until UpdateState runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Festivals;
using Sh.Festivals.RatingTop;
using Sh.Rewards;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.CommanderPath {

	public class CommanderPathController {

		#region Events

		public event Action UpdateStateRequested;

		public event Action FestivalFinished;

		public event Action CurrencyDropSwitchedOff;

		#endregion

		private int _currencyDropSwithOffSeconds;
		private readonly int _endTime;

		private readonly Dictionary<int, CommanderPathNodeWrapper> _nodes;
		private readonly CommanderPathSettings _settings;

		private StyleType? _uiStyleType;

		public int CommanderPathId { get; private set; }
		public bool IsFinished { get; private set; }
		/// <summary>
		/// True from the moment server time reaches EndTime minus the switch-off seconds. For
		/// example, with EndTime 10000 and 3600 seconds it is true from 6400 on; until
		/// SetCurrencyDropSwithOffSeconds is called the offset is 0.
		/// </summary>
		public bool IsSwitchedOff => EndTime - _currencyDropSwithOffSeconds <= GameTime.ServerTime;
		public int EndTime => _endTime;
		public List<GridLevelVO> Levels { get; private set; }
		public FestivalAdController AdController { get; set; }
		public CurrencyShopSettings ShopSettings { get; set; }
		public FestivalRatingTop RatingTop { get; set; }
		public int FestivalId { get; private set; }
		public bool IsUpdating { get; private set; }


		public CommanderPathController(int id, int festivalId, int endTime) {
			CommanderPathId = id;
			FestivalId = festivalId;
			_endTime = endTime;
			_settings = DataHelper.CommanderPath.GetCommanderPathSettings(id);
			// ToDictionary throws if two settings nodes share an Id.
			_nodes = _settings.NodesList.ToDictionary(g => g.Id, g => new CommanderPathNodeWrapper(this, g.Id));

			foreach (var n in _nodes.Values) {
				n.Purchased += OnNodePurchased;
			}

			foreach (var n in _settings.NodesList) {
				// Next holds the nodes whose UnlockedByList names this node; Prev holds the nodes
				// this node names. An UnlockedBy id that is not a node id throws on lookup.
				_nodes[n.Id].SetConnections(
					_settings.NodesList.Where(x => x.UnlockedByList.Contains(n.Id)).Select(y => _nodes[y.Id]).ToList(),
					n.UnlockedByList.Select(x => _nodes[x]).ToList());
			}

			// FirstOrDefault yields null when no entry matches the throne grade, and
			// UpdateRewardSettings then leaves every node without content.
			var contentSettings = _settings.NodeContentsByThroneLevelList.FirstOrDefault(r => r.ThroneLevel == Game.Instance.Location.Rooms.GetThroneRoomGrade());
			UpdateRewardSettings(contentSettings);

			// The root layer holds the nodes with no predecessors.
			var firstLevel = new GridLevelVO(0, _nodes.Values.Where(n => n.Prev.Count == 0).ToList());
			var levelList = new LinkedList<GridLevelVO>();
			levelList.AddFirst(firstLevel);

			// Each pass builds the next layer from the distinct successors of the current one and
			// continues while any node in the current layer has a successor.
			while (firstLevel.Nodes.Any(n => n.Next.Count != 0)) {

				var nextLevel = new GridLevelVO(
					firstLevel.LevelIdx + 1,
					firstLevel.Nodes.Where(n => n.Next.Count != 0).SelectMany(n => _nodes.Values.Where(x => n.Next.Any(next => next.Node == x))).Distinct().ToList());


				// Indices count the Empty padding. For example, a layer [A] pads to [Empty, A,
				// Empty], and a next layer [B, C] pads to [Empty, B, C]. A→B is 1→1, Straight, and
				// A→C is 1→2, Right.
				for (var curIdx = 0; curIdx < firstLevel.Nodes.Count; ++curIdx) {

					var node = firstLevel.Nodes[curIdx];

					for (var nextNodeIdx = 0; nextNodeIdx < node.Next.Count; ++nextNodeIdx) {
						node.Next[nextNodeIdx].SetDirection(GetDirection(curIdx, nextLevel.Nodes.IndexOf(node.Next[nextNodeIdx].Node)));
					}

				}

				firstLevel = nextLevel;
				// AddFirst puts the newest layer in front, so Levels runs from the deepest layer
				// down to the root layer, whose LevelIdx is 0.
				levelList.AddFirst(firstLevel);
				// A cycle in UnlockedByList keeps some node with successors in every layer, so the
				// loop stops after LevelIdx passes 100 and keeps the layers built so far.
				if (firstLevel.LevelIdx > 100)
				{
					Logger.Error("Over 100 iterations. Infinite loop?");
					break;
				}
			}

			Levels = levelList.ToList();
		}

		public void UpdateGameTime() {
			// Unlike IsSwitchedOff, this tests equality, so the event is raised only by a call
			// made in that exact second.
			if (EndTime - _currencyDropSwithOffSeconds == GameTime.ServerTime) {
				CurrencyDropSwitchedOff?.Invoke();
			}
		}

		public void OnFestivalEnd() {
			// Unsubscribing first means later purchase events no longer request shop state.
			Dispose();
			IsFinished = true;
			FestivalFinished?.Invoke();
		}

		private void Dispose() {
			foreach (var n in _nodes.Values) {
				n.Purchased -= OnNodePurchased;
			}
		}

		private void OnNodePurchased() {
			// Shop state is requested only when, after this purchase event, every node is
			// purchased.
			if (_nodes.Any(n => !n.Value.IsPurchased)) {
				return;
			}

			RefreshFestivalState(FestivalContentType.SHOP);
		}

		private void RefreshFestivalState(FestivalContentType type) {
			FestivalsCommands.RequestContentState(FestivalId, type);
		}

		public void UpdateState(FestivalCommanderPathState state) {
			// Clears the flag set by OnThroneRoomUpgraded.
			IsUpdating = false;

			foreach (var s in state.UnlockedSlotsList) {
				// SetPurchasedReward raises Purchased, which drives OnNodePurchased. An unknown
				// SlotId throws.
				_nodes[s.SlotId].SetPurchasedReward(s.Reward);
			}

			// Duplicate SlotIds throw here. Nodes without a preview get null, which clears their
			// equipment template.
			var previewsMap = state.SlotPreviewsList.ToDictionary(s => s.SlotId, s => s);
			foreach (var n in _nodes.Values) {
				n.SetPreview(previewsMap.ContainsKey(n.Id) ? previewsMap[n.Id].RewardPreview : null);
			}
		}

		public void OnThroneRoomUpgraded () {
			// Only the content part of the freshly loaded settings is used; _settings keeps the
			// constructor's copy.
			var settings = DataHelper.CommanderPath.GetCommanderPathSettings(CommanderPathId);

			var contentSettings = settings.NodeContentsByThroneLevelList.FirstOrDefault(r => r.ThroneLevel == Game.Instance.Location.Rooms.GetThroneRoomGrade());

			UpdateRewardSettings(contentSettings);

			// Set before raising UpdateStateRequested so that listeners already see IsUpdating as
			// true.
			IsUpdating = true;
			UpdateStateRequested?.Invoke();

			RefreshFestivalState(FestivalContentType.COMMANDER_PATH);
		}
		private void UpdateRewardSettings(CommanderPathNodeContentsSettings contentSettings) {
			// Missing or empty content leaves each node's current content untouched.
			if (contentSettings == null || contentSettings.ContentsNullOrEmpty) {
				return;
			}
			foreach (var node in _nodes.Values)
			{
				// A node with no matching entry gets null content, so it loses its price, reward
				// and best-reward flag.
				node.UpdateSettings(contentSettings.ContentsList.FirstOrDefault(r => r.NodeId == node.Id));
			}
		}

		public IList<CommanderPathNodeWrapper> GetBestRewardNodes() {
			return _nodes.Values.Where(n => n.IsBestReward).ToList();
		}

		public bool IsShopAvailable() {
			return _nodes.Values.All(n => n.IsPurchased);
		}

		/// <summary>
		/// Returns false only when a price exists and resources fall short, after opening the
		/// currency shop. Otherwise the price is deducted locally, by adding its inverse, before
		/// the unlock request is sent. True therefore means the request was sent, not that the
		/// server accepted it.
		/// </summary>
		public bool UnlockPrize(int id, Action onSuccess) {
			var price = _nodes[id].GetPrice();
			if (price != null) {
				var resourcesToRemove = new ResourcesCollection(price);
				if (!Game.Instance.Location.OurResources.HasEnoughResources(resourcesToRemove)) {
					Main.Instance.GuiManager.ShowDialog<CurrencyShopDialog>().Init(CommanderPathId);
					return false;
				}

				Game.Instance.Location.OurResources.DeltaResources(resourcesToRemove.Invert());
				_nodes[id].Unlock(onSuccess);
			}
			else {
				_nodes[id].Unlock(onSuccess);
			}

			return true;
		}

		public CommanderPathNodeWrapper GetNode(int nodeId) {
			return _nodes[nodeId];
		}

		/// <summary>
		/// Compares positions in adjacent padded layers; an index below 0 means the target is not
		/// in the next layer.
		/// </summary>
		private CommanderPathNodeWrapper.NodeConnection.Direction GetDirection(int fromIdx, int toIdx) {
			if (toIdx < 0) {
				return CommanderPathNodeWrapper.NodeConnection.Direction.None;
			}

			if (fromIdx == toIdx) {
				return CommanderPathNodeWrapper.NodeConnection.Direction.Straight;
			}

			return fromIdx > toIdx
				? CommanderPathNodeWrapper.NodeConnection.Direction.Left
				: CommanderPathNodeWrapper.NodeConnection.Direction.Right;
		}

		public string GetBestRewardsLid() {
			return _settings.BestRewardsLid;
		}

		public string GetEventTitleLid() {
			return _settings.EventTitleLid;
		}

		public string GetFinishTimerLabelLid() {
			return _settings.FinishTimerLabelLid;
		}

		public string GetFinishTimerHintLid() {
			return _settings.FinishTimerHintLid;
		}

		public string GetInfoTooltipLid() {
			return _settings.InfoTooltipLid;
		}

		public ResourceType GetEventResource() {
			return _settings.EventResource;
		}

		public string GetBestRewardsImage() {
			return _settings.BestRewardsImage;
		}

		public StyleType GetUiStyle() {
			// Resolved once and cached. The default is DragonPath, and a UiStyle that Enum.Parse
			// rejects also leaves DragonPath.
			if (_uiStyleType == null) {
				_uiStyleType = StyleType.DragonPath;
				if (_settings.UiStyle != null) {
					try {
						_uiStyleType = (StyleType)System.Enum.Parse(typeof(StyleType), _settings.UiStyle);
					} catch (Exception) {
					}
				}
			}

			return _uiStyleType.Value;
		}

		public void SetCurrencyDropSwithOffSeconds(int seconds) {
			_currencyDropSwithOffSeconds = seconds;
		}

		/// <summary>
		/// One row of the grid. The list passed in is padded in place with the shared Empty node.
		/// </summary>
		public class GridLevelVO {
			public GridLevelVO(int levelIdx, IList<CommanderPathNodeWrapper> nodes) {
				LevelIdx = levelIdx;
				Nodes = nodes;

				// Padding gives 1 node → [Empty, n, Empty] and 2 nodes → [Empty, a, b], while 0
				// nodes yields only [Empty, Empty].
				if (Nodes.Count < 3) {
					Nodes.Insert(0, CommanderPathNodeWrapper.Empty);
				}

				if (Nodes.Count < 3) {
					Nodes.Add(CommanderPathNodeWrapper.Empty);
				}
			}

			public int LevelIdx { get; private set; }
			public IList<CommanderPathNodeWrapper> Nodes { get; private set; }

			public override string ToString() {
				return string.Format("idx = {0}, nodes = [{1}]", LevelIdx, string.Join(",", Nodes.Select(n => n.Id.ToString()).ToArray()));
			}

		}

		/// <summary>
		/// Wraps one settings node, linking it to its neighbours and holding its content, its
		/// purchased reward and its preview.
		/// </summary>
		public class CommanderPathNodeWrapper {

			private CommanderPathNodeContent _settings;
			private EquipmentTemplate _equipmentTemplate;
			private Reward _purchasedReward;

			#region Events

			public event Action PreviousNodePurchased;

			public event Action Purchased;

			#endregion

			public CommanderPathController CommanderPath { get; private set; }
			public int Id { get; private set; }
			public IList<NodeConnection> Next { get; private set; }
			public IList<CommanderPathNodeWrapper> Prev { get; private set; }
			public bool IsPurchasing { get; private set; }
			/// <summary>
			/// A node counts as purchased only once the server has supplied its reward.
			/// </summary>
			public bool IsPurchased => _purchasedReward != null;
			/// <summary>
			/// Root nodes have an empty Prev, so All is true and they are available at once.
			/// </summary>
			public bool IsAvailableForPurchase => !IsPurchased && Prev.All(n => n.IsPurchased);
			public bool IsBestReward => _settings != null && _settings.BestReward;
			public bool IsEquipmentTemplate => _equipmentTemplate != null;
			/// <summary>
			/// Only unpurchased nodes report a random reward.
			/// </summary>
			public bool IsRandomReward => !IsPurchased && _settings.HasRandomRewardsInfo;
			public bool IsUniqueItem => _settings != null && _settings.UniqueView != null;

			/// <summary>
			/// Padding node with id -1, no controller and no connections.
			/// </summary>
			public static readonly CommanderPathNodeWrapper Empty = new CommanderPathNodeWrapper(null, -1, new List<CommanderPathNodeWrapper>(), new List<CommanderPathNodeWrapper>());

			/// <summary>
			/// Next and Prev stay null until SetConnections is called.
			/// </summary>
			public CommanderPathNodeWrapper(CommanderPathController commanderPath, int id) {
				CommanderPath = commanderPath;
				Id = id;
			}

			private CommanderPathNodeWrapper(CommanderPathController commanderPath, int id, IList<CommanderPathNodeWrapper> next, IList<CommanderPathNodeWrapper> prev) : this(commanderPath, id) {
				SetConnections(next, prev);
			}

			public void UpdateSettings(CommanderPathNodeContent settings) {
				_settings = settings;
			}

			public void SetPurchasedReward(Reward reward) {
				// A server reward ends the pending purchase and drops any equipment preview.
				IsPurchasing = false;
				_equipmentTemplate = null;
				_purchasedReward = reward;
				Purchased?.Invoke();
			}

			public void InvokePreviousPurchased() {
				PreviousNodePurchased?.Invoke();
			}

			/// <summary>
			/// A preview of any type other than equipment leaves the current template unchanged.
			/// </summary>
			public void SetPreview(RewardPreview preview) {
				if (preview == null) {
					_equipmentTemplate = null;
				} else if (preview.RewardType == Reward.Types.Type.EQUIPMENT_REWARD) {
					var equipmentPreview = preview.GetExtension(EquipmentRewardPreview.Ext);
					_equipmentTemplate = equipmentPreview.EquipmentTemplate;
				}
			}

			public EquipmentTemplate GetEquipmentTemplate() {
				return _equipmentTemplate;
			}

			public RandomRewardsInfo GetRandomRewards() {
				return _settings.RandomRewardsInfo;
			}

			public void SetConnections(IList<CommanderPathNodeWrapper> next, IList<CommanderPathNodeWrapper> prev) {
				Next = next.Select(n => new NodeConnection(n)).ToList();
				Prev = prev;
			}

			/// <summary>
			/// The server's reward takes precedence over the configured one.
			/// </summary>
			public Reward GetReward() {
				if (IsPurchased) {
					return _purchasedReward;
				}

				return _settings == null ? null : _settings.RewardInfo.Reward;
			}

			public Resources GetPrice() {
				return _settings != null ? _settings.UnlockPrice : null;
			}

			/// <summary>
			/// Precedence runs from a random-reward name, to an equipment tier name, to the
			/// reward's own name.
			/// </summary>
			public string GetLocalizedName() {
				if (IsRandomReward) {
					return Localization.Get(_settings.RandomRewardsInfo.Name);
				}
				if (IsEquipmentTemplate) {
					return Localization.Get(DataHelper.EquipmentData.GetEquipmentTier(GetEquipmentTemplate().TierId).Name);
				}
				return RewardsHelper.GetLocalizedName(GetReward());
			}
			
			public UniqueItemView GetUniqueItemView() {
				return _settings.UniqueView;
			}

			public void Unlock(Action onSuccess) {
				// Stays true until SetPurchasedReward clears it.
				IsPurchasing = true;

				CommanderPathCommands.UnlockPrize(CommanderPath.CommanderPathId, Id, onSuccess);
			}

			/// <summary>
			/// Dir stays None until the controller's constructor sets it.
			/// </summary>
			public class NodeConnection {

				public NodeConnection(CommanderPathNodeWrapper node) {
					Node = node;
				}

				public CommanderPathNodeWrapper Node { get; private set; }
				public Direction Dir { get; private set; }

				public void SetDirection(Direction dir) {
					Dir = dir;
				}

				public enum Direction {
					None,
					Straight,
					Left,
					Right
				}

			}

		}
	}

}
