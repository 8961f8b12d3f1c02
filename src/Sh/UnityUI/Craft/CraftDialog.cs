/*
 * Drives the workshop craft dialog. It shows one craft element of a group and lets the player step
 * between rarities, start a craft, speed it up or collect it, then shows the crafted equipment
 * until the reward is claimed. Refresh is the central step: it finds the element's group and
 * rebuilds every frame from the WorkshopRoomStateHolder's state, and most handlers end in a forced
 * Refresh. Two flags gate that path. _waitingResponseForceCraft is raised and cleared by the
 * workshop's start-complete and complete events, and while set it hides actions and makes the
 * dialog modal. _isClaimRewardStateActive freezes Refresh until the claim button is pressed. A
 * coroutine ticks the progress bar once per second while a craft runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.Rooms;
using Sh.Settings;
using static Sh.Settings.CraftRules.Types;
using static Sh.Settings.Resources.Types;
using Sh.Storage;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Craft
{
	/// <summary>
	/// Dialog for one workshop room; Init needs a WorkshopRoomStateHolder on the room, and without
	/// one it logs an error and subscribes to nothing.
	/// </summary>
	public class CraftDialog : BaseRoomDialog
	{
		[System.Serializable]
		public struct RarityToSelectCraftElement
		{
			public Rarity				Rarity;
			public SelectCraftElement	Slot;
		}

		/// <summary>
		/// Stat whose range is shown in the header and which is matched against unit-stat
		/// restrictions on the crafted equipment.
		/// </summary>
		private static readonly UnitStat		_fighterUnitStat		= UnitStat.FIGHTER;
		/// <summary>
		/// Resource whose current amount is shown in the available-resources frame.
		/// </summary>
		private static readonly ResourceType	_craftResourceType		= ResourceType.MANA;

		/// <summary>
		/// Animator state played when a craft starts and when the dialog opens on an existing
		/// craft.
		/// </summary>
		private static readonly string	_startCraftAnimation	= "CraftStart";
		private static readonly string	_craftStartedAnimation	= "CraftStarted";
		/// <summary>
		/// Animator state played when the workshop reports a completed craft.
		/// </summary>
		private static readonly string	_completeCraftAnimation	= "CraftComplete";

		[SerializeField] private CraftTitleFrame			_titleView				= null;
		[SerializeField] private CraftResourcesFrame		_resourcesView			= null;
		[SerializeField] private CraftProgressFrame			_progressView			= null;
		[SerializeField] private CraftCreateTimeFrame		_createTimeView			= null;
		[SerializeField] private CraftAvailableResourcesFrame	_availableResourcesView	= null;
		[SerializeField] private CraftElementFrame			_craftElementView		= null;

		[SerializeField] private Animator					_performCraftAnimator	= null;

		/// <summary>
		/// Set in Init from the room; the layout and callback methods read all craft state through
		/// it.
		/// </summary>
		private WorkshopRoomStateHolder			_workshop						= null;

		/// <summary>
		/// Group that holds _currentCraftElement, found by Id in Refresh; its element list decides
		/// which rarities can be started.
		/// </summary>
		private CraftElementGroup				_currentCraftElementGroup		= null;
		private CraftElement					_currentCraftElement			= null;
		/// <summary>
		/// Rarity shown in the slot strip; Previous/Next step it even when the group has no element
		/// of that rarity.
		/// </summary>
		private Rarity							_currentRarity;

		/// <summary>
		/// True from a completed craft until OnClaimRewardClicked; while set, Refresh returns at
		/// once so the reward view is not overwritten.
		/// </summary>
		private bool							_isClaimRewardStateActive		= false;

		/// <summary>
		/// Handle of the running progress coroutine, or null; it keeps InitPerformCraftLayout from
		/// starting a second one.
		/// </summary>
		private IEnumerator						_routinedUpdateProcess			= null;
		/// <summary>
		/// True between the workshop's start-complete and complete events; it hides action buttons,
		/// shows the throbber, makes IsModal true and blocks back, hide, select and start.
		/// </summary>
		private bool							_waitingResponseForceCraft		= false;


		#region BaseRoomDialog Members

		public override Color BackgroundColor
		{
			get
			{
				return Palette.Dialog.Darker;
			}
		}

		protected void Awake()
		{
			_showResources = false;
		}

		/// <summary>
		/// Removes the handlers so the workshop's events keep no reference to a destroyed dialog.
		/// </summary>
		protected override void OnDestroy()
		{
			UnsubscribeDelegates();
		}

		protected override void Init()
		{
			// Detach from the workshop of any earlier Init before replacing it, so handlers are
			// never added twice.
			UnsubscribeDelegates();

			_workshop = room.GetComponent<WorkshopRoomStateHolder>();
			if (_workshop == null)
			{
				Logger.Error("WorkshopRoomStateHolder is null!");
				return;
			}

			SubscribeDelegates();

			// With a craft already running or ready, draw it at once and replay the start
			// animation.
			if (_workshop.HasActiveCraftElement())
			{
				Refresh(_workshop.GetActiveCraftElement(), false);
				_performCraftAnimator.Play(_startCraftAnimation);
			}
		}

		#endregion

		private void SubscribeDelegates()
		{
			if (_workshop == null)
			{
				return;
			}

			_workshop.OnStartCompleteCraft	+= StartCompleteCraftHandler;
			_workshop.OnCompleteCraft		+= CompleteCraftHandler;
		}

		private void UnsubscribeDelegates()
		{
			if (_workshop == null)
			{
				return;
			}

			_workshop.OnStartCompleteCraft	-= StartCompleteCraftHandler;
			_workshop.OnCompleteCraft		-= CompleteCraftHandler;
		}

		/// <summary>
		/// The workshop began completing the craft: mark the wait and force a redraw so actions
		/// hide and the throbber shows.
		/// </summary>
		private void StartCompleteCraftHandler()
		{
			_waitingResponseForceCraft = true;
			Refresh(_currentCraftElement, true);
		}

		/// <summary>
		/// Completion arrived: clear the wait, hide the throbber and switch to the reward view
		/// built from completedCraft.
		/// </summary>
		private void CompleteCraftHandler( CraftElement craftElement, IList<Reward> completedCraft )
		{
			_waitingResponseForceCraft = false;
			_craftElementView.SetThrobberVisible(false);
			RefreshCompletedCraft(completedCraft);
		}

		private void InitHeaderLayout(CraftElement craftElement)
		{
			_titleView.SetTitle(Localization.Get(_currentCraftElementGroup.Description),
								_fighterUnitStat, craftElement.SuitableFighterValue.Min, craftElement.SuitableFighterValue.Max);
		}

		private void InitRequiredResourcesLayout(CraftElement craftElement)
		{
			// Required resources show only while picking, not during a craft or a pending
			// completion; SetCompleteCraftState later applies the same rule again.
			_resourcesView.gameObject.SetActive(!_workshop.HasActiveCraftElement() && !_waitingResponseForceCraft);
			_resourcesView.SetTile(Localization.Get("LID.Craft.Required.Resources"));
			_resourcesView.SetResources(craftElement.CraftPiecesList, craftElement.CraftResources.ValuesList);
			_resourcesView.SetFrameClickedHandler(PrepareRequiredResourcesTooltipHandler);
		}

		private void InitCraftProgressLayout(CraftElement craftElement)
		{
			_createTimeView.SetTime(_workshop.GetCreateTime(craftElement));
		}

		private void InitSelectCraftElementLayout(CraftElement craftElement)
		{
			if (_workshop.HasActiveCraftElement())
			{
				// An active craft is titled as running while it is performing and as ready once it
				// is not.
				_craftElementView.SetTitle(Localization.Get(_workshop.IsCraftPerformed()? "LID.Craft.Active.Title" : "LID.Craft.Ready.Title"));
			}
			else
			{
				_craftElementView.SetTitle(Localization.Get("LID.Craft.Select.Element.Title"));
			}
			_craftElementView.Select(craftElement, _workshop.HasActiveCraftElement(), OnCraftElementSelected);
			_craftElementView.SetActiveCraftElement(_currentCraftElementGroup, craftElement);
			_craftElementView.SetPreviousButtonVisible(!_workshop.HasActiveCraftElement() && !_waitingResponseForceCraft);
			_craftElementView.SetNextButtonVisible(!_workshop.HasActiveCraftElement() && !_waitingResponseForceCraft);
			_craftElementView.SetBackButtonActive(!_workshop.HasActiveCraftElement() && !_waitingResponseForceCraft);
			_craftElementView.SetStartCraftButtonVisible(!_workshop.HasActiveCraftElement() && !_waitingResponseForceCraft);
			_craftElementView.SetStartCraftButtonActive(!_waitingResponseForceCraft);
			// Speed-up is offered while a craft exists but cannot yet be collected, and collect
			// once it can, so at most one of them shows and neither while waiting.
			_craftElementView.SetForceCraftButtonVisible(_workshop.HasActiveCraftElement()
															&& !_workshop.CanCollectCraft()
															&& !_waitingResponseForceCraft);
			_craftElementView.SetForceCraftPrice(ResourceType.DIAMOND, _workshop.GetForcePrice());
			_craftElementView.SetCompleteCraftButtonVisible(_workshop.HasActiveCraftElement()
															&& _workshop.CanCollectCraft()
															&& !_waitingResponseForceCraft);
			_craftElementView.SetClaimRewardButtonVisible(false);
			_craftElementView.SetThrobberVisible(_waitingResponseForceCraft);

			InitSelectedCraftElement(craftElement.Rarity);
		}

		private void InitAvailableResourcesLayout()
		{
			int resourceValue						= Game.Instance.Location.OurResources.Current.Opt(_craftResourceType, 0);
			IList<CraftPiece> craftPiecesSettings	= DataHelper.Craft.GetAllCraftPieces();

			_availableResourcesView.SetData(_craftResourceType, resourceValue, craftPiecesSettings);
		}

		private void InitPerformCraftLayout()
		{
			// Only one progress coroutine at a time. The handle is set before StartCoroutine
			// because Unity runs the coroutine up to its first yield inside that call, and a craft
			// that already stopped performing makes it call Refresh, which re-enters here while
			// the handle is still set.
			if (_workshop.HasActiveCraftElement() && _routinedUpdateProcess == null)
			{
				_routinedUpdateProcess = RoutinedUpdateProgress();
				StartCoroutine(_routinedUpdateProcess);
			}
		}

		private void ChangeVisibility()
		{
			// Complete means a craft exists and can be collected; a craft still running gives
			// false and keeps the progress and time frames visible.
			bool completeCraft = _workshop.HasActiveCraftElement() && _workshop.CanCollectCraft();
			SetCompleteCraftState(completeCraft);
		}


		/// <summary>
		/// Makes craftElement current and redraws everything. It is skipped while the reward is
		/// shown, and for the same element unless force is true, which callers pass when workshop
		/// state changed but the element did not. craftElement's Id is read, so it must not be
		/// null.
		/// </summary>
		public void Refresh(CraftElement craftElement, bool force = false)
		{
			if (_isClaimRewardStateActive || (Equals(craftElement, _currentCraftElement) && !force))
			{
				return;
			}

			_currentCraftElement = craftElement;

			// Find the group containing the element by Id; the header, slot strip and rarity
			// checks use it.
			foreach (CraftElementGroup group in _workshop.ActiveCraftRules.ElementGroupsList)
			{
				foreach (CraftElement element in group.ElementsList)
				{
					if (element.Id == _currentCraftElement.Id)
					{
						_currentCraftElementGroup = group;
						break;
					}
				}
			}

			// Order matters: ChangeVisibility runs last and overrides frame visibility set by the
			// earlier steps.
			InitHeaderLayout(_currentCraftElement);
			InitRequiredResourcesLayout(_currentCraftElement);
			InitCraftProgressLayout(_currentCraftElement);
			InitAvailableResourcesLayout();
			InitSelectCraftElementLayout(_currentCraftElement);
			InitPerformCraftLayout();
			ChangeVisibility();
		}

		private void SetCompleteCraftState(bool craftComplete)
		{
			// Resources show only when not complete, with no active craft and no pending
			// completion; progress and time frames hide in the complete state.
			_resourcesView.gameObject.SetActive(!craftComplete && !_workshop.HasActiveCraftElement() && !_waitingResponseForceCraft);
			_progressView.gameObject.SetActive(!craftComplete);
			_createTimeView.gameObject.SetActive(!craftComplete);
			_craftElementView.SetCompleteCraftState(craftComplete);
			// The claim button is hidden here; RefreshCompletedCraft shows it again right after.
			_craftElementView.SetClaimRewardButtonVisible(false);
		}

		/// <summary>
		/// Enters the reward state, which blocks Refresh until OnClaimRewardClicked. Only the first
		/// equipment reward is shown; with none, a warning is logged and the panel keeps the
		/// complete state without an item.
		/// </summary>
		public void RefreshCompletedCraft(IList<Reward> rewards)
		{
			_isClaimRewardStateActive = true;

			SetCompleteCraftState(true);
			_craftElementView.SetClaimRewardButtonVisible(true);

			_performCraftAnimator.Play(_completeCraftAnimation);

			if (rewards.Any(element => element.Type == Reward.Types.Type.EQUIPMENT_REWARD))
			{
				EquipmentEntry equipment = rewards.First(element => element.Type == Reward.Types.Type.EQUIPMENT_REWARD).
													GetExtension(Sh.ServerInteraction.EquipmentReward.Ext).Equipment;
				// Prefer a stored stack that the reward's equipment stacks with, so the view shows
				// that item; otherwise a one-item candidate is built.
				var storedEquipments	= Game.Instance.Location.Storage.Equipments.Where(element => StoredItemFactory.IsStackable(equipment, element.Entry)).ToList();
				StoredEquipment storedEquipment	= storedEquipments.Count > 0 ? storedEquipments[0] : StoredItemFactory.CreateEquipmentCandidate(equipment, 1);

				// Take the first unit-stat restriction on the fighter stat; with none it stays
				// null and the frame leaves the stat line hidden.
				UnitStatRestriction filteredRestriction = null;
				foreach (Restriction restriction in equipment.RestrictionsList)
				{
					if (restriction.Type != Restriction.Types.Type.UNIT_STAT)
					{
						continue;
					}
					var castedRestriction	= restriction.GetExtension(UnitStatRestriction.Ext);
					if (castedRestriction.Stat != _fighterUnitStat)
					{
						continue;
					}
					filteredRestriction = castedRestriction;
					break;
				}

				_craftElementView.SetCompleteSuccessCraftState(storedEquipment, filteredRestriction);
			}
			else
			{
				Logger.Warning("unknown craft reward type!");
			}
		}

		/// <summary>
		/// Loops while the craft is performing, updating once per second. The bar gets elapsed over
		/// full time: with full 3600 and 600 left it shows 3000 of 3600, and the label formats the
		/// 600 seconds.
		/// </summary>
		IEnumerator RoutinedUpdateProgress()
		{
			while (_workshop.IsCraftPerformed())
			{
				int fullTime = _workshop.GetRealCraftFullDuration();
				int leftTime = _workshop.GetRealCraftSecondsLeft();
				_progressView.SetProgress(fullTime, (fullTime - leftTime), DateUtils.FormatSeconds(leftTime, 3));

				_craftElementView.SetForceCraftButtonVisible(_workshop.IsCraftPerformed() && !_waitingResponseForceCraft);
				_craftElementView.SetForceCraftPrice(ResourceType.DIAMOND, _workshop.GetForcePrice());

				yield return new WaitForSeconds(1f);
			}

			// After the loop, fill the bar and force a redraw so collect appears; the handle is
			// cleared only afterwards so that this Refresh does not start another coroutine.
			_progressView.SetProgress(1, 1, Localization.Get("LID.Craft.Progress.Complete"));
			Refresh(_currentCraftElement, true);
			_routinedUpdateProcess = null;
		}


		#region Callbacks

		public void OnStartCraftClicked()
		{
			if (_waitingResponseForceCraft)
			{
				return;
			}

			// The checker shows a dialog when the start is not allowed; it is handed this method
			// as its callback.
			CheckerCase checkerCase = CheckerCaseFactory.CreateForStartCraft(_workshop, _currentCraftElement);
			if (!ComplexChecker.CheckAndShowDialog(checkerCase, OnStartCraftClicked))
			{
				return;
			}

			// Redraw with force, since the element is unchanged but the workshop state may now
			// hold an active craft.
			_workshop.TryStartCraft(_currentCraftElement.Id);
			Refresh(_currentCraftElement, true);

			_performCraftAnimator.Play(_startCraftAnimation);
		}

		public void OnForceCraftClicked()
		{
			_workshop.TryForceCraft();
		}

		public void OnCompleteCraft()
		{
			_workshop.TryCollectCraft();
		}

		/// <summary>
		/// Checks the rarity's slot, warns when the current group has no element of that rarity,
		/// and records it as _currentRarity for Previous/Next.
		/// </summary>
		private void InitSelectedCraftElement(Rarity rarity)
		{
			_craftElementView.SetSelectedCraftElement(rarity);

			// Если выбранный элемент недоступен - показать предупреждение.
			bool disable = _currentCraftElementGroup.ElementsList.All(element => element.Rarity != rarity);
			if (disable)
			{
				string warningText = DataHelper.Craft.GetLocalizedActualWorkshopGrade(room.Room.Id, _workshop.ActiveCraftRules, rarity);
				_craftElementView.SetActiveElementAsDisabled(warningText);
			}

			_currentRarity = rarity;
		}

		private void OnCraftElementSelected(Rarity rarity)
		{
			if (_workshop.HasActiveCraftElement() || _waitingResponseForceCraft)
			{
				return;
			}

			// The group has this rarity: make that element current with a full redraw.
			var selectedElement = _currentCraftElementGroup.ElementsList.FirstOrDefault(element => element.Rarity == rarity);
			if (selectedElement != null)
			{
				_craftElementView.SetStartCraftButtonActive(true);
				Refresh(selectedElement, true);
			}
			else
			{
				// No element of this rarity in the group: the first available one from the
				// workshop rules only previews header and resources, while _currentCraftElement
				// keeps the old element, so start is made non-interactable.
				_craftElementView.SetStartCraftButtonActive(false);
				selectedElement = DataHelper.Craft.GetFirstAvailableCraftElement(room.Room.Id, _workshop.ActiveCraftRules, rarity);
				if (selectedElement != null)
				{
					InitHeaderLayout(selectedElement);
					InitRequiredResourcesLayout(selectedElement);
					InitAvailableResourcesLayout();
					InitSelectedCraftElement(rarity);
				}
			}
		}

		public void OnPreviousElementClicked()
		{
			if (_workshop.HasActiveCraftElement())
			{
				return;
			}

			// Steps the rarity cyclically: UNCOMMON wraps to LEGENDARY, any other value moves to
			// the enum value one lower.
			if (_currentRarity == Rarity.UNCOMMON)
			{
				_currentRarity = Rarity.LEGENDARY;
			}
			else
			{
				_currentRarity = (Rarity)((int)_currentRarity - 1);
			}

			OnCraftElementSelected(_currentRarity);
		}

		public void OnNextElementClicked()
		{
			if (_workshop.HasActiveCraftElement())
			{
				return;
			}

			// Mirror of OnPreviousElementClicked: LEGENDARY wraps to UNCOMMON, any other value
			// moves one higher.
			if (_currentRarity == Rarity.LEGENDARY)
			{
				_currentRarity = Rarity.UNCOMMON;
			}
			else
			{
				_currentRarity = (Rarity)((int)_currentRarity + 1);
			}

			OnCraftElementSelected(_currentRarity);
		}

		public void OnBackClicked()
		{
			if (_workshop.HasActiveCraftElement() || _waitingResponseForceCraft)
			{
				return;
			}

			// Returns to group selection for the same room.
			Hide(true);
			Main.Instance.GuiManager.ShowDialog<SelectCraftGroupDialog>().Init(room);
		}

		public void OnMainInfoClicked()
		{
			CraftInfoTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<CraftInfoTooltip>(this, Vector3.zero);
			tooltip.Init(_workshop);
		}

		public void OnClaimRewardClicked()
		{
			if (!_isClaimRewardStateActive)
			{
				return;
			}
			// Leaving the reward state re-enables Refresh, and the forced redraw returns to the
			// normal view.
			_isClaimRewardStateActive = false;
			Refresh(_currentCraftElement, true);
		}

		#endregion

		/// <summary>
		/// The tooltip describes only the first craft resource and the first piece pack; both lists
		/// must be non-empty.
		/// </summary>
		private void PrepareRequiredResourcesTooltipHandler(ICraftRequiredResourcesTooltip tooltip)
		{
			ResourceValue firstResource = _currentCraftElement.CraftResources.ValuesList[0];
			ResourceDescription resourceDescription = DataHelper.GetResourceDescription(firstResource.Type);
			CraftRequiredResourcesData resourceData = new CraftRequiredResourcesData()
			{
				title			= Localization.Get(resourceDescription.Name),
				sprite			= Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resourceDescription.Type),
				description		= Localization.Get(resourceDescription.Description)
			};

			PiecePack firstPiece = _currentCraftElement.CraftPiecesList[0];
			CraftPiece piece = DataHelper.Craft.GetCraftPiece(firstPiece.CraftPieceId);
			CraftRequiredResourcesData craftPieceData = new CraftRequiredResourcesData()
			{
				title		= Localization.Get(piece.Name),
				sprite		= Main.Instance.ResourcesManager.Icons.Get(piece.Icon),
				description	= Localization.Get(piece.HowToGetDescription)
			};

			tooltip.Init(new[] { resourceData, craftPieceData });
		}

		public override bool ShouldCloseChat()
		{
			return true;
		}

		public void TryHide()
		{
			if (_waitingResponseForceCraft)
			{
				return;
			}
			Hide(false);
		}

		public override bool IsModal()
		{
			// Modal only while waiting for the completion response.
			return _waitingResponseForceCraft;
		}

		public override bool ShouldBeClosedByClickOutside()
		{
			return false;
		}

		public override Vector3? CameraPosition()
		{
			// Centers on the workshop room looked up from the location; this local hides the
			// dialog's own room field.
			RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.WORKSHOP);
			return room.GetCenter();
		}
	}
}
