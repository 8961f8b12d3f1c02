/*
 * Dialog showing details for one gem item. Init picks the info view prefab by the data's type
 * (gemstone, dust or scroll), instantiates it under the main content, initializes it, and hides
 * the buttons holder, the clan reward area and the custom content area. Callers then add action
 * buttons, custom content or clan reward content, and each of these reveals its area. An action
 * button runs its callback and then hides the dialog. Share handling is delegated to the current
 * view.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ItemInfo
{
	using System;
	using Settings;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityUI.Dialogs;
	using UnityUI.Dialogs.ShareToChat;
	using UnityUI.GuiSystem;

	public class GemItemInfoDialog : BaseDialog, IDistributeClanRewardInfoDialog, IDialogWithBottomContent
	{
		[SerializeField]
		private Transform _mainContentParent;
		[SerializeField]
		private Button _useButton;
		[SerializeField]
		private Button _disenchantButton;
		[SerializeField]
		private Button _removeButton;
		[SerializeField]
		private Button _extractButton;
		[SerializeField]
		private PriceView _extractPrice;
		[SerializeField]
		private GemItemInfoView _gemstonInfoView;
		[SerializeField]
		private GemItemInfoView _gemDustInfoView;
		[SerializeField]
		private GemItemInfoView _gemScrollInfoView;
		[SerializeField]
		private GameObject _shareToChatButton;
		[SerializeField]
		private GameObject _buttonsHolder;

		[SerializeField]
		private DistributeClanRewardInfoContent _distributeClanRewardContentPrefab;

		[SerializeField]
		private RectTransform _distributeClanRewardParent;

		[SerializeField]
		private RectTransform _customContentHolder;

		/// <summary>
		/// The instantiated info view. It stays null when Init receives an unsupported data type.
		/// </summary>
		private GemItemInfoView _currentView;

		/// <summary>
		/// Once DisableShareButton clears this flag, OnShareClicked does nothing even if the button
		/// object is activated again.
		/// </summary>
		private bool _tryShareButtonEnable = true;
		private ShareToChatDialogButtons _buttonsType;

		protected void Awake()
		{
			// Through the GUI manager, hides any GemItemInfoDialog that is already active when
			// this one awakes.
			Main.Instance.GuiManager.TryPerformActionOnActiveDialog<GemItemInfoDialog>((dialog) => dialog.Hide(false));
		}

		public void Init(GemDragItemData data, ShareToChatDialogButtons buttonsType = ShareToChatDialogButtons.All)
		{
			_buttonsType = buttonsType;
			var gemItemInfoView = GemInfoViewPrefab(data);

			// For unsupported data, Init returns before any content is created and the share
			// button and content areas keep their prefab state.
			if (null == gemItemInfoView)
			{
				return;
			}

			_currentView = Instantiate(gemItemInfoView);
			_currentView.transform.SetParent(_mainContentParent, false);

			_currentView.Init(data);
			_shareToChatButton.SetActive(_currentView.IsShareToChatButtonVisible());

			_distributeClanRewardParent.gameObject.SetActive(false);
			_customContentHolder.gameObject.SetActive(false);

			// The buttons holder stays hidden until a button or custom content is added.
			DisableButtonsContainer();
		}

		public void HideShareToChatButton()
		{
			_shareToChatButton.gameObject.SetActive(false);
		}

		public void DisableShareButton()
		{
			_tryShareButtonEnable = false;
			_shareToChatButton.SetActive(false);
		}

		private void DisableButtonsContainer()
		{
			_buttonsHolder.SetActive(false);
		}

		private void EnableButtonsContainer()
		{
			_buttonsHolder.SetActive(true);
		}

		public void ShowOnCenter()
		{
			transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		}

		private void SetActiveButton(Button button, Action callback)
		{
			EnableButtonsContainer();
			button.gameObject.SetActive(true);
			// AddListener accumulates, so adding the same button twice makes its callback run
			// twice per click.
			button.onClick.AddListener(() =>
			{
				callback.Invoke();
				Hide(false);
			});
		}

		public void AddUseButton(Action callback)
		{
			SetActiveButton(_useButton, callback);
		}

		public void AddDisenchantButton(Action callback)
		{
			SetActiveButton(_disenchantButton, callback);
		}

		public void AddRemoveButton(Action callback)
		{
			SetActiveButton(_removeButton, callback);
		}

		public void AddExtractButton(Action callback, Settings.Resources extractPrice)
		{
			SetActiveButton(_extractButton, callback);
			// Only the first resource of the price is displayed.
			_extractPrice.Init(extractPrice.ValuesList[0].Type, extractPrice.ValuesList[0].Value);
		}

		public void SetCustomContent(Transform content)
		{
			_customContentHolder.gameObject.SetActive(true);
			content.SetParent(_customContentHolder, false);

			EnableButtonsContainer();
		}

		/// <summary>
		/// Maps the data's runtime type to one of the three serialized view prefabs, returning null
		/// for any other type.
		/// </summary>
		private GemItemInfoView GemInfoViewPrefab(GemDragItemData data)
		{
			if (data is GemstoneData)
			{
				return _gemstonInfoView;
			}

			if (data is GemDustData)
			{
				return _gemDustInfoView;
			}

			if (data is GemScrollData)
			{
				return _gemScrollInfoView;
			}

			return null;
		}

		public void OnShareClicked()
		{
			// Visibility is re-checked at click time rather than relying on the button's state.
			if (_tryShareButtonEnable && _currentView != null && _currentView.IsShareToChatButtonVisible())
			{
				_currentView.HandleShareToChat(_buttonsType);
			}
		}

		public DistributeClanRewardInfoContent CreateDistributeClanRewardContent()
		{
			_distributeClanRewardParent.gameObject.SetActive(true);
			return Instantiate(_distributeClanRewardContentPrefab, _distributeClanRewardParent, false);
		}

		public void HideAfterDistribute()
		{
			Hide(true);
		}
	}
}
