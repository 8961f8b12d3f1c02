/*
 * Drives the status header of the clan-war map through its phases: preparation or editing,
 * battles, completion and loading. Each Init method first calls ResetUi to hide the optional
 * elements and detach the edit-change handler, then turns on what its phase needs and starts the
 * timer with a text formatter. InitManagement branches on whether the local player is editing,
 * another player is editing, or nobody is. Only the editing case subscribes to EditorChanges, so
 * that the save button greys out while nothing is unsaved. The tooltip opened by OnEditedByInfo is
 * closed by every Init path except InitManagement while another player is editing.
 */
using System;
using System.Linq;
using Sh.Clans.ClanWars.MapInfo;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class ClanWarStatusPanel : MonoBehaviour
	{
		#region Data memebers
		[SerializeField] private GameObject _titleObject;
		[SerializeField] private Text _titleText;
		[SerializeField] private GameObject _editModeLabelObject;
		[SerializeField] private GameObject _labelObject;
		[SerializeField] private GameObject _separator;
		[SerializeField] private GameObject _descObject;
		[SerializeField] private GameObject _editedByDescObject;
		[SerializeField] private GameObject _editedByDescButtonObject;
		[SerializeField] private Text _editedByDescText;
		[SerializeField] private GameObject _showResultsButton;
		[SerializeField] private GameObject _enterEditModeButton;
		[SerializeField] private GameObject _saveChangesButton;
		[SerializeField] private Timer _timer;
		[SerializeField] private Timer _cantParticipateTimer;

		private ClanWarMapManager _clanWarMapManager;
		private SimpleTooltip _editedByTooltip;

		/// <summary>
		/// Detaches OnChangesMade first so the save-button handler does not outlive a phase change;
		/// the title object is switched on for every phase.
		/// </summary>
		private void ResetUi()
		{
			UnsubscribeEditorChanges();

			_titleObject.SetActive(true);
			_editModeLabelObject.SetActive(false);
			_editedByDescObject.SetActive(false);
			_labelObject.SetActive(false);
			_separator.SetActive(false);
			_descObject.SetActive(false);
			_showResultsButton.SetActive(false);
			_enterEditModeButton.SetActive(false);
			_saveChangesButton.SetActive(false);
			_cantParticipateTimer.gameObject.SetActive(false);
		}
		#endregion


		#region Methods
		public void InitManagement(ClanWarMapManager clanWarMapManager, int secondsLeft, int squadsPointId)
		{
			_clanWarMapManager = clanWarMapManager;
			// Runs after the manager is stored so ResetUi can detach OnChangesMade from it; a
			// repeated InitManagement in edit mode on the same manager therefore leaves a single
			// handler.
			ResetUi();

			if (_clanWarMapManager.Info.EditingNow)
			{
				_titleText.text = Localization.Get("LID.ClanWar.MapUi.EditMode");
				_editModeLabelObject.SetActive(true);
                _saveChangesButton.SetActive(true);
				_clanWarMapManager.Info.EditorChanges.ChangesMade += OnChangesMade;
				// Called once directly so the save button matches the current change state before
				// any event arrives.
				OnChangesMade();
                TryHideTooltip();
			}
			else if (_clanWarMapManager.Info.IsEditedByOtherPlayer)
			{
				_titleText.text = Localization.Get("LID.ClanWar.MapUi.Title.Preparation");

				_labelObject.SetActive(true);
				_timer.Init(secondsLeft, ConvertTime);

				_separator.SetActive(true);
				_editedByDescObject.SetActive(true);
				_editedByDescText.text = Localization.Get("LID.ClanWar.MapUi.IsEditedBy", _clanWarMapManager.Info.EditorName);
			}
			else
			{
				// пользователь не редактирует карту находимся в подготовке
				_titleText.text = Localization.Get("LID.ClanWar.MapUi.Title.Preparation");
				_labelObject.SetActive(true);
				_timer.Init(secondsLeft, ConvertTime);

                // The separator shows only when squadsPointId is negative.
                _separator.SetActive(squadsPointId < 0);

				// if player participates ...
				if (clanWarMapManager.Info.Participants.Values.Any(item => item.Id == Game.Id))
				{
					// Reached when some participant's Id equals Game.Id; the description follows
					// the same negative-squadsPointId rule as the separator.
					_descObject.SetActive(squadsPointId < 0);
				}
				else
				{
					// if player cant participate ...
					_cantParticipateTimer.gameObject.SetActive(true);
					// ResetUi hides the cant-participate timer again on the next phase
					// change.
					_cantParticipateTimer.Init(GetLeftTimeToParticipate(), ConvertLeftParticipateTime);
				}

				// The edit button appears only for roles allowed to edit the clan-war map.
				if (Main.Instance.Session.ClanManager.GetPlayerRole().CanEditClanWarMap)
					_enterEditModeButton.gameObject.SetActive(true);

                TryHideTooltip();
			}
		}

		/// <summary>
		/// Positive seconds show the countdown until the player may join. Zero, which
		/// GetLeftTimeToParticipate returns once the wait has passed or outside a clan, shows the
		/// next-war text.
		/// </summary>
		private string ConvertLeftParticipateTime(int seconds)
		{
			if (seconds > 0)
				return Localization.Get("LID.ClanWar.MapUi.CantParticipate.LefTime", DateUtils.FormatSeconds(seconds, 2));

			return Localization.Get("LID.ClanWar.MapUi.CantParticipate.NextWar");
		}

		private int GetLeftTimeToParticipate()
		{
			if (Main.Instance.Session.ClanManager.IsPlayerInClan())
			{
				var minTimeLeft = DataHelper.ClanWars.MinMembershipTime;
				var joinTime = Main.Instance.Session.ClanManager.GetPlayerClan().GetMember(Game.Id).JoinTime;
				// Remaining wait is the minimum membership time minus the time since joining,
				// floored at 0. For example, minimum 86400 and joined 3600 ago gives 82800, while
				// joined 90000 ago gives 0.
				return Math.Max(0, minTimeLeft - (GameTime.ServerTime - joinTime));
			}

			return 0;
		}

		public void InitFighting(int secondsLeft)
		{
			ResetUi();
            TryHideTooltip();

			_titleText.text = Localization.Get("LID.ClanWar.MapUi.Title.Battles");
			_labelObject.SetActive(true);
			
			_timer.Init(secondsLeft, (seconds) => 
				Localization.Get("LID.ClanWar.MapUi.Label.Battles", DateUtils.FormatSeconds(seconds, 2)));
		}

		public void InitComplete()
		{
            ResetUi();
            TryHideTooltip();
            
			_titleText.text = Localization.Get("LID.ClanWar.MapUi.Title.Complete");
			_showResultsButton.gameObject.SetActive(true);
		}
        
        public void InitLoading()
        {
            ResetUi();
            TryHideTooltip();
            
            _titleText.text = Localization.Get("LID.ClanWar.MapUi.Title.Loading");
        }
        
		public void OnEditedByInfo()
		{
			// Places the tooltip 10 units below the info button, arrow up, with content shifted
			// 120 units left; the reference is kept so TryHideTooltip can close it.
			_editedByTooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _editedByDescButtonObject.transform.position - new Vector3(0.0f, 10.0f));
			_editedByTooltip.Init(Localization.Get("LID.ClanWar.MapUi.IsEditedByDesc"), SimpleTooltip.ArrowPointing.Up);
			_editedByTooltip.SetContentOffset(RectTransform.Axis.Horizontal, -120.0f);
		}

		void OnDestroy()
		{
			UnsubscribeEditorChanges();
		}

		/// <summary>
		/// Does nothing when no tooltip is open, and clears the reference so a second call is also
		/// a no-op.
		/// </summary>
		private void TryHideTooltip()
		{
			if (_editedByTooltip == null)
				return;

			_editedByTooltip.Hide();
			_editedByTooltip = null;
		}
		#endregion


		#region Handlers
		/// <summary>
		/// Shows the preparation countdown while seconds is positive; at zero or below, a waiting
		/// text replaces it.
		/// </summary>
		private string ConvertTime(int seconds)
		{
			if (seconds > 0)
				return Localization.Get("LID.ClanWar.MapUi.Label.Preparation", DateUtils.FormatSeconds(seconds, 2));

			return Localization.Get("LID.ClanWar.Resource.Wait");
		}

		/// <summary>
		/// The null check covers ResetUi or OnDestroy running before any InitManagement.
		/// </summary>
		private void UnsubscribeEditorChanges()
		{
			if (_clanWarMapManager != null)
				_clanWarMapManager.Info.EditorChanges.ChangesMade -= OnChangesMade;
		}

		private void OnChangesMade()
		{
			var hasChanges = _clanWarMapManager.Info.EditorChanges.HasChanges;
            // The save button is greyed out while there are no unsaved editor changes, and shown
            // normally once there are.
            Desaturation.SetDesaturated(_saveChangesButton.gameObject, hasChanges ? false : true);
		}

		public void SetSize(float panelSize)
		{
			((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, panelSize);
		}
		#endregion
	}
}
