/*
 * Clan creation page that edits the CreateClanInfo draft kept in the dialog context. Init creates
 * the draft if the context has none, then shows its name, description, policy, locale, minimum
 * rating and emblem, along with the creation price. Arrow buttons cycle the policy and the minimum
 * rating, and other buttons open the emblem page or the region dialog. SnapSettings copies typed
 * text into the draft, with bad words replaced, before validation and before leaving for the
 * emblem page, so the text survives the page switch.
 */
namespace Sh.UnityUI.Dialogs.Clans
{
	using UnityEngine;
	using UnityEngine.UI;
	using Settings;
	using Checkers;
	using Scripts.UnityUI.Dialogs.Clans;
	using Sh.ServerInteraction;
	using Array = System.Array;

	public class CreateClanPage : AbstractClanPage
	{
		[SerializeField]
		private InputField _clanName;

		[SerializeField]
		private InputField _clanDescription;

		[SerializeField]
		private Text _clanType;
		
		[SerializeField]
		private Text _minRating;

		[SerializeField]
		private Text _clanLocale;
		
		[SerializeField]
		private Text _createPriceValue;

		[SerializeField]
		private Image _createPriceIcon;

		[SerializeField]
		private RectTransform _emblemContainer;
		[SerializeField]
		private ClanEmblemView _emblemPrefab;
		/// <summary>
		/// Cached invite policy values, sorted by value and used for cycling the policy.
		/// </summary>
		private static Array _values = System.Enum.GetValues(typeof(Sh.ServerInteraction.ClanInvitePolicy));
		
		CreateClanInfo _info;
		private ClanEmblemView _emblemView;
		private SelectClanRegionDialog _clanRegionDialog;
		
		protected override void Init()
		{
			if(!_context.HasCreateClanInfo())
				_context.CreateClanInfo();
			_info = _context.ClanInfo;
			_clanName.text = _info.Name;
			_clanDescription.text = _info.Description;
			SetClanPolicy();
			SetLocale();
			var cost = DataHelper.Clans.GetCreateClanPrice();
			// Only the first entry of the price is shown, because the loop stops after it.
			foreach(var pair in cost)
			{
				_createPriceIcon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(pair.Key);
				_createPriceValue.text = StringUtils.FormatInt(pair.Value);
				break;
			}
			SetMinRating();

			_clanName.characterLimit = DataHelper.Clans.NameLength.Max;
			_clanDescription.characterLimit = DataHelper.Clans.DescriptionLength.Max;
			
			// Each Init makes a new emblem view from the prefab for the draft's emblem.
			_emblemView = Object.Instantiate(_emblemPrefab);
			_emblemView.Init(_info.Emblem);
			_emblemView.transform.SetParent(_emblemContainer, false);
		}

		private void SetLocale()
		{
			_clanLocale.text = Localization.Get(_info.CurrentLocale.Lid);
		}

		private void SetMinRating()
		{
			_minRating.text = StringUtils.FormatInt(_info.MinRating);
		}

		private void SetClanPolicy()
		{
			_clanType.text = GetClanTypeText(_info.Policy);
		}

		private static string GetClanTypeText(ClanInvitePolicy policy)
		{
			return Sh.Clans.ClanUtils.GetClanTypeLocalization(policy);
		}

		protected override void ClearPage()
		{
		}

		public void PreviousPolicyTypeClick()
		{
			// The policy's integer value is used as a 1-based position in _values. From 1,
			// previous wraps to the last entry: with three values, 1 becomes 3 and GetValue(2)
			// picks the third.
			int currentPolicy = (int)_info.Policy;
			if(currentPolicy == 1)
				currentPolicy = _values.Length;
			else
				currentPolicy--;
			
			_info.Policy = (ClanInvitePolicy)_values.GetValue(currentPolicy - 1);
			SetClanPolicy();
		}

		public void NextPolicyTypeClick()
		{
			int currentPolicy = (int)_info.Policy;
			// Next wraps the last position back to 1: with three values, 3 becomes 1 and
			// GetValue(0) picks the first.
			if(currentPolicy == _values.Length)
				currentPolicy = 1;
			else
				currentPolicy++;

			_info.Policy = (ClanInvitePolicy)_values.GetValue(currentPolicy - 1);
			SetClanPolicy();
		}

		public void PreviousMinRatingClick()
		{
			_info.DecrementRating();
			SetMinRating();
		}

		public void NextMinRatingClick()
		{
			_info.IncrementRating();
			SetMinRating();
		}

		public void OnCreateButtonClick()
		{
			SnapSettings();
			if(_info.Validate())
			{
				var hasEnoughResources = CheckerCaseFactory.CreateForHasEnoughResources(DataHelper.Clans.GetCreateClanPrice());
				// If resources are short, the checker's dialog takes over with this method passed
				// as its callback, and creation stops here.
				if(!ComplexChecker.CheckAndShowDialog(hasEnoughResources, OnCreateButtonClick))
				{
					return;
				}
				// The dialog is hidden right after the request is sent, without waiting for a
				// reply.
				_context.Manager.CreateClan(_info.ToProto());
				_context.Dialog.Hide();
			}
		}

		private void SnapSettings()
		{
			var name = BadWordsFilter.ReplaceBadWords(_clanName.text);
			_info.Name = name;
			var description = BadWordsFilter.ReplaceBadWords(_clanDescription.text);
			_info.Description = description;
		}

		public void OnChangeEmblemClicked()
		{
			SnapSettings();
			var newContext = ClanDialogStateContext.CreateForSelectEmblem(_context);
			_context.Dialog.SetPages(newContext, ClanPageType.SelectEmblem);
		}

		public void OnChangeLocaleClicked()
		{
			_clanRegionDialog = Main.Instance.GuiManager.ShowDialog<SelectClanRegionDialog>();
			_clanRegionDialog.Init(_info.CurrentLocale, OnLocaleSelected);
		}

		public void OnLocaleSelected(Locale locale)
		{
			_clanRegionDialog.Hide();
			_info.SetLocale(locale);
			_clanLocale.text = Localization.Get(_info.CurrentLocale.Lid);
		}

		public void OnClanRolesButtonClicked()
		{
			Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanDialog.RolesNotAvailable"));
		}
	}
}
