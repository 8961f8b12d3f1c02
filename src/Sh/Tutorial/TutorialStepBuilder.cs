/*
 * Builds a TutorialStep fluently: Add methods append actions to the current substep, AddSubstep
 * starts a new one, and Build wraps each substep's action list in a TutorialActionsContainer. Each
 * Add method creates a typed settings object, attaches it as an extension to a TutorialAction of
 * the matching type, and appends that action to the last substep. The private constructor opens
 * the first substep, so Add calls work straight after Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using TutorialAction = Sh.Settings.TutorialAction;

namespace Sh.Tutorial
{
	public class TutorialStepBuilder
	{
		/// <summary>
		/// Ordered substeps; never empty, because the constructor adds one, which keeps every
		/// Last() call below valid.
		/// </summary>
		private readonly List<List<TutorialAction>> _substeps = new List<List<TutorialAction>>();

		private TutorialStepBuilder()
		{
			AddSubstep();
		}

		public static TutorialStepBuilder Create()
		{
			return new TutorialStepBuilder();
		}

		public TutorialStepBuilder AddSubstep()
		{
			_substeps.Add(new List<TutorialAction>());
			return this;
		}

		public TutorialStepBuilder AddActionShowArrowOnUi(string ui,
			ArrowOrientation orientation = ArrowOrientation.DOWN,
			TutorialGameStateId? skipFailOnStateChange = null,
			Pair offset = null)
		{
			var arrow = new TutorialShowArrowUI(ui, orientation, skipFailOnStateChange, offset, null);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_SHOW_ARROW_UI, null);
			action.SetExtension(TutorialShowArrowUI.Ext, arrow);

			_substeps.Last().Add(action);

			return this;
		}

		public TutorialStepBuilder AddActionShowArrowOnUnit(int unitId)
		{
			var arrow = new TutorialShowArrowUnit(unitId);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_SHOW_ARROW_UNIT, null);
			action.SetExtension(TutorialShowArrowUnit.Ext, arrow);

			_substeps.Last().Add(action);

			return this;
		}

		public TutorialStepBuilder AddActionShowArrowOnRoom(int roomId)
		{
			// Room arrows are always created pointing DOWN.
			var arrow = new TutorialShowArrowRoom(roomId, ArrowOrientation.DOWN);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_SHOW_ARROW_ROOM, null);
			action.SetExtension(TutorialShowArrowRoom.Ext, arrow);

			_substeps.Last().Add(action);

			// Showing a room arrow also appends a click-room action for the same room, after the
			// arrow, in the same substep.
			var textAction = new TutorialClickRoom(roomId);

			var textActionNode = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_CLICK_ROOM, null);
			textActionNode.SetExtension(TutorialClickRoom.Ext, textAction);

			_substeps.Last().Add(textActionNode);

			return this;
		}

		public TutorialStepBuilder AddActionShowNpc(string npc, string text,
			TutorialShowNPC.Types.Anchor anchor = TutorialShowNPC.Types.Anchor.LEFT, bool alwaysShow = true)
		{
			var npcAction = new TutorialShowNPC(text, npc, anchor, null, null, null, alwaysShow);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_SHOW_NPC, null);
			action.SetExtension(TutorialShowNPC.Ext, npcAction);

			_substeps.Last().Add(action);

			return this;
		}

		public TutorialStepBuilder AddActionGoToAvailableBattle(
			IList<TravelPoint.Types.Type> types,
			float arrowScale = 1f,
			bool includeInvasion = true,
			float showArrowSeconds = 0f,
			IList<int> exceptionsPointIds = null)
		{
			// A non-positive showArrowSeconds, including the default 0, becomes null, so no
			// duration is set; for example 2.5 is passed as 2.5, while 0 or -1 is passed as null.
			var battleAction = new TutorialGoToAvailableBattle(types, arrowScale, includeInvasion,
				showArrowSeconds > 0f ? showArrowSeconds : (float?)null, exceptionsPointIds);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_GO_TO_AVAILABLE_BATTLE, null);
			action.SetExtension(TutorialGoToAvailableBattle.Ext, battleAction);

			_substeps.Last().Add(action);

			return this;
		}

		public TutorialStepBuilder AddActionBuyShopGood(IShopGoodEntity shopGood, bool skipIfNotAvailable = true)
		{
			// The shop good is reduced to its category and integer id at call time, so shopGood
			// must not be null.
			var battleAction = new TutorialBuyShopGood(shopGood.GetCategory(), shopGood.GetId().AsInt(), skipIfNotAvailable);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_BUY_SHOP_GOOD, null);
			action.SetExtension(TutorialBuyShopGood.Ext, battleAction);

			_substeps.Last().Add(action);

			return this;
		}

		public TutorialStepBuilder AddActionUpgradeCustomRoom(Room.Types.Type roomType, int roomId, int requiredRoomGrade, CompareType roomGradeCompareType = CompareType.LESS)
		{
			// The upgrade action carries a TutorialSelectCustomRoom extension holding the room
			// type, room id, required grade and a grade comparison that defaults to LESS.
			var battleAction = new TutorialSelectCustomRoom(roomType, roomId, requiredRoomGrade, roomGradeCompareType);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_UPGRADE_CUSTOM_ROOM, null);
			action.SetExtension(TutorialSelectCustomRoom.Ext, battleAction);

			_substeps.Last().Add(action);

			return this;
		}
		
		public TutorialStepBuilder AddActionScrollToUiElement(string gameObjectName)
		{
			var scrollToElementAction = new TutorialScrollToUiElement(gameObjectName);

			var action = new TutorialAction(TutorialAction.Types.Type.TUTORIAL_SCROLL_TO_UI_ELEMENT, null);
			action.SetExtension(TutorialScrollToUiElement.Ext, scrollToElementAction);

			_substeps.Last().Add(action);

			return this;
		}

		public TutorialStep Build()
		{
			var substeps = new List<TutorialActionsContainer>();

			foreach (var actions in _substeps)
			{
				substeps.Add(new TutorialActionsContainer(actions));
			}

			// Every step is built with the values 1 and TUTORIAL_UI_ALL and a null last argument;
			// an empty substep, such as one left by a trailing AddSubstep, still becomes an empty
			// container.
			return new TutorialStep(1, TutorialShowUiState.TUTORIAL_UI_ALL, substeps, null);
		}
	}
}
