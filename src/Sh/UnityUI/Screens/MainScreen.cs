/*
 * Runs the main in-game screen. Awake builds the resource bars, the level bar, a ghost unit that
 * an off-screen camera renders into a texture, and a list of typed context buttons, and on the
 * player's own normal location it subscribes to game and session events. OnDestroy undoes these
 * subscriptions and frees the ghost's render texture and camera. Event handlers update button
 * badges through TrySetCounter, and the current location state turns buttons on and off through
 * EnableButton and DisableButton. Other code calls the public methods to fly resource effects
 * toward or from the resource bars, to show selection labels and to place the switch-to-editor
 * button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh;
using Sh.ABTesting;
using Sh.Defence;
using Sh.LocationState;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.HappinessScaleGrade.Types;
using Sh.Storage;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Sh.UnityUI.Screens.Components;
using Sh.UnityUI.Screens.MainScreenComponents;
using Sh.Units;
using Sh.Utils;
using Sh.Utils.Log;
using Sh.VisualEffects;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Screens
{
	public class MainScreen : BaseScreen
	{
		/// <summary>
		/// Links a ButtonType to its button, an optional badge counter and an icon image that
		/// EnableButton can replace; GetContextButton returns a copy of the first entry with a
		/// matching type.
		/// </summary>
		[Serializable]
		public struct ContextButton
		{
			public ButtonType type;
			public Button button;
			public MainScreenCounter counter;
			public Image customIcon;
		}

		[SerializeField]
		private UnitsOnLocationInfo _unitsOnLocation;

		[SerializeField]
		private WorkersPanel _workers;

		[SerializeField]
		private Text selectionLabel;

		[SerializeField]
		private ContextButtonsHolder _contextButtonsHolder;

		[SerializeField]
		private List<ContextButton> contextButtons;

		[SerializeField]
		private ResourceCollectEffect resourceEffectPrefab;

		[SerializeField]
		private LevelBar _levelBarPrefab;

		[SerializeField]
		private RectTransform _levelBarContainer;

		[SerializeField]
		private RawImage _ghostUnitImage;

		[SerializeField]
		private GameObject _ratingTextHolder;

		[SerializeField]
		private Text _ratingText;

		[SerializeField]
		private SwitchToEditorUI _switchToEditorUIPrefab;

		[SerializeField]
		private QueuedObjectsObserver _queuedObjectsObserver;

		[SerializeField]
		private RectTransform _clanActionEmblemContainer;

		[SerializeField]
		private Transform _resourcesParent;

		[SerializeField]
		private ClanEmblemView _clanEmblemPrefab;

		[SerializeField]
		private RunningLine _superEventsLine;

		private SwitchToEditorUI _switchToEditorButton;

		private Unit _ghostUnit;

		private Camera _ghostUnitCamera;

		/// <summary>
		/// The equipment list last applied to the ghost unit; it is compared by reference, so a new
		/// list instance from Happiness means the skin must be rebuilt.
		/// </summary>
		private IList<Sh.Settings.HappinessScaleGrade.Types.EquipmentInfo> _lastKnownGhostEquipments;

		private ClanEmblemView _clanActionEmblem;

		private FullScreenResources _resourceProgressBars;

		private LevelBar _levelBar;

		/// <summary>
		/// Null means the ghost has never been dressed; otherwise only a different list instance
		/// counts as a change, and edits made inside the same list are not detected.
		/// </summary>
		private bool IsGhostChanged()
		{
			return _lastKnownGhostEquipments == null || !object.ReferenceEquals(_lastKnownGhostEquipments, Game.Instance.Location.Happiness.GetCurrentDefaultEquipments());
		}

		private void RefreshGhost()
		{
			// Clearing the default equipment container before adding each item keeps the ghost
			// from keeping items of an earlier grade; RefreshSkin then redraws the ghost with the
			// new items.
			if (IsGhostChanged())
			{
				_lastKnownGhostEquipments = Game.Instance.Location.Happiness.GetCurrentDefaultEquipments();
				_ghostUnit.GetDefaultEquipmentContainer().Clear();
				foreach (Sh.Settings.HappinessScaleGrade.Types.EquipmentInfo currentDefaultEquipment in Game.Instance.Location.Happiness.GetCurrentDefaultEquipments())
				{
					_ghostUnit.GetDefaultEquipmentContainer().Add(currentDefaultEquipment.EquipmentId, currentDefaultEquipment.TierId);
				}
				_ghostUnit.VisualController.RefreshSkin();
			}
		}

		protected void Awake()
		{
			_queuedObjectsObserver.Init();
			Main.Instance.GuiManager.AddChatTo(base.transform);
			// The chat button joins the serialized list before the disable loop, so it starts
			// hidden and without listeners like every other context button.
			contextButtons.Add(Main.Instance.GuiManager.CreateChatContextButton());
			selectionLabel.gameObject.SetActive(value: false);
			foreach (ContextButton contextButton in contextButtons)
			{
				DisableButton(contextButton.type);
			}
			_resourceProgressBars = Main.Instance.AddResourceProgressBarsTo(_resourcesParent, Game.Instance.Location.OurResources, ShouldHaveHorizontalScreenSafeFields());
			_resourceProgressBars.SetShowInVisitNeeded(show: false);
			_resourceProgressBars.SetAnimateProgressOnStart(animate: true);
			_levelBar = UnityEngine.Object.Instantiate(_levelBarPrefab);
			_levelBar.Init(OnProfileClick, LevelBar.LevelBarType.Main);
			_levelBar.transform.SetParent(_levelBarContainer, worldPositionStays: false);
			// Counters and refresh hooks are only wired on the player's own normal location;
			// several handlers are called once right away so their badges show current values
			// before any event fires.
			if (Game.IsOurNormalLocation())
			{
				Main.Instance.Session.Offers.OfferChanged.Add(OnOffersChanged);
				ShopManager.NewGoods.ChangedEvent.Add(OnShopGoodsCountChanged);
				Game.Instance.Location.Quests.ChangedEvent.Add(OnQuestsCountChanged);
				Game.Instance.Location.News.ChangedEvent.Add(OnNewsCountChanged);
				OnNewsCountChanged();
				Main.Instance.Session.Achievements.ChangedEvent.Add(OnAchievementsCountChanged);
				OnAchievementsCountChanged();
				Game.Instance.Location.Storage.OnItemsChanged.Add(OnStorageCountChanged);
				AttackLogCommand.NewDefends.OnNewDefends += OnDefendsCountChanged;
				AttackLogDialog.Opened += OnAttackLogOpened;
				OnDefendsCountChanged();
				FacebookManager.LoggedInEvent += FacebookLoggedInStateChanged;
				Main.Instance.Session.GiftsManager.OnReceivedGiftsCountChanged += OnGiftsCountChanged;
				OnGiftsCountChanged();
				Game.Instance.Location.StateManager.OnStateChanged += OnStateChanged;
				Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged += RefreshClanInfo;
				Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan += RefreshClanInfo;
				Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged += TryRefreshMainButtons;
				Main.Instance.Session.Achievements.ChangedEvent.Add(TryRefreshMainButtons);
				Main.Instance.Session.Presents.OnPresentsChanged += OnPresentsChanged;
				SupportDelegate.TicketResponse += OnSupportTicketResponse;
				OnSupportTicketResponse();
			}
			// The order matters: the camera is placed relative to the ghost's position, and the
			// texture is made by rendering through that camera.
			_ghostUnit = CreateGhostUnit();
			_ghostUnitCamera = CreateGhostUnitCamera();
			_ghostUnitImage.texture = CreateGhostUnitTexture();
			// The rating label is always filled, but its holder is only shown when the PvP buttons
			// A/B flag is on.
			_ratingText.text = StringUtils.FormatInt(Game.Instance.Location.Owner.Rating);
			_ratingTextHolder.SetActive(Main.Instance.Session.ABTesting.IsPvpButtonsEnabled());
			_workers.Refresh();
		}

		public void ForceUpdateResources()
		{
			if (_resourceProgressBars != null)
			{
				_resourceProgressBars.ForceUpdateResources();
			}
		}

		private void OnOffersChanged()
		{
			TryRefreshMainButtons();
		}

		/// <summary>
		/// The emblem view is created once and then reused, so later clan events only call Init
		/// again. A player outside a clan gets a fixed default emblem built from constant values.
		/// </summary>
		private void RefreshClanInfo()
		{
			bool isInClan = Main.Instance.Session.ClanManager.IsPlayerInClan();
			if (_clanActionEmblem == null)
			{
				_clanActionEmblem = UnityEngine.Object.Instantiate(_clanEmblemPrefab);
				_clanActionEmblem.transform.SetParent(_clanActionEmblemContainer, worldPositionStays: false);
			}
			if (isInClan)
			{
				_clanActionEmblem.Init(Main.Instance.Session.ClanManager.GetPlayerClan().Emblem);
			}
			else
			{
				_clanActionEmblem.Init(new ClanInfo.Types.ClanEmblem(1, 3, 11, 102));
			}
		}

		private void OnNewsCountChanged()
		{
			TrySetCounter(ButtonType.News, Game.Instance.Location.News.GetNonReadNewsCount());
		}

		/// <summary>
		/// The location unsubscriptions are guarded because Game.Instance may already be gone when
		/// the screen is destroyed; the session and static events are removed unconditionally.
		/// </summary>
		protected void OnDestroy()
		{
			_queuedObjectsObserver.Dispose();
			Logger.Log("MainScreen.OnDestroy");
			ShopManager.NewGoods.ChangedEvent.Remove(OnShopGoodsCountChanged);
			if (Game.Instance != null)
			{
				Game.Instance.Location.Quests.ChangedEvent.Remove(OnQuestsCountChanged);
				Game.Instance.Location.News.ChangedEvent.Remove(OnNewsCountChanged);
				Game.Instance.Location.Storage.OnItemsChanged.Remove(OnStorageCountChanged);
				Game.Instance.Location.StateManager.OnStateChanged -= OnStateChanged;
			}
			Main.Instance.Session.Achievements.ChangedEvent.Remove(OnAchievementsCountChanged);
			AttackLogCommand.NewDefends.OnNewDefends -= OnDefendsCountChanged;
			AttackLogDialog.Opened -= OnAttackLogOpened;
			Main.Instance.Session.GiftsManager.OnReceivedGiftsCountChanged -= OnGiftsCountChanged;
			FacebookManager.LoggedInEvent -= FacebookLoggedInStateChanged;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= RefreshClanInfo;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= RefreshClanInfo;
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= TryRefreshMainButtons;
			Main.Instance.Session.Achievements.ChangedEvent.Remove(TryRefreshMainButtons);
			Main.Instance.Session.Presents.OnPresentsChanged -= OnPresentsChanged;
			Main.Instance.Session.Offers.OfferChanged.Remove(OnOffersChanged);
			SupportDelegate.TicketResponse -= OnSupportTicketResponse;
			// The temporary render texture has to be released before the camera is destroyed,
			// because ReleaseRenderTexture reaches the texture through the camera.
			ReleaseRenderTexture();
			foreach (ContextButton contextButton in contextButtons)
			{
				contextButton.button.onClick.RemoveAllListeners();
			}
			if (_ghostUnitCamera != null)
			{
				UnityEngine.Object.Destroy(_ghostUnitCamera.gameObject);
				_ghostUnitCamera = null;
			}
		}

		public void SetResourcesVisible(bool visible)
		{
			_resourceProgressBars.SetVisible(visible);
		}

		public void RefreshWorkers()
		{
			_workers.Refresh();
		}

		/// <summary>
		/// Only states derived from MainStateBase own main buttons, so the call does nothing while
		/// another location state is active.
		/// </summary>
		public void TryRefreshMainButtons()
		{
			if (Game.Instance.Location.StateManager.GetState() is MainStateBase mainStateBase)
			{
				mainStateBase.RefreshMainButtons();
			}
		}

		/// <summary>
		/// NameToLayer gives a layer index rather than a bit mask; that index is right for
		/// GameObject.layer, while the camera's culling mask is built separately with GetMask.
		/// </summary>
		private LayerMask GetPortraitLayerMask()
		{
			return LayerMask.NameToLayer("Portraits");
		}

		/// <summary>
		/// The ghost is a plain male unit with no equipment, placed at the spawn out point, scaled
		/// 1.5 on x and y, facing left and playing the head idle animation; RefreshGhost dresses it
		/// later.
		/// </summary>
		private Unit CreateGhostUnit()
		{
			GameObject gameObject = new GameObject();
			gameObject.name = "Unit (ghost)";
			gameObject.layer = GetPortraitLayerMask();
			Unit unit = gameObject.AddComponent<Unit>();
			unit.Sex = Sh.Settings.Sex.MALE;
			unit.transform.position = SpawnSystem.GetOutPoint();
			unit.transform.localScale = new Vector3(1.5f, 1.5f);
			Sh.Animations.SkeletonAnimationComponent skeletonAnimation = unit.SkeletonAnimation;
			skeletonAnimation.SetDirection(Sh.Animations.AnimationDirection.LEFT);
			skeletonAnimation.SetAnimation(Sh.Animations.AnimationData.IDLE_HEAD);
			unit.VisualController.RefreshSkin();
			return unit;
		}

		/// <summary>
		/// The camera sits 0.2 to the right of the ghost and 3.98 above it, at z -10, so it looks
		/// at the ghost's head. Orthographic size 1 frames two world units vertically, and the
		/// culling mask limits it to the Portraits layer.
		/// </summary>
		private Camera CreateGhostUnitCamera()
		{
			GameObject obj = new GameObject("Ghost protraits Camera");
			Transform transform = obj.transform;
			float x = _ghostUnit.transform.position.x + 0.2f;
			transform.position = new Vector3(x, _ghostUnit.transform.position.y + 3.98f, -10f);
			obj.layer = GetPortraitLayerMask();
			Camera camera = obj.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 1f;
			camera.clearFlags = CameraClearFlags.SolidColor;
			camera.cullingMask = LayerMask.GetMask("Portraits");
			camera.enabled = true;
			camera.targetTexture = null;
			return camera;
		}

		/// <summary>
		/// The texture came from GetTemporary, so it is returned to Unity's pool instead of being
		/// destroyed, and clearing targetTexture stops the camera from drawing into a released
		/// texture.
		/// </summary>
		private void ReleaseRenderTexture()
		{
			if (_ghostUnitCamera != null && _ghostUnitCamera.targetTexture != null)
			{
				RenderTexture.ReleaseTemporary(_ghostUnitCamera.targetTexture);
				_ghostUnitCamera.targetTexture = null;
			}
		}

		/// <summary>
		/// One immediate Render fills the 256x256 texture at once; because the camera then stays
		/// enabled with this target texture, Unity keeps redrawing it every frame, so skin
		/// refreshes appear on the RawImage.
		/// </summary>
		private Texture CreateGhostUnitTexture()
		{
			ReleaseRenderTexture();
			_ghostUnitCamera.clearFlags = CameraClearFlags.SolidColor;
			RenderTexture temporary = RenderTexture.GetTemporary(256, 256);
			_ghostUnitCamera.targetTexture = temporary;
			_ghostUnitCamera.Render();
			_ghostUnitCamera.enabled = true;
			_ghostUnitCamera.orthographicSize = 1f;
			return _ghostUnitCamera.targetTexture;
		}

		private void OnSupportTicketResponse()
		{
			// Support replies are a yes/no badge: one or more replied tickets shows 1, otherwise
			// 0.
			TrySetCounter(ButtonType.Settings, SupportDelegate.HasRepliedTickets ? 1 : 0);
		}

		private void OnShopGoodsCountChanged()
		{
			TrySetCounter(ButtonType.Shop, ShopManager.NewGoods.CountTotal());
		}

		private void OnQuestsCountChanged()
		{
			TrySetCounter(ButtonType.Quests, Game.Instance.Location.Quests.GetCountQuestsWithAvailableReward());
		}

		private void OnAchievementsCountChanged()
		{
			TrySetCounter(ButtonType.Achievements, Main.Instance.Session.Achievements.GetCountAvailableRewards());
		}

		private void OnStorageCountChanged()
		{
			// The storage badge counts items, not chests: two chests holding 2 and 3 give a badge
			// of 5.
			TrySetCounter(ButtonType.Storage, Game.Instance.Location.Storage.Chests.Sum((StoredChest chest) => chest.Count));
		}

		private void OnAttackLogOpened()
		{
			// Opening the attack log clears its badge straight away, before NewDefends reports a
			// new count.
			TrySetCounter(ButtonType.AttackLog, 0);
		}

		private void OnDefendsCountChanged()
		{
			TrySetCounter(ButtonType.AttackLog, AttackLogCommand.NewDefends.NewDefendsCount);
		}

		private void FacebookLoggedInStateChanged(bool fromUserAction)
		{
			OnGiftsCountChanged();
		}

		private void OnGiftsCountChanged()
		{
			// Received gifts only show on the Rating button while logged in to Facebook; when
			// logged out the badge is 0 whatever the gift count is.
			TrySetCounter(ButtonType.Rating, (!FacebookManager.IsLoggedIn()) ? 0 : Main.Instance.Session.GiftsManager.ReceivedGifts.Count);
		}

		private void TrySetCounter(ButtonType buttonType, int count)
		{
			// A missing button has already been logged by GetContextButton; a button with no
			// counter is skipped silently. The null check on counter uses Unity's equality, so a
			// destroyed counter is also skipped.
			if (GetContextButton(buttonType) is ContextButton value && !(value.counter == null))
			{
				value.counter.SetCount(count);
			}
		}

		/// <summary>
		/// RefreshGhost only rebuilds the skin when the happiness grade's equipment list has
		/// changed, so calling this often costs little.
		/// </summary>
		public void UpdateStatsViews()
		{
			_unitsOnLocation.Refresh();
			_levelBar.UpdateLevel();
			RefreshGhost();
		}

		/// <summary>
		/// Only an added present (flag true) can trigger the level bar's new-present display;
		/// removals are ignored here.
		/// </summary>
		private void OnPresentsChanged(int id, bool addedOrRemoved)
		{
			if (addedOrRemoved)
			{
				_levelBar.TryShowNewPresent();
			}
		}

		private void OnStateChanged(ILocationState state)
		{
			if (state.ContainsContextButtons())
			{
				_contextButtonsHolder.Show();
			}
			else
			{
				_contextButtonsHolder.Hide();
			}
		}

		/// <summary>
		/// Only Achievements and AttackLog are gated by A/B flags; all other button types are never
		/// blocked here.
		/// </summary>
		private static bool IsDisabledByAbTest(ButtonType buttonType)
		{
			ABTestingManager aBTesting = Main.Instance.Session.ABTesting;
			switch (buttonType)
			{
			case ButtonType.Achievements:
				return !aBTesting.IsAchievementsButtonEnabled();
			case ButtonType.AttackLog:
				return !aBTesting.IsPvpButtonsEnabled();
			default:
				return false;
			}
		}

		/// <summary>
		/// Listeners are added, not replaced, so a button enabled twice without DisableButton in
		/// between runs each action twice. Each action is copied into a loop-local variable so
		/// every listener calls its own delegate. The tutorial can still keep an enabled button
		/// hidden.
		/// </summary>
		public void EnableButton(ButtonType buttonType, IList<Action> clickDelegates, Sprite customSprite = null)
		{
			if (!(GetContextButton(buttonType) is ContextButton value) || IsDisabledByAbTest(buttonType))
			{
				return;
			}
			for (int i = 0; i < clickDelegates.Count; i++)
			{
				Action action = clickDelegates[i];
				value.button.onClick.AddListener(delegate
				{
					action();
				});
			}
			value.button.gameObject.SetActive(Main.Instance.Session.Tutorial.IsButtonActive(buttonType));
			if (customSprite != null)
			{
				value.customIcon.sprite = customSprite;
				value.customIcon.SetNativeSize();
			}
		}

		public void SetCost(ButtonType buttonType, ResourceType resourceType, int value)
		{
			// Nothing happens unless the button has a PriceView somewhere in its children; the
			// last Init argument is true for every resource except diamonds.
			if (GetContextButton(buttonType) is ContextButton contextButton && contextButton.button.GetComponentInChildren<PriceView>() is PriceView priceView)
			{
				priceView.Init(resourceType, value, resourceType != ResourceType.DIAMOND);
			}
		}

		public void DisableButton(ButtonType buttonType)
		{
			ContextButton? contextButton = GetContextButton(buttonType);
			if (!contextButton.HasValue)
			{
				return;
			}
			ContextButton value = contextButton.Value;
			// A missing button or onClick is logged and the entry is left untouched instead of
			// throwing, so the disable loop in Awake carries on with the rest of the buttons.
			if (value.button == null || value.button.gameObject == null)
			{
				Logger.ErrorFormat("MainScreen.DisableButton button is null ({0})", value.button != null ? "gameobject" : "button");
			}
			else if (value.button.onClick == null)
			{
				Logger.ErrorFormat("MainScreen.DisableButton button onClick is null");
			}
			else
			{
				value.button.onClick.RemoveAllListeners();
				value.button.gameObject.SetActive(value: false);
			}
		}

		public void AddContextButton(MainScreenContextButton contextButton)
		{
			_contextButtonsHolder.AddCustomContextButton(contextButton);
		}

		public void ClearContextButtons()
		{
			_contextButtonsHolder.ClearCustomContextButtons();
		}

		public void SetUnitOnLocationInfoVisible(bool visible)
		{
			_unitsOnLocation.gameObject.SetActive(visible);
		}

		public ResourceProgressBar GetProgressBar(ResourceType type)
		{
			return _resourceProgressBars.GetProgressBar(type);
		}

		/// <summary>
		/// With no resource type the effect targets the centre of the units-on-location particle
		/// anchor. Corners 0 and 2 are the bottom-left and top-right, so corners (0,0) and (4,2)
		/// give a centre of (2,1).
		/// </summary>
		private Vector3 GetResourcePosition(ResourceType? type)
		{
			if (type.HasValue)
			{
				return _resourceProgressBars.GetResourceIconPosition(type.Value);
			}
			RectTransform particlePosition = _unitsOnLocation.GetParticlePosition();
			Vector3[] array = new Vector3[4];
			particlePosition.GetWorldCorners(array);
			Rect rect = new Rect(array[0], array[2] - array[0]);
			return rect.center;
		}

		public void PlayEffectWithSprite(Vector2 from, Vector2 to, Sprite sprite, GameObject parentGui, Color spriteColor)
		{
			// No effect is spawned while the editor is active or the screen is inactive; the
			// editor flag is checked twice in the condition.
			if (!Game.Instance.Location.Editor.IsActive && base.gameObject.activeSelf && !Game.Instance.Location.Editor.IsActive)
			{
				// The effect is reset to local zero position, unit scale and no rotation under its
				// new parent, so only the from and to points decide where it moves.
				ResourceCollectEffect resourceCollectEffect = UnityEngine.Object.Instantiate(resourceEffectPrefab);
				resourceCollectEffect.gameObject.SetActive(value: true);
				if (parentGui != null)
				{
					resourceCollectEffect.transform.SetParent(parentGui.transform);
					resourceCollectEffect.transform.SetAsLastSibling();
				}
				else
				{
					resourceCollectEffect.transform.SetParent(base.transform);
				}
				resourceCollectEffect.transform.localPosition = Vector3.zero;
				resourceCollectEffect.transform.localScale = Vector3.one;
				resourceCollectEffect.transform.localRotation = Quaternion.identity;
				resourceCollectEffect.SetPointsWithCustomSprite(sprite, spriteColor, from, to);
			}
		}

		public void PlayResourceCollectEffect(ResourceType? resourceType, Vector2 startPos, int count, GameObject parentGui)
		{
			// The effect is handed to the matching progress bar only when the resource type is
			// known, because GetProgressBar needs a type.
			ResourceCollectEffect resourceCollectEffect = PlayResourceEffect(resourceType, startPos, GetResourcePosition(resourceType), null, count, parentGui);
			if (resourceCollectEffect != null && resourceType.HasValue)
			{
				_resourceProgressBars.SetCollectEffect(resourceType.Value, resourceCollectEffect);
			}
		}

		public void PlayResourceSpendEffect(ResourceType? resourceType, GameObject consumer, int count, GameObject parentGui)
		{
			// The effect starts at the resource icon and flies to the consumer object;
			// Vector2.zero is only used as the end point when the consumer is null.
			PlayResourceEffect(resourceType, GetResourcePosition(resourceType), Vector2.zero, consumer, count, parentGui);
		}

		private ResourceCollectEffect PlayResourceEffect(ResourceType? resourceType, Vector2 startPos, Vector2 endPos, GameObject endObject, int count, GameObject parentGui)
		{
			// Returns null when suppressed, which is why PlayResourceCollectEffect checks the
			// result before using it.
			if (Game.Instance.Location.Editor.IsActive || !base.gameObject.activeSelf)
			{
				return null;
			}
			ResourceCollectEffect effect = UnityEngine.Object.Instantiate(resourceEffectPrefab);
			effect.gameObject.SetActive(value: true);
			if (parentGui != null)
			{
				effect.transform.SetParent(parentGui.transform);
				// Moving the effect to the last sibling is put off until the end of the frame,
				// presumably so it still ends up above siblings added later in the same frame.
				StartCoroutine(WaitForNextFrame(delegate
				{
					effect.transform.SetAsLastSibling();
				}));
			}
			else
			{
				effect.transform.SetParent(base.transform);
			}
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localScale = Vector3.one;
			effect.transform.localRotation = Quaternion.identity;
			// A null end object selects the fixed-point SetPoints overload; otherwise the effect
			// follows the given object.
			if (endObject == null)
			{
				effect.SetPoints(count, resourceType, startPos, endPos);
			}
			else
			{
				effect.SetPoints(count, resourceType, startPos, endObject);
			}
			return effect;
		}

		public void ShowUnitInfo(Unit unit)
		{
			selectionLabel.text = unit.UnitName;
			selectionLabel.gameObject.SetActive(value: true);
		}

		public void HideUnitInfo()
		{
			selectionLabel.text = string.Empty;
			selectionLabel.gameObject.SetActive(value: false);
		}

		public void ShowRoomInfo(RoomBase room)
		{
			string text = room.Room.Name;
			// A broken room shows only its localized name; a working room uses the additional-info
			// template filled with the localized name and its display grade.
			selectionLabel.text = (!room.IsBroken() ? Localization.Get("LID.Selection.Room.AdditionalInfo", Localization.Get(text), room.GradeToDisplay.ToString()) : Localization.Get(text));
			selectionLabel.gameObject.SetActive(value: true);
		}

		public void HideRoomInfo()
		{
			selectionLabel.gameObject.SetActive(value: false);
		}

		public void OnDiamondsClick()
		{
			Game.Instance.Location.SetState(new MainStateShop(CategoryType.DIAMOND_CATEGORY));
		}

		public void OnProfileClick()
		{
			ProfileDialog profileDialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
			profileDialog.Init(Game.Id, null, null);
		}

		/// <summary>
		/// Back first closes an open chat; only when no chat is showing does it go to the exit-game
		/// handling.
		/// </summary>
		public override void HandleBack()
		{
			if (Main.Instance.GuiManager.IsChatShowNow())
			{
				Main.Instance.GuiManager.HideChat();
			}
			else
			{
				Main.Instance.GuiManager.HandleBackAsExitGame();
			}
		}

		public override bool ShouldBeCached()
		{
			return true;
		}

		/// <summary>
		/// Returns the first entry with a matching type, so duplicate types behave as one. The
		/// result is a struct copy, and a missing type logs an error and returns null.
		/// </summary>
		public ContextButton? GetContextButton(ButtonType type)
		{
			foreach (ContextButton contextButton in contextButtons)
			{
				if (contextButton.type == type)
				{
					return contextButton;
				}
			}
			Logger.Error("no button for " + type);
			return null;
		}

		/// <summary>
		/// The button is created once on the main canvas and reused. It is placed at the given
		/// world position, then raised 300 units, or lowered 300 if its top would pass the canvas's
		/// top half-height, and its x is clamped inside the canvas. Local coordinates assume the
		/// canvas centre as origin.
		/// </summary>
		public void ShowSwitchToEditorButton(float fullTime, Vector2 position)
		{
			RectTransform canvasRect = UIUtils.MainCanvas.transform as RectTransform;
			if (_switchToEditorButton == null)
			{
				_switchToEditorButton = UnityEngine.Object.Instantiate(_switchToEditorUIPrefab);
				_switchToEditorButton.transform.SetParent(canvasRect, worldPositionStays: false);
			}
			_switchToEditorButton.gameObject.SetActive(value: true);
			RectTransform buttonRect = _switchToEditorButton.transform as RectTransform;
			_switchToEditorButton.Init(fullTime);
			_switchToEditorButton.transform.position = position;
			Vector2 a = _switchToEditorButton.transform.localPosition;
			Vector2 b = new Vector2(0f, 300f);
			if (canvasRect.sizeDelta.y / 2f < a.y + b.y + buttonRect.sizeDelta.y / 2f)
			{
				b = new Vector2(0f, -300f);
			}
			// Example: a canvas 1000 wide and a button 200 wide, at x 450, gives a right edge of
			// 550 beyond 500, so x is clamped to 400.
			if (canvasRect.sizeDelta.x / 2f < a.x + buttonRect.sizeDelta.x / 2f)
			{
				a = new Vector2(canvasRect.sizeDelta.x / 2f - buttonRect.sizeDelta.x / 2f, a.y);
			}
			if (0f - canvasRect.sizeDelta.x / 2f > a.x - buttonRect.sizeDelta.x / 2f)
			{
				a = new Vector2(0f - canvasRect.sizeDelta.x / 2f + buttonRect.sizeDelta.x / 2f, a.y);
			}
			buttonRect.localPosition = a + b;
		}

		public void HideSwitchToEditorButton()
		{
			if (_switchToEditorButton != null)
			{
				_switchToEditorButton.gameObject.SetActive(value: false);
			}
		}

		public void SetSuperEvent(string text)
		{
			_superEventsLine.Init(text);
			_superEventsLine.gameObject.SetActive(value: true);
		}

		/// <summary>
		/// The callback runs after rendering of the current frame finishes; SafeInvoke is used in
		/// place of a direct call.
		/// </summary>
		private IEnumerator WaitForNextFrame(Action callback)
		{
			yield return new WaitForEndOfFrame();
			callback.SafeInvoke();
		}
	}
}
