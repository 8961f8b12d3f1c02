/*
 * Shows a player's profile in a dialog. Awake shows the throbber and subscribes to premium and
 * time events. Init requests the profile, and OnGetProfile stores it, gives the scroll one factory
 * per section and fills the header with name, level, clan, rating, power, premium and buttons. The
 * premium block appears only for our own profile on our normal location and is refreshed on every
 * time step. Sharing runs a coroutine that hides the buttons, unmasks the scroll and scrolls it to
 * the top, captures the screen a frame later, restores the scroll and hands the image to a flash
 * and to sharing. OnDestroy removes the subscriptions made in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Clans;
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Trophy;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ProfileDialog : BaseDialog
    {
        [SerializeField]
        [Header("Common info")]
        private GameObject _throbber;

        [SerializeField]
        private GameObject _commonInfoPanel;

        [SerializeField]
        private Text _characterLevelLabel;

        [SerializeField]
        private Image _lvlImage;

        [SerializeField]
        private Text _characterNameLabel;
        
        [SerializeField]
        private RectTransform _profileTooltipPlaceholder;

        [SerializeField]
        private RectTransform _clanEmblemTransform;

        [SerializeField]
        private RectTransform _emptyClanEmblemTransform;

        [SerializeField]
        private ClanEmblemView _clanEmblemPrefab;

        [SerializeField]
        private Text _clanNameLabel;

        [SerializeField]
        private Text _emptyClanNameLabel;

        [SerializeField]
        private RectTransform _clanInfoTooltipPlaceholder;

        [SerializeField]
        private Text _clanRoleLabel;

        [SerializeField]
        private Image _ratingImage;

        [SerializeField]
        private Text _ratingLabel;

        [SerializeField]
        private Text _ratingPlaceLabel;

        [SerializeField]
        private GameObject _ratingPlacePanel;

        [SerializeField]
        private Text _powerLabel;

        [SerializeField]
        private Button _visitButton;

        [SerializeField]
        private Button _shareButton;

        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        [Header("Premium")]
        private RectTransform _premiumContent;

        [SerializeField]
        private RectTransform _buyPremiumButton;

        [SerializeField]
        private Text _premiumLeftTime;

        [SerializeField]
        private RectTransform _activePremiumInfo;

        [SerializeField]
        private Sprite _withoutPremiumLvlSprite;

        [SerializeField]
        private Sprite _activrPremiumLvlSprite;

        [Header("Scroll")]
        [SerializeField]
        private LazyScrollRect _lazyScroll;

        [SerializeField]
        private Image _scrollArrow;
        
        [SerializeField]
        private Mask _scrollMask;

        [SerializeField]
        [Header("Views")]
        private ProfileTourneysView _tourneysPrefab;

        [SerializeField]
        private ProfilePresentsView _presentsPrefab;

        [SerializeField]
        private ProfileBattlesView _battlesPrefab;

        [SerializeField]
        private ProfilePortalsView _portalPrefab;

        [SerializeField]
        private ProfileAchievementsView _achievementsPrefab;

        [SerializeField]
        private ProfileUnitsView _unitsPrefab;

        [SerializeField]
        private ProfileTrophiesView _trophiesPrefab;

        [SerializeField]
        private ProfileTrophiesChunkView _trophiesChunkPrefab;

        [SerializeField]
        private GameObject _applicationIconObject;

        [SerializeField]
        private Image _applicationIcon;

        [SerializeField]
        private RawIconLoader _applicationIconLoader;

        [SerializeField]
        private ScreenshotFlash _flashPrefab;

        /// <summary>
        /// Stays null until the profile response arrives, so IsOurProfileOnOurLocation and Update
        /// treat premium events and frames before that point as having nothing to show.
        /// </summary>
        private ProfileData _data;
        /// <summary>
        /// Index of the last scroll element, which Update uses to hide the arrow. For example, with
        /// presents disabled and no portal best level there are four elements (tourneys, battles,
        /// achievements, units), so this is 3.
        /// </summary>
        private int _lastIndex;
        private int _trophiesIndex = -1;
        /// <summary>
        /// A one-shot callback that OnGetProfile invokes and then clears.
        /// </summary>
        private System.Action _onProfileLoaded;
        /// <summary>
        /// When this is null the profile is a plain view. When it is set, it goes to GetProfile,
        /// the visit command and the character tooltip, and it removes the presents section.
        /// </summary>
        private CopiedLocationChanges _locationChanges;
        /// <summary>
        /// Holds only the views the scroll has actually asked CreateView to build, so screenshot
        /// toggling reaches just those.
        /// </summary>
        private readonly List<ProfileView> _profileViews = new List<ProfileView>();
        /// <summary>
        /// Cleared while a screenshot is prepared so that Update keeps the scroll arrow out of the
        /// capture.
        /// </summary>
        private bool _showArrow = true;

        /// <summary>
        /// The info panel stays hidden and the throbber shown until InitCommonInfo swaps them. Each
        /// subscription here is matched by an unsubscription in OnDestroy.
        /// </summary>
        protected void Awake()
        {
            _commonInfoPanel.SetActive(false);
            _throbber.SetActive(true);

            Main.Instance.Session.PremiumState.PremiumChanged += InitPremiumContent;
            Main.Instance.TimeUpdater.TimeStepPerformed += RefreshPremiumTime;
        }

        /// <summary>
        /// The profile arrives asynchronously through OnGetProfile, so the dialog stays in its
        /// loading state after this returns.
        /// </summary>
        public void Init(int characterId, CopiedLocationChanges locationChanges = null, System.Action onProfileLoaded = null)
        {
            _onProfileLoaded = onProfileLoaded;
            _locationChanges = locationChanges;

            Game.Instance.Location.GetProfile(characterId, _locationChanges, OnGetProfile);

            var configIcon = DeviceUtils.SupportsApplicationIconChange() ? DeviceUtils.GetApplicationIcon() : null;
            // Falls back to "icon1" when the device can't change its icon or reports an empty
            // name. The image is enabled only once loading finishes.
            _applicationIconLoader.Load(_applicationIcon, () => _applicationIcon.enabled = true, !string.IsNullOrEmpty(configIcon) ? configIcon : "icon1");
        }

        private MonoBehaviour CreateView(ProfileView prefab)
        {
            // Each built view receives the whole profile and is registered so
            // SetScreenshotItemsState can reach it.
            var view = Instantiate(prefab);
            view.Init(_data);
            _profileViews.Add(view);
            return view;
        }

        private MonoBehaviour CreateTrophiesChunkView(ProfileTrophiesChunk chunk)
        {
            var view = Instantiate(_trophiesChunkPrefab);
            view.Init(chunk);
            return view;
        }

        private void OnGetProfile(ProfileData data)
        {
            // Unity's overloaded equality makes this true once the dialog has been destroyed, so a
            // late response is ignored.
            if (this == null)
            {
                return;
            }
            _data = data;
            // The elements are handed over as factories rather than built views, and their order
            // here is the order of sections in the scroll.
            var elements = new List<LazyScrollRect.InstantiateAndInitElement>();
            elements.Add(new LazyScrollRect.InstantiateAndInitElement(() => CreateView(_tourneysPrefab)));
            // Presents appear only when the setting allows them and the profile is not a copy with
            // location changes.
            if (GameSettings.EnableProfilePresents && _locationChanges == null)
            {
                elements.Add(new LazyScrollRect.InstantiateAndInitElement(() => CreateView(_presentsPrefab)));
            }
            elements.Add(new LazyScrollRect.InstantiateAndInitElement(() => CreateView(_battlesPrefab)));
            // The portals section appears only if the player has a best portal level.
            if (_data.Portals.HasBestLevel)
            {
                elements.Add(new LazyScrollRect.InstantiateAndInitElement(() => CreateView(_portalPrefab)));
            }
            elements.Add(new LazyScrollRect.InstantiateAndInitElement(() => CreateView(_achievementsPrefab)));
            elements.Add(new LazyScrollRect.InstantiateAndInitElement(() => CreateView(_unitsPrefab)));
            _lastIndex = elements.Count - 1;
            _lazyScroll.SetFactoryMethods(elements);

            InitCommonInfo();
            if (_onProfileLoaded != null)
            {
                _onProfileLoaded();
            }
            // Clearing the callback keeps a second OnGetProfile call from firing it again.
            _onProfileLoaded = null;
        }

        public void ScrollToTrophies()
        {
            if (_trophiesIndex >= 0)
            {
                _lazyScroll.ScrollToIndex(_trophiesIndex);
            }
        }

        private void InitCommonInfo()
        {
            _commonInfoPanel.SetActive(true);
            _characterNameLabel.text = _data.Character.Name;
            _characterLevelLabel.text = StringUtils.FormatInt(_data.Character.Level);

            // Runs here because the premium check needs _data. Before the profile arrives, a
            // PremiumChanged event only hides the block.
            InitPremiumContent();

            var hasClan = _data.ClanInfo != null;
            if (!hasClan)
            {
                // Without a clan, an empty emblem goes into the empty-clan slot and the role label
                // is hidden.
                var clansCloud = Instantiate(_clanEmblemPrefab, _emptyClanEmblemTransform);
                clansCloud.InitEmpty();
                _emptyClanNameLabel.gameObject.SetActive(true);
                _clanNameLabel.gameObject.SetActive(false);
                _clanRoleLabel.gameObject.SetActive(false);
            }
            else
            {
                var clanData = new ClanData(_data.ClanInfo);
                var clanEmblem = Instantiate(_clanEmblemPrefab, _clanEmblemTransform);
                clanEmblem.Init(clanData.Emblem);
                _emptyClanNameLabel.gameObject.SetActive(false);
                _clanNameLabel.gameObject.SetActive(true);
                _clanNameLabel.text = clanData.Name;
                // Characters without a clan member record get the clan's default role. The others
                // get the role that matches their member role.
                var clanRole = !_data.Character.HasClanMember ? clanData.DefaultRole : clanData.GetRole(_data.Character.ClanMember.ClanMemberRole);
                _clanRoleLabel.text = clanRole.LocalizedName;
            }
            _ratingLabel.text = StringUtils.FormatInt(_data.Character.Rating);
            // RatingPlace is nullable, and null hides the whole place panel.
            if (_data.RatingPlace == null)
            {
                _ratingPlacePanel.gameObject.SetActive(false);
            }
            else
            {
                _ratingPlaceLabel.text = Localization.Get("LID.Profile.PlaceInWorld", _data.RatingPlace.Value);
            }
            _powerLabel.text = StringUtils.FormatInt(_data.Battles.Power);
            RefreshButtons();

            _throbber.SetActive(false);
            // Resets the scroll to the first section on every fill.
            _lazyScroll.ScrollToIndex(0);
        }

        private void InitPremiumContent()
        {
            var isProfileCorrect = IsOurProfileOnOurLocation();
            // The block is shown or hidden on every call, so it also hides again if the condition
            // stops holding.
            _premiumContent.gameObject.SetActive(isProfileCorrect);
            if (!isProfileCorrect)
            {
                return;
            }

            var isPremiumActive = Main.Instance.Session.PremiumState.IsPremiumActive();
            _buyPremiumButton.gameObject.SetActive(!isPremiumActive);
            _activePremiumInfo.gameObject.SetActive(isPremiumActive);

            RefreshPremiumTime();
            // The level badge sprite follows the premium state.
            _lvlImage.sprite = !isPremiumActive ? _withoutPremiumLvlSprite : _activrPremiumLvlSprite;
        }

        /// <summary>
        /// Runs on every time step. While premium is active it shows the remaining time, for
        /// example end 1000 and server time 940 give 60 seconds to format. Once premium has ended
        /// it switches to the buy state without waiting for PremiumChanged.
        /// </summary>
        private void RefreshPremiumTime()
        {
            if (!IsOurProfileOnOurLocation())
            {
                return;
            }

            var premiumState = Main.Instance.Session.PremiumState;
            var isPremiumActive = premiumState.IsPremiumActive();
            if (isPremiumActive)
            {
                var leftTime = premiumState.EndTimeInSeconds - GameTime.ServerTime;
                _premiumLeftTime.text = DateUtils.FormatSeconds(leftTime);
            }
            else
            {
                _buyPremiumButton.gameObject.SetActive(true);
                _activePremiumInfo.gameObject.SetActive(false);
                _lvlImage.sprite = _withoutPremiumLvlSprite;
            }
        }

        private bool IsOurProfileOnOurLocation()
        {
            return _data != null && _data.Character.Id == Game.Id && Game.IsOurNormalLocation();
        }

        public void OnBuyPremiumButtonClicked()
        {
            var goodEntity = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (goodEntity != null)
            {
                goodEntity.TryPurchase();
            }
            else
            {
                Sh.Utils.Log.Logger.Error("Premium good are not found!");
            }
        }

        public void OnShowPremiumTooltip()
        {
            Main.Instance.GuiManager.ShowTooltip<ProlongPremiumTooltip>(this, _activePremiumInfo.position);
        }
        
        protected void Update()
        {
            // The arrow shows only after data is loaded, while the last section is still
            // off-screen and when no capture is in progress.
            _scrollArrow.gameObject.SetActive(_data != null && !_lazyScroll.IsElementVisible(_lastIndex) && _showArrow);
        }

        public void OnShareClicked()
        {
            StartCoroutine(ShareScreenshot());
        }

        /// <summary>
        /// Shows the loading scene before sending the visit command. A profile opened with location
        /// changes visits with those same changes.
        /// </summary>
        public void OnVisitClicked()
        {
            Main.Instance.SceneController.ShowLoadingScene();
            if (_locationChanges != null)
            {
                VisitPlayerCommand.SendWithChanges(_data.Character.Id, _locationChanges);
            }
            else
            {
                VisitPlayerCommand.Send(_data.Character.Id);
            }
        }

        /// <summary>
        /// The flash is created before the layout changes. Yielding one frame lets the prepared
        /// layout render before the capture. The scroll is restored right after capture, and the
        /// JPG bytes are shared one frame after the flash starts.
        /// </summary>
        private IEnumerator ShareScreenshot()
        {
            var flash = Instantiate(_flashPrefab);
            var oldScrollPosition = PrepareScrollToScreenshot();
            yield return null;
            var screenShot = Screenshotter.CreateScreenRenderTexture();
            RestoreScroll(oldScrollPosition);

            flash.SetScreenshot(screenShot);
            yield return null;
            FacebookManager.ShareScreenshot(screenShot.EncodeToJPG());
        } 

        /// <summary>
        /// Returns the current scroll position so RestoreScroll can put the user back. With the
        /// mask disabled, content outside the viewport also appears in the capture.
        /// </summary>
        private Vector2 PrepareScrollToScreenshot()
        {
            HideButtons();
            _applicationIconObject.SetActive(true);
            var scrollPosition = _lazyScroll.GetPosition();
            _lazyScroll.ScrollToIndex(0);
            _scrollMask.enabled = false;
            _showArrow = false;
            SetScreenshotItemsState(false);
            return scrollPosition;
        }

        private void RestoreScroll(Vector2 scrollPosition)
        {
            // Calls RefreshButtons instead of re-enabling all three buttons, so the normal
            // visibility rules apply again.
            RefreshButtons();
            _applicationIconObject.SetActive(false);
            _lazyScroll.SetPosition(scrollPosition);
            _scrollMask.enabled = true;
            _showArrow = true;
            SetScreenshotItemsState(true);
        }

        private void HideButtons()
        {
            _shareButton.gameObject.SetActive(false);
            _visitButton.gameObject.SetActive(false);
            _closeButton.gameObject.SetActive(false);
        }

        private void RefreshButtons()
        {
            // Visit is hidden when the profile belongs to the current location's owner or to our
            // own session owner. Share is hidden here, and close is always shown.
            var isInThisLocation = _data.Character.Id == Game.Instance.Location.Owner.Id;
            var isOurProfile = _data.Character.Id == Main.Instance.Session.Owner.Id;
            _visitButton.gameObject.SetActive(!isInThisLocation && !isOurProfile);
            _shareButton.gameObject.SetActive(false);
            _closeButton.gameObject.SetActive(true);
        }

        private void SetScreenshotItemsState(bool isActive)
        {
            foreach (var profileView in _profileViews)
            {
                profileView.SetScreenshotItemsState(isActive);
            }
        }

        public override bool ShouldCloseChat()
        {
            return false;
        }

        public void OnCharacterPanelClick()
        {
            // The tooltip opens only when its context offers at least one button.
            var context = CharacterTooltipContext.CreateWithCopyChangesAndType(_data.Character, _locationChanges, CharacterTooltipContext.Type.FakeVisit);
            if (context.HasButtons())
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _profileTooltipPlaceholder.position);
                tooltip.Init(context);
            }
        }

        public void OnClanInfoClick()
        {
            var clanInfo = _data.ClanInfo;
            if (clanInfo == null)
            {
                return;
            }

            // The close callbacks are taken from this dialog and passed both to the clan tooltip
            // and to the dialog that the lambda reopens. That dialog shows the same character
            // without location changes.
            var closeCallbacks = MoveCloseCallbacks();
            var context = CharacterTooltipContext.CreateForClanInfoFromProfile(_data, () =>
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
                dialog.Init(_data.Character.Id, null, null);
                dialog.AddCloseCallback(closeCallbacks);
            }, closeCallbacks);
            if (context.HasButtons())
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _clanInfoTooltipPlaceholder.position);
                tooltip.Init(context);
            }
        }

        public override bool ShouldHidePreviousGui()
        {
            return true;
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        protected void OnDestroy()
        {
            // Without these unsubscriptions the shared premium state and time updater would keep
            // calling into a destroyed dialog.
            Main.Instance.Session.PremiumState.PremiumChanged -= InitPremiumContent;
            Main.Instance.TimeUpdater.TimeStepPerformed -= RefreshPremiumTime;
        }
    }
}
