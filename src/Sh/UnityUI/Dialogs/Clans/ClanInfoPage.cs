/*
 * Clan details page. It shows the clan's name, ratings, emblem, description, member count, invite
 * policy, minimum rating and locale, lists its members in a carousel, and offers join, request,
 * leave, edit and back actions. Init draws the summary from the context's clan data at once, asks
 * the clan manager for full info and shows a spinner. RefreshClanData, given the full data, hides
 * the spinner and fills the sorted member list. The sort delegate is kept in a field, and the sort
 * buttons reapply it by rerunning RefreshClanData on the cached clan.
 */
namespace Sh.UnityUI.Dialogs.Clans
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Scripts.UnityUI.Dialogs.Clans;
    using Sh.Clans;
    using Sh.Utils;
    using UnityEngine;
    using UnityEngine.UI;
    using Image = UnityEngine.UI.Image;
    using Object = UnityEngine.Object;
    using Log = Sh.Utils.Log;

    public class ClanInfoPage : AbstractClanPage
    {
        [SerializeField]
        private Text _clanName;

        [SerializeField]
        private Text _ratingValue;

        [SerializeField]
        private Text _clanWarRatingValue;

        [SerializeField]
        private RectTransform _emblemContainer;
        [SerializeField]
        private ClanEmblemView _emblemPrefab;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Text _membersCount;

        [SerializeField]
        private Text _clanPolicy;

        [SerializeField]
        private Text _minRatingText;
        
        [SerializeField]
        private Text _locale;

        [SerializeField]
        private ClanMembersCarousel _carousel;

	    [SerializeField]
	    private RectTransform _leaveButton;

	    [SerializeField]
	    private Image _joinButton;

	    [SerializeField]
	    private Image _requestJoinButton;

	    [SerializeField]
	    private RectTransform _editButton;
        [SerializeField]
        private RectTransform _backButton;
        [SerializeField]
        private GameObject _sortButtonsPanel;
        [SerializeField]
        private SortRatingButton[] _sortRatingButtons;
        /// <summary>
        /// The clan being shown: Init sets it from the context's summary, and RefreshClanData sets
        /// it from the full data.
        /// </summary>
        private IClanDataFull _clan;
        private ClanEmblemView _emblem;
        /// <summary>
        /// The open leave confirmation, tracked so a second click or ClearPage can hide it.
        /// </summary>
        private SimpleDialog _leaveConfirmDialog;
        /// <summary>
        /// Member ordering used by CreateMembersList, set to rating order in Init and changed by
        /// the sort buttons.
        /// </summary>
        private Comparison<IClanMemberDataProvider> _sortDelegate;

        /// <summary>
        /// True only when the player's clan has the shown clan's Id, and passed to each row as its
        /// extended-info flag.
        /// </summary>
        private bool _isOurClan;

        public override void RefreshClanData(IClanDataFull clanData)
        {
            _clan = clanData;
            // IsPlayerInClan is checked first, so GetPlayerClan is only consulted for a player who
            // has a clan.
            _isOurClan = Main.Instance.Session.ClanManager.IsPlayerInClan() && Main.Instance.Session.ClanManager.GetPlayerClan().Id == _clan.Id;
            
            _context.Dialog.HideSpinner();
            _backButton.gameObject.SetActive(_context.BackContext != null || _context.BackAction != null);
            SetClanInfo();

            // Members are copied into a new list because CreateMembersList sorts in place.
            var membersList = _clan.Members.ToList();
            _carousel.Init(CreateMembersList(membersList));
            _context.Dialog.HideSpinner();
        }

        private List<IClanMembersListItem> CreateMembersList(List<IClanMemberDataProvider> members)
        {
            var items = new List<IClanMembersListItem>();
            // Sorts the given list in place, then numbers rows from 1, so places follow the chosen
            // order: three sorted members get places 1, 2 and 3.
            members.Sort(_sortDelegate);
            
            int i = 1;
            foreach(var member in members)
            {
                items.Add(new ClanMembersListItem(member, i, _isOurClan));
                i++;
            }
            
            return items;
        }

        protected override void Init()
        {
            _sortDelegate = ClanMember.SortByRating;
            SetButtonsPressedState(2);
            _backButton.gameObject.SetActive(_context.BackContext != null || _context.BackAction != null);
            // When a different clan is opened, the old member rows are cleared so they do not show
            // until new data arrives.
            if(_clan != null && _clan.Id != _context.ClanData.Id)
                _carousel.Init(new List<IClanMembersListItem>());
            _clan = _context.ClanData.ConvertToFullInfo();
            SetClanInfo();
            // The full-info request is sent after the summary is drawn, and the spinner stays
            // until RefreshClanData hides it.
            Main.Instance.Session.ClanManager.RequestClanInfo(_clan.Id);
            _context.Dialog.ShowSpinner();
        }

        private void SetClanInfo()
        {
            _clanName.text = _clan.Name;
            _ratingValue.text = StringUtils.FormatInt(_clan.Rating);
            _clanWarRatingValue.text = StringUtils.FormatInt(_clan.ClanWarRating);
            // The old emblem view is removed before a new one is made from the prefab, because
            // each call creates a fresh view.
            ClearEmblem();
            _emblem = Object.Instantiate(_emblemPrefab);
            _emblem.Init(_clan.Emblem);
            _emblem.transform.SetParent(_emblemContainer, false);
            _description.text = _clan.Description;
            _membersCount.text = _clan.MembersCount + "/" + _clan.MaxMembersCount;
            _clanPolicy.text = ClanUtils.GetClanTypeLocalization(_clan.InvitePolicy);
            _minRatingText.text = StringUtils.FormatInt(_clan.MinRatingToJoin);
            _locale.text = Localization.Get(_clan.Locale.Lid);
            ManageActionButtons();
        }

	    private void ManageActionButtons()
	    {
            // MyClan shows sorting and leave and hides both join buttons. Other clans hide
            // sorting, leave and edit and let the invite policy pick the join button. Any other
            // type throws.
            var infoType = _context.GetClanInfoType();
            switch(infoType)
            {
                case ClanInfoType.MyClan:
                    _sortButtonsPanel.SetActive(true);
	                _leaveButton.gameObject.SetActive(true);
	                _joinButton.gameObject.SetActive(false);
	                _requestJoinButton.gameObject.SetActive(false);
	                _editButton.gameObject.SetActive(_context.Manager.GetPlayerRole().CanEditSquad);
                    break;
                case ClanInfoType.SomeClanButExsitsMy:
                    _sortButtonsPanel.SetActive(false);
                    _leaveButton.gameObject.SetActive(false);
                    _editButton.gameObject.SetActive(false);
                    EnableButtonsByPolicy(infoType);
                    break;
                case ClanInfoType.SomeClan:
                    _sortButtonsPanel.SetActive(false);
                    _leaveButton.gameObject.SetActive(false);
                    _editButton.gameObject.SetActive(false);
                    EnableButtonsByPolicy(infoType);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

	    }

        private void EnableButtonsByPolicy(ClanInfoType infoType)
        {
            var enabledColor = Palette.GetColor(Palette.Button.Common);
            var disabledColor = Palette.GetColor(Palette.Button.Disabled);
            
            // Rating eligibility changes only the button color, so an ineligible button stays
            // visible.
            var isEnoughRating = _context.CanTryJoinToClan(infoType, _clan);

            // OPEN shows the join button, BY_REQUEST shows the request button and PRIVATE shows
            // neither. An unknown policy is logged and leaves both buttons as they were.
            switch(_clan.InvitePolicy)
            {
                case ServerInteraction.ClanInvitePolicy.OPEN:
                    _joinButton.gameObject.SetActive(true);
                    _joinButton.color = isEnoughRating ? enabledColor : disabledColor;
                    _requestJoinButton.gameObject.SetActive(false);
                    break;
                
                case ServerInteraction.ClanInvitePolicy.BY_REQUEST:
                    _joinButton.gameObject.SetActive(false);
                    _requestJoinButton.gameObject.SetActive(true);
                    _requestJoinButton.color = isEnoughRating ? enabledColor : disabledColor;
                    break;
                
                case ServerInteraction.ClanInvitePolicy.PRIVATE:
                    _joinButton.gameObject.SetActive(false);
                    _requestJoinButton.gameObject.SetActive(false);
                    break;
                
                default:
                    Log.Logger.Error("EnableButtonsByPolicy unknown policy " + _clan.InvitePolicy);
                    break;
            }
        }

	    public void OnLeaveClanClicked()
	    {
		    // Hides an earlier confirmation so that only one is open at a time.
		    if(_leaveConfirmDialog != null)
			    _leaveConfirmDialog.Hide(false);
		    _leaveConfirmDialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
		    _leaveConfirmDialog.InitYesNoDialog(
			    Localization.Get("LID.Attention"),
			    Localization.Get("LID.Clans.LeaveClanQuestion"),
			    Localization.Get("LID.Yes"),
			    Localization.Get("LID.No"));
		    _leaveConfirmDialog.OnYesNo = OnLeaveClanSubmitted;
	    }

	    private void OnLeaveClanSubmitted(bool value)
	    {
		    _leaveConfirmDialog = null;
		    // Without a context there is no manager to call, so the answer is dropped with a
		    // warning.
		    if(_context == null)
		    {
			    Log.Logger.Warning("ClanInfoPage.OnLeaveClanSubmitted no context");
			    return;
		    }
		    if(value)
		    {
			    _context.Manager.LeaveClan();
		    }
	    }

	    public void OnJoinClanClicked()
	    {
		    // The join and request buttons both end in the same TryJoinClan call with the shown
		    // clan.
		    _context.Manager.TryJoinClan(_clan);
	    }

	    public void OnRequestJoinToClanClicked()
	    {
		    // The request button is greyed at once, before the outcome of the join attempt is
		    // known.
		    _requestJoinButton.color = Palette.GetColor(Palette.Button.Disabled);
		    _context.Manager.TryJoinClan(_clan);
	    }

	    public void OnEditClanClicked()
	    {
            var newContext = ClanDialogStateContext.CreateForEdit(_context);
			newContext.Dialog.SetPages(newContext, newContext.GetFirstTabType());
	    }

        protected override void ClearPage()
        {
            if(_leaveConfirmDialog != null)
            {
                _leaveConfirmDialog.Hide(false);
                _leaveConfirmDialog = null;
            }
            _clanName.text = string.Empty;
            _ratingValue.text = StringUtils.FormatInt(0);
            ClearEmblem();
            _description.text = string.Empty;
            _membersCount.text = string.Empty;
            _clanPolicy.text = ClanUtils.GetClanTypeLocalization(ServerInteraction.ClanInvitePolicy.OPEN);
            _minRatingText.text = StringUtils.FormatInt(0);
            _locale.text = string.Empty;
        }

        private void ClearEmblem()
        {
            if(_emblem != null)
            {
                // Detaching first takes the old emblem out of the container at once, because
                // Destroy only takes effect at the end of the frame.
                _emblem.transform.SetParent(null);
                Destroy(_emblem.gameObject);
            }
        }

        public void OnBackButtonClicked()
        {
            // BackAction takes priority over BackContext, and with an action the whole dialog is
            // hidden before the action runs.
            if(_context.BackAction != null)
            {
                _context.Dialog.Hide(true);
                _context.BackAction.Invoke();
            }
            else if(_context.BackContext != null)
            {
                // With a back context, the dialog switches to it and opens the page listed second
                // in its Pages.
                _context.Dialog.SetPages(_context.BackContext,
                 _context.BackContext.Pages.Values.ToList()[1]);
            }
            
        }

        public void OnSortByRating()
        {
            SetButtonsPressedState(2);
            _sortDelegate = ClanMember.SortByRating;
            // Re-sorting needs cached clan data; without it, only the button state and the
            // delegate change.
            if(_clan != null)
                RefreshClanData(_clan);
        }

        public void OnSortByClanResources()
        {
            SetButtonsPressedState(1);
            _sortDelegate = ClanMember.SortByClanResources;
            if(_clan != null)
                RefreshClanData(_clan);
        }

        public void OnSortByDonations()
        {
            SetButtonsPressedState(0);
            _sortDelegate = ClanMember.SortByDonations;
            if(_clan != null)
                RefreshClanData(_clan);
        }

        /// <summary>
        /// Marks only the button at the given index as pressed: 0 is donations, 1 is clan resources
        /// and 2 is rating.
        /// </summary>
        private void SetButtonsPressedState(int pressedButtonIdx)
        {
            for(int i = 0; i < _sortRatingButtons.Length; i++)
            {
                _sortRatingButtons[i].SetPressedState(i == pressedButtonIdx);
            }
        }
    }
}
