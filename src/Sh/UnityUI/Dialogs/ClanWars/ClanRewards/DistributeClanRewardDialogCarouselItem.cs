/*
 * Renders one row of the reward-distribution carousel and handles its button clicks. A row is
 * either a divider or a clan member who may receive a reward. Init switches between a 50-unit
 * divider layout and an 86-unit member layout, fills the labels from the pretender, and recolors
 * the row when the pretender's id equals Game.Id. Before the Send button opens
 * DistributeClanRewardsConfirmDialog with this same data object, it checks in order: the row kind,
 * the pretender's eligibility, and whether a give-reward response is still pending. The can't-send
 * and character buttons show tooltips anchored at serialized transforms.
 */
using Sh.Clans;
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
	public class DistributeClanRewardDialogCarouselItem : CarouselItem<DistributeClanRewardDialogCarouselItemData>
	{
		
#region Inspector
		[SerializeField]
		private LayoutElement _layoutElement;
		
		[SerializeField]
		private GameObject _hideContent;

		[SerializeField]
		private GameObject _content;
		
		[SerializeField]
		private RatingPlace _placeLabel;
		
		[SerializeField]
		private Text _levelLabel;
		
		[SerializeField]
		private Text _nameLabel;
		
		[SerializeField]
		private Text _clanRoleLabel;
		
		[SerializeField]
		private Text _donatedResourcesLabel;
		
		[SerializeField]
		private Text _clanWarResourcesLabel;
		
		[SerializeField]
		private Text _ratingLabel;
		
		[SerializeField]
		private GameObject _sendButton;
		
		[SerializeField]
		private GameObject _cantSendButton;
		
		[SerializeField]
		private Graphic _background;
		
		[SerializeField]
		private Graphic _nameBackground;
		
		[SerializeField]
		private Graphic _roleBackground;

		[SerializeField]
		private Color32 _gameOwnerBackColor;
		[SerializeField]
		private Color32 _gameOwnerNameBackColor;
		[SerializeField]
		private Color32 _usualBackColor;
		[SerializeField]
		private Color32 _usualNameBackColor;
		[SerializeField]
		private Color32 _usualRoleColor;
		[SerializeField]
		private Color32 _gameOwnerRoleColor;

		[SerializeField]
		private RectTransform _infoButtonTooltipTransform;
		
		[SerializeField]
		private RectTransform _cantSendButtonTooltipTransform;
#endregion
		
		/// <summary>
		/// Set only by Init, so it stays null until the first Init; OnSendClicked checks for that.
		/// </summary>
		public override DistributeClanRewardDialogCarouselItemData Data { get; protected set; }
		
		
		public override void Clear() {}
		
		
		public override void Init(DistributeClanRewardDialogCarouselItemData data)
		{
			Data = data;
			// Divider rows have no pretender, so this returns before any pretender access, because
			// GetPretender would log an error and return null.
			if (data.IsDivider())
			{
				_layoutElement.preferredHeight = 50.0f;
				_hideContent.SetActive(true);
				_content.SetActive(false);
				return;
			}
			
			_layoutElement.preferredHeight = 86.0f;
			_hideContent.SetActive(false);
			_content.SetActive(true);
			PretenderForClanReward pretender = data.GetPretender();
			
			_levelLabel.text = StringUtils.FormatInt(pretender.GetCharacter().Level);
			_nameLabel.text = pretender.GetCharacter().Name;
			IClanRole clanRole = pretender.GetClanRole();
			_clanRoleLabel.text = clanRole.LocalizedName;

			_donatedResourcesLabel.text = StringUtils.FormatInt(pretender.GetDonates());
			_clanWarResourcesLabel.text = StringUtils.FormatInt(pretender.GetClanResources());
			_ratingLabel.text = StringUtils.FormatInt(pretender.GetCharacter().Rating);

			// For the row matching Game.Id, the info button is hidden, matching the early return
			// in OnCharacterClicked, and false is passed to the place label.
			bool isGameOwner = pretender.GetId() == Game.Id;
			_infoButtonTooltipTransform.gameObject.SetActive(!isGameOwner);

			_placeLabel.Init(Data.GetPretenderPlace(), !isGameOwner);  

			if (isGameOwner)
			{
				_background.color = _gameOwnerBackColor;
				_nameBackground.color = _gameOwnerNameBackColor;
				_roleBackground.color = _gameOwnerRoleColor;
			}
			else
			{
				_background.color = _usualBackColor;
				_nameBackground.color = _usualNameBackColor;
				_roleBackground.color = _usualRoleColor;
			}
			// Exactly one of the two buttons is active, depending on CanGiveReward.
			_sendButton.SetActive(pretender.CanGiveReward());
			_cantSendButton.SetActive(!pretender.CanGiveReward());
		}
		
		
		private CharacterTooltipContext CreateTooltipContext()
		{
			return new CharacterTooltipContext(CharacterTooltipContext.Type.ProfileAndVisit, new TooltipCharacterInfo(Data.GetPretender().GetCharacter()));
		}


		public void OnSendClicked()
		{
			if (Data == null || Data.IsDivider())
				return;
			
			// For an ineligible pretender, the localized reason is shown if there is one and no
			// dialog opens.
			if (!Data.GetPretender().CanGiveReward())
			{
				string message = GetCanNotSendMessage();
				if (!string.IsNullOrEmpty(message))
					Main.Instance.GuiManager.ShowMessage(message);
				return;
			}

			IClanResourceManager clanResourceManager = Main.Instance.Session.ClanManager.GetClanResourceManager();
			// While a give-reward request is pending, a second confirm dialog cannot open; the
			// user gets the wait message instead.
			if (clanResourceManager.IsWaitingForGiveRewardResponse())
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.Warning.Wait"));
				return;
			}

			Main.Instance.GuiManager.ShowDialog<DistributeClanRewardsConfirmDialog>().Init(Data);
		}


		/// <summary>
		/// Returns empty for a missing or eligible pretender. Only NOT_ENOUGH_RESOURCE maps to
		/// text; any other status logs a warning and returns empty, so callers show nothing.
		/// </summary>
		private string GetCanNotSendMessage()
		{
			if (Data.GetPretender() == null || Data.GetPretender().CanGiveReward())
				return string.Empty;

			ClanMemberRewardStatus status = Data.GetPretender().GetRewardStatus();
			switch (status)
			{
				case ClanMemberRewardStatus.NOT_ENOUGH_RESOURCE:
					return Localization.Get("LID.ClanRewards.CannotSendNotEnough");
			}
			Utils.Log.Logger.Warning($"unknown ClanMemberRewardStatus: {Data.GetPretender().GetRewardStatus()}");
			return string.Empty;
		}


		public void OnCantSendClicked()
		{
			string message = GetCanNotSendMessage();
			// An empty message means no tooltip is shown.
			if (string.IsNullOrEmpty(message))
				return;

			SimpleTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _cantSendButtonTooltipTransform.position);
			tooltip.Init(GetCanNotSendMessage(), SimpleTooltip.ArrowPointing.Right);
		}


		public void OnCharacterClicked()
		{
			// No character tooltip is shown for the Game.Id character's own row.
			if (Data.GetPretender() == null || Data.GetPretender().GetCharacter().Id == Game.Id)
				return;
			
			CharacterTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _infoButtonTooltipTransform.position);
			tooltip.Init(CreateTooltipContext());
		}
	}
}
