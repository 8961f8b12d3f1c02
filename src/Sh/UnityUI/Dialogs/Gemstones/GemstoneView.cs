/*
 * Renders one gemstone slot from GemstoneData. Init stores the data and calls RefreshView, which
 * sets the icons, rarity color, level text, experience progress and canvas-group alphas. Callers
 * then adjust the slot with HideBackground, HideLevelBarAndSelectionIcon or SetReceivedBackground.
 * SetReceivedBackground extends the _options that RefreshView set, so it must follow Init. When a
 * drag begins, the drag item's own GemstoneView has its level bar, selection icon and stat view
 * hidden and receives this view's Data.
 */
namespace Sh.UnityUI.Dialogs.Gemstones
{
	using Settings;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityUI.Dialogs.Components;
	using UnityUI.ProgressBars;
	using Utils;

	public class GemstoneView : GemDragItemView
	{
		[SerializeField]
		private CanvasGroup _mainCanvasGroup;
		[SerializeField]
		private CanvasGroup _levelCanvasGroup;
		[SerializeField]
		private CanvasGroup _statValueCanvasGroup;
		[SerializeField]
		private CanvasGroup _iconCanvasGroup;
		[SerializeField]
		private Text _levelText;
		[SerializeField]
		private Text _maxText;
		[SerializeField]
		private Image _background;
		[SerializeField]
		private Image _light;
		[SerializeField]
		private Image _gemstoneIcon;
		[SerializeField]
		private Image _gemstoneBlickIcon;
		[SerializeField]
		private Image _gemstoneStatIcon;
		[SerializeField]
		private Image _gemstoneSelectedIcon;
		[SerializeField]
		private BaseProgressBar _progressBar;
		[SerializeField]
		private GameObject _levelBar;
		[SerializeField]
		private GameObject _statView;
		[SerializeField]
		private Text _statValue;
		[SerializeField]
		private GameObject _statViewDefaultBackground;
		[SerializeField]
		private GameObject _statViewEmptySlotBackground;
		[SerializeField]
		private Image _outline;

		/// <summary>
		/// Background options last applied to _background. RefreshView resets them to the gemstone
		/// factory defaults, and SetReceivedBackground layers framed and emboss settings on top of
		/// them.
		/// </summary>
		private SlotVisualOptions _options;

		public GemstoneData GemstoneData { get; private set; }

		internal override void Init(GemDragItemData data)
		{
			base.Init(data);
			// The cast gives null for data that is not GemstoneData. It is assigned before
			// RefreshView because RefreshView reads it throughout.
			GemstoneData = data as GemstoneData;
			RefreshView();
		}

		private void RefreshView()
		{
			// Runs first so that every query below reads the updated state.
			GemstoneData.RefreshBeforeRender();

			// When true, the slot is drawn dimmed: the light is hidden and the main, stat value
			// and icon groups drop to InactiveStateAlpha.
			var shouldShowStatViewInCharacter = GemstoneData.ShouldRenderTransparent();

			_light.gameObject.SetActive(!shouldShowStatViewInCharacter);
			_outline.gameObject.SetActive(GemstoneData.ShouldShowOutlineAndLevelValue);
			_maxText.gameObject.SetActive(GemstoneData.IsOnMaxExperienceForMaxLevel());

			_levelText.text = StringUtils.FormatInt(GemstoneData.Gemstone.Level.Level);
			_gemstoneIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(GemstoneData.Gemstone.Description.Icon);
			_gemstoneIcon.color = RarityColors.GetColor(GemstoneData.Gemstone.GetRarity());
			_gemstoneBlickIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(GemstoneData.Gemstone.Description.IconBlick);
			_gemstoneStatIcon.sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(GemstoneData.Gemstone.GetStatIcon());

			_options = SlotVisualOptions.GemstoneFactory;
			SlotBackgroundDecorator.Decorate(_background, _options, GemstoneData.Gemstone.GetRarity());

			var experienceForRender = GemstoneData.GetExperienceForRender();
			_progressBar.SetProgress(experienceForRender.CurrentLevelExperienceLimit, experienceForRender.CurrentExperience);

			// The selected icon and the stat view are null-checked, so a prefab may leave them
			// unassigned.
			if (null != _gemstoneSelectedIcon)
			{
				_gemstoneSelectedIcon.gameObject.SetActive(GemstoneData.IsSelected());
			}

			if (null != _statView)
			{
				_statView.SetActive(GemstoneData.NeedShowStatView);
				if (GemstoneData.NeedShowStatView)
				{
					// While the stat view shows, the stat value takes the level bar's place. The
					// level bar is not re-enabled in the other branch.
					_levelBar.SetActive(false);
					_statValue.text = StringUtils.FormatInt(GemstoneData.Gemstone.GetStatParametrValue());
				}
			}

			_mainCanvasGroup.alpha = !shouldShowStatViewInCharacter ? 1f : InactiveStateAlpha;
			_statValueCanvasGroup.alpha = !shouldShowStatViewInCharacter ? 1f : InactiveStateAlpha;
			_iconCanvasGroup.alpha = !shouldShowStatViewInCharacter ? 1f : InactiveStateAlpha;
			// The level group dims only when the slot is dimmed and the outline and level value
			// are not shown. For example, a transparent slot with ShouldShowOutlineAndLevelValue
			// true keeps its level at alpha 1.
			_levelCanvasGroup.alpha = !GemstoneData.ShouldShowOutlineAndLevelValue && shouldShowStatViewInCharacter ? InactiveStateAlpha : 1f;
		}

		public void HideBackground()
		{
			_background.gameObject.SetActive(false);
			_light.gameObject.SetActive(false);
			_statViewDefaultBackground.SetActive(false);
			_statViewEmptySlotBackground.SetActive(true);
		}

		public void HideLevelBarAndSelectionIcon()
		{
			_levelBar.SetActive(false);
			_gemstoneSelectedIcon.gameObject.SetActive(false);
		}

		internal override GemDragItem.GemDragItemType Type()
		{
			return GemDragItem.GemDragItemType.Gemstone;
		}

		internal override bool IsDraggable()
		{
			return GemstoneData.IsDraggable();
		}

		internal override void OnBeginDrag(GemDragItem dragItem)
		{
			base.OnBeginDrag(dragItem);

			// The private _statView of the other instance is reachable because both objects are
			// GemstoneView.
			dragItem.GemstoneView.HideLevelBarAndSelectionIcon();
			dragItem.GemstoneView._statView.SetActive(false);
			
			dragItem.GemstoneView.Data = Data;
		}

		public void SetReceivedBackground(bool addEmbossBorder)
		{
			// Builds on the current _options, so RefreshView must have run first. Repeated calls
			// reapply the same framed and emboss settings.
			_options = _options
				.SetBackResource(SlotBackResource.Framed)
				.SetFlag(SlotFlags.WITH_EMBOSS, true);

			SlotBackgroundDecorator.Decorate(_background, _options, GemstoneData.Gemstone.GetRarity());
		}
	}
}
