/*
 * Edits the player's clan description, invite policy, minimum rating, region locale and emblem,
 * then sends them to the clan manager. Every edit lands in the context's CreateClanInfo, which
 * Init builds from the player's clan only when the context lacks one, so returning from emblem
 * selection keeps earlier changes. The description field is copied into it only by SnapSettings,
 * which runs before submitting and before leaving for the emblem page.
 */
using System;
using Sh;
using Sh.Clans;
using Sh.ClientCore.Scripts.UnityUI.Dialogs.Clans.Roles;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs.Clans;

using UnityEngine;
using UnityEngine.UI;
using Locale = Sh.Settings.Locale;

namespace Scripts.UnityUI.Dialogs.Clans {
	public class ClanEditPage : AbstractClanPage {
		/// <summary>
		/// Policy values sorted by numeric value; the two cycling handlers use its length and index
		/// into it.
		/// </summary>
		private static Array _values = Enum.GetValues(typeof(ClanInvitePolicy));

		[SerializeField]
		Text _clanName;
		[SerializeField]
		InputField _clanDescripton;
		[SerializeField]
		Text _clanType;
		[SerializeField]
		Text _minRating;
		[SerializeField]
		Text _clanLocale;

		[SerializeField]
		RectTransform _emblemContainer;
		[SerializeField]
		ClanEmblemView _emblemPrefab;

		CreateClanInfo _info;
		ClanEmblemView _emblemView;

		SelectClanRegionDialog _clanRegionDialog;

		protected override void Init() {
			if(!_context.HasCreateClanInfo()) {
				_context.CreateClanInfo(_context.Manager.GetPlayerClan());
			}
			_info = _context.ClanInfo;
			_clanName.text = _info.Name;
			_clanDescripton.text = _info.Description;
			SetClanPolicy();
			SetLocale();
			SetMinRating();

			_clanDescripton.characterLimit = DataHelper.Clans.DescriptionLength.Max;

			// The emblem is parented without keeping its world position, so it takes the
			// container's layout.
			_emblemView = Instantiate(_emblemPrefab);
			_emblemView.Init(_info.Emblem);
			_emblemView.transform.SetParent(_emblemContainer, false);
		}

		private void SetLocale() {
			_clanLocale.text = Localization.Get(_info.CurrentLocale.Lid);
		}

		private void SetMinRating() {
			_minRating.text = _info.MinRating.FormatInt();
		}

		private void SetClanPolicy() {
			_clanType.text = GetClanTypeText(_info.Policy);
		}

		private static string GetClanTypeText(ClanInvitePolicy policy) {
			return ClanUtils.GetClanTypeLocalization(policy);
		}

		protected override void ClearPage() {
		}

		public void PreviousPolicyTypeClick() {
			int current = (int)_info.Policy;
			// Treats the policy's integer as a 1-based position: with three values, policy 1 wraps
			// to 3 and reads index 2, the last entry; any other value steps back one.
			current = current == 1 ? _values.Length : current - 1;
			_info.Policy = (ClanInvitePolicy)_values.GetValue(current - 1);
			SetClanPolicy();
		}

		public void NextPolicyTypeClick() {
			int current = (int)_info.Policy;
			// Mirror of the previous handler: at the last position it wraps to 1, which reads
			// index 0.
			current = current == _values.Length ? 1 : current + 1;
			_info.Policy = (ClanInvitePolicy)_values.GetValue(current - 1);
			SetClanPolicy();
		}

		public void PreviousMinRatingClick() {
			_info.DecrementRating();
			SetMinRating();
		}

		public void NextMinRatingClick() {
			_info.IncrementRating();
			SetMinRating();
		}

		public void OnSubmitClicked() {
			SnapSettings();
			// The name is shown but not sent; only description, rating, policy, locale id and
			// emblem go into the request, after which the dialog shows a spinner and is
			// reinitialized.
			if(_info.Validate()) {
				EditClanInfo info = new EditClanInfo(_info.Description, _info.MinRating, _info.Policy, _info.CurrentLocale.Id, _info.Emblem);
				_context.Manager.EditClan(info);
				_context.Dialog.ShowSpinner();
				_context.Dialog.Init(_context.FromRoom, _context.BackAction);
			}
		}

		private void SnapSettings() {
			string description = _clanDescripton.text.ReplaceBadWords();
			_info.Description = description;
		}

		public void OnCancelClicked() {
			_context.Dialog.SetPages(_context.BackContext, ClanPageType.Info);
		}

		public void OnChangeEmblemClicked() {
			SnapSettings();
			ClanDialogStateContext context = ClanDialogStateContext.CreateForSelectEmblem(_context);
			_context.Dialog.SetPages(context, ClanPageType.SelectEmblem);
		}

		public void OnChangeLocaleClicked() {
			_clanRegionDialog = Main.Instance.GuiManager.ShowDialog<SelectClanRegionDialog>();
			_clanRegionDialog.Init(_info.CurrentLocale, OnLocaleSelected);
		}

		public void OnLocaleSelected(Locale locale) {
			_clanRegionDialog.Hide();
			_info.SetLocale(locale);
			_clanLocale.text = Localization.Get(_info.CurrentLocale.Lid);
		}

		public void OnClanRolesButtonClicked()
		{
			var clanRolesDialog = Main.Instance.GuiManager.ShowDialog<ClanRolesDialog>();
			clanRolesDialog.Init(_context.ClanData, _context.Manager.EventDispatcher);
		}
	}
}
