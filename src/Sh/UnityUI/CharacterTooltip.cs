/*
 * Fills a fixed set of serialized buttons from a CharacterTooltipContext. Init disposes the
 * previous logics, hides every button, then shows and wires one button for each logic the context
 * creates that is not Hidden, and orders the shown buttons around the delimiter. The logics stay
 * in _logics until the next Init or Hide disposes them, so they live exactly as long as the
 * tooltip showing them.
 */
using System.Collections.Generic;
using Sh.UnityUI.CharacterTooltipButtonLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	/// <summary>
	/// A character's (or a clan's) name with the buttons its context offers: hidden buttons are
	/// left out, grayed-out ones shown but not clickable, those after the delimiter below it.
	/// </summary>
	public class CharacterTooltip : BaseTooltip
	{
		[SerializeField] private Button _profileButton;
		[SerializeField] private Button _visitButton;
		[SerializeField] private Button _aboutClanButton;
		[SerializeField] private Button _promoteButton;
		[SerializeField] private Button _demoteButton;
		[SerializeField] private GameObject _delimiter;

		/// <summary>
		/// Holds every logic the context created for the current Init, hidden ones included, so
		/// that all of them get disposed.
		/// </summary>
		private readonly List<ICharacterTooltipButtonLogic> _logics = new List<ICharacterTooltipButtonLogic>();

		public void Init(CharacterTooltipContext context)
		{
			// Old logics are disposed first, and every button starts hidden so that nothing from
			// an earlier context stays visible.
			DisposeLogics();
			foreach (Button button in GetButtons().Values)
			{
				button.gameObject.SetActive(false);
			}

			var before = new List<Button>();
			var after = new List<Button>();
			Dictionary<CharacterTooltipContext.ButtonType, Button> buttons = GetButtons();
			// Hide is handed to the logics so that a logic can close the tooltip itself.
			foreach (KeyValuePair<CharacterTooltipContext.ButtonType, ICharacterTooltipButtonLogic> pair in context.CreateButtons(Hide))
			{
				ICharacterTooltipButtonLogic logic = pair.Value;
				_logics.Add(logic);
				CharacterTooltipButtonState state = logic.GetState();
				if (state == CharacterTooltipButtonState.Hidden)
				{
					continue;
				}

				Button button = buttons[pair.Key];
				button.gameObject.SetActive(true);
				// Any state other than Enabled leaves the button visible but not clickable.
				button.interactable = state == CharacterTooltipButtonState.Enabled;
				// Listeners are replaced, so a button reused by a later Init never runs an old
				// logic.
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(() => OnButtonClick(logic));
				(logic.AfterDelimiter() ? after : before).Add(button);
			}

			// Buttons before the delimiter come first; the delimiter shows only between two groups.
			before.ForEach(button => button.transform.SetAsLastSibling());
			_delimiter.SetActive(before.Count > 0 && after.Count > 0);
			// Moving each one to the end in turn gives the final order. For example, a Default
			// context with AboutClan hidden gives Profile, then the delimiter, then Visit.
			_delimiter.transform.SetAsLastSibling();
			after.ForEach(button => button.transform.SetAsLastSibling());
			RefreshAlign();
		}

		private void OnButtonClick(ICharacterTooltipButtonLogic logic)
		{
			// The flag is read before the click runs. Hide is skipped when the click has left the
			// tooltip's object inactive, so Hide and its disposal are not repeated.
			bool hide = logic.ShouldHideOnClick();
			logic.PerformClick();
			if (hide && gameObject.activeSelf)
			{
				Hide();
			}
		}

		private Dictionary<CharacterTooltipContext.ButtonType, Button> GetButtons()
		{
			// Built anew on each call. It covers all five ButtonType values, because a missing key
			// would make the lookup in Init throw.
			return new Dictionary<CharacterTooltipContext.ButtonType, Button>
			{
				{ CharacterTooltipContext.ButtonType.Profile, _profileButton },
				{ CharacterTooltipContext.ButtonType.Visit, _visitButton },
				{ CharacterTooltipContext.ButtonType.AboutClan, _aboutClanButton },
				{ CharacterTooltipContext.ButtonType.Promote, _promoteButton },
				{ CharacterTooltipContext.ButtonType.Demote, _demoteButton },
			};
		}

		private void DisposeLogics()
		{
			foreach (ICharacterTooltipButtonLogic logic in _logics)
			{
				logic.Dispose();
			}
			// Cleared after disposal, so a Hide followed by an Init never disposes a logic twice.
			_logics.Clear();
		}

		public override void Hide()
		{
			DisposeLogics();
			base.Hide();
		}
	}
}
