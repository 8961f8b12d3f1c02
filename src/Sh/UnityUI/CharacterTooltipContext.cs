/*
 * Decides which tooltip buttons a character or a clan gets and builds their logics. The Type picks
 * an ordered set of buttons, HideButtonByType drops single ones, and the back action, the
 * clan-dialog close action and the hide-all flag are handed to the logics as they are created.
 * CreateButtons makes new logics on every call, so settings changed afterwards reach only later
 * calls. The static factories wrap a Character, with or without copied location changes, or a bare
 * clan in ClanOnlyInfo.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.UnityUI.CharacterTooltipButtonLogic;

namespace Sh.UnityUI
{
	/// <summary>
	/// What a <see cref="CharacterTooltip"/> offers for a character: the type picks the buttons,
	/// single buttons can be hidden, and the back action runs when a dialog opened from it closes.
	/// </summary>
	public class CharacterTooltipContext
	{
		public enum Type
		{
			Default,
			ProfileAndVisit,
			Clan,
			FakeVisit,
			ClanInfo,
		}

		public enum ButtonType
		{
			Profile,
			Visit,
			AboutClan,
			Promote,
			Demote,
		}

		private readonly Type _type;
		private readonly ITooltipCharacterInfo _character;
		/// <summary>
		/// Checked only when buttons are created. The logic of a hidden type is still constructed
		/// before Add drops it.
		/// </summary>
		private readonly HashSet<ButtonType> _hiddenButtons = new HashSet<ButtonType>();
		private Action _backAction;
		/// <summary>
		/// Set only by CreateForClanInfoFromProfile and null otherwise.
		/// </summary>
		private Action _hideClanDialogAction;
		/// <summary>
		/// Passed unchanged to each AboutClan logic created after it is set.
		/// </summary>
		private bool _hideAllDialogsOnAboutClan = true;

		public CharacterTooltipContext(Type type, ITooltipCharacterInfo character)
		{
			_type = type;
			_character = character;
		}

		public static CharacterTooltipContext CreateDefault(Character character)
		{
			return new CharacterTooltipContext(Type.Default, new TooltipCharacterInfo(character));
		}

		public static CharacterTooltipContext CreateDefaultWithCopyChanges(Character character, CopiedLocationChanges changes)
		{
			return CreateWithCopyChangesAndType(character, changes, Type.Default);
		}

		public static CharacterTooltipContext CreateWithCopyChangesAndType(Character character, CopiedLocationChanges changes, Type type)
		{
			return new CharacterTooltipContext(type, new TooltipCharacterInfo(character, changes));
		}

		public static CharacterTooltipContext CreateForClanInfo(string clanName, int clanId, Action backAction)
		{
			var context = new CharacterTooltipContext(Type.ClanInfo, new ClanOnlyInfo(clanName, clanId));
			context.SetBackAction(backAction);
			return context;
		}

		/// <summary>
		/// The clan of a profile: the back action reopens the profile, the close callbacks run
		/// when the clan dialog closes.
		/// </summary>
		public static CharacterTooltipContext CreateForClanInfoFromProfile(ProfileData profile, Action backAction, Action closeCallbacks)
		{
			// Reads profile.ClanInfo directly, so the profile must carry clan info.
			var context = CreateForClanInfo(profile.ClanInfo.Name, profile.ClanInfo.Id, backAction);
			context._hideClanDialogAction = closeCallbacks;
			return context;
		}

		public void SetBackAction(Action backAction)
		{
			_backAction = backAction;
		}

		public void SetHideAllDialogsOnAboutClan(bool value)
		{
			_hideAllDialogsOnAboutClan = value;
		}

		public void HideButtonByType(ButtonType type)
		{
			_hiddenButtons.Add(type);
		}

		public bool HasButtons()
		{
			// Builds throwaway logics with no hide action and stops at the first one that is not
			// Hidden. For example, a FakeVisit context for the player's own id yields only a
			// Visit, whose state is Hidden, so the method returns false.
			foreach (KeyValuePair<ButtonType, ICharacterTooltipButtonLogic> button in CreateButtons(null))
			{
				bool visible = button.Value.GetState() != CharacterTooltipButtonState.Hidden;
				button.Value.Dispose();
				if (visible)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The buttons of this context in their order; hideTooltip closes the tooltip showing them.
		/// </summary>
		public List<KeyValuePair<ButtonType, ICharacterTooltipButtonLogic>> CreateButtons(Action hideTooltip)
		{
			var buttons = new List<KeyValuePair<ButtonType, ICharacterTooltipButtonLogic>>();
			// The order in which buttons are added here is the order CharacterTooltip keeps within
			// each side of its delimiter.
			switch (_type)
			{
				case Type.Default:
					Add(buttons, ButtonType.Profile, new Profile(_character, _backAction));
					Add(buttons, ButtonType.AboutClan, CreateAboutClan(hideTooltip));
					Add(buttons, ButtonType.Visit, new Visit(_character));
					break;
				case Type.ProfileAndVisit:
					Add(buttons, ButtonType.Profile, new Profile(_character, _backAction));
					Add(buttons, ButtonType.Visit, new Visit(_character));
					break;
				case Type.Clan:
					Add(buttons, ButtonType.Profile, new Profile(_character, _backAction));
					// Promote and Demote use the same logic type, told apart by the flag.
					Add(buttons, ButtonType.Promote, new ChangeRole(_character, true));
					Add(buttons, ButtonType.Demote, new ChangeRole(_character, false));
					Add(buttons, ButtonType.Visit, new Visit(_character));
					break;
				case Type.FakeVisit:
					Add(buttons, ButtonType.Visit, new Visit(_character));
					break;
				case Type.ClanInfo:
					// Contexts holding ClanOnlyInfo always have this type, so AboutClan is the
					// only logic that ever receives one.
					Add(buttons, ButtonType.AboutClan, CreateAboutClan(hideTooltip));
					break;
			}
			return buttons;
		}

		private ICharacterTooltipButtonLogic CreateAboutClan(Action hideTooltip)
		{
			// Captures the current back action, hide flag and close action, plus the hide action
			// of the tooltip that asks.
			return new AboutClan(_character, _backAction, hideTooltip, _hideAllDialogsOnAboutClan, _hideClanDialogAction);
		}

		private void Add(List<KeyValuePair<ButtonType, ICharacterTooltipButtonLogic>> buttons, ButtonType type, ICharacterTooltipButtonLogic logic)
		{
			if (!_hiddenButtons.Contains(type))
			{
				buttons.Add(new KeyValuePair<ButtonType, ICharacterTooltipButtonLogic>(type, logic));
			}
		}

		/// <summary>
		/// A clan without a character: only its clan can be asked about.
		/// </summary>
		private class ClanOnlyInfo : ITooltipCharacterInfo
		{
			public ClanOnlyInfo(string clanName, int clanId)
			{
				Name = clanName;
				ClanId = clanId;
			}

			public string Name { get; private set; }
			/// <summary>
			/// The values a character would have are fixed here: level, rating and id are 0, there
			/// is no role and there are no changes.
			/// </summary>
			public int Level { get { return 0; } }
			public int Rating { get { return 0; } }
			public int Id { get { return 0; } }

			public bool HasClan()
			{
				return true;
			}

			public int ClanId { get; private set; }
			public ClanMemberRole ClanMemberRole { get { return ClanMemberRole.NO_ROLE; } }
			public CopiedLocationChanges Changes { get { return null; } }
		}
	}
}
