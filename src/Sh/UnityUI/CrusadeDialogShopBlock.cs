/*
 * Shows the player's crusade coin balance and the open/close shop buttons, and loads the NPC icon.
 * Awake starts the icon load and subscribes to resource changes, so each change re-reads the coin
 * count. OnDestroy unsubscribes only while a location still exists. Init stores the callbacks the
 * owning dialog supplies, and the button handlers call them directly, so Init must run before any
 * click.
 */
using System;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Tooltips;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
	public class CrusadeDialogShopBlock : MonoBehaviour
	{
		[Serializable]
		public struct CrusadeDialogShopPanel
		{
			[SerializeField]
			public GameObject container;
			[SerializeField]
			public GameObject throbber;
			[SerializeField]
			public Image icon;
		}

		#region Editor serialized data

		[SerializeField]
		private CrusadeDialogShopPanel _shopEnabledPanel;

		[SerializeField]
		private GameObject _openShopButton;

		[SerializeField]
		private GameObject _closeShopButton;

		[SerializeField]
		private Text _currencyText;

		[SerializeField]
		private RectTransform _resourceIcon;

		#endregion

		private Action _openShopCallback;
		private Action _closeShopCallback;
		private Action _onNpcIconLoadedCallback;

		protected void Awake()
		{
			_shopEnabledPanel.container.SetActive(true);
			RefreshCurrency();
			_shopEnabledPanel.icon.gameObject.SetActive(true);
			
			new DynamicIconApplier("pirats").Apply(_shopEnabledPanel.icon, 
				IconApplierOptions.Default.SetCustomThrobber(_shopEnabledPanel.throbber).SetNativeSize().SetCallback(() =>
				{
					// The null-conditional call skips notification while Init has not yet stored a
					// callback.
					_onNpcIconLoadedCallback?.Invoke();
				}));

			Game.Instance.Location.OurResources.OnResourceChanged += OnResourcesChanged;
		}

		protected void OnDestroy()
		{
			// During teardown the location may already be gone, and the unsubscribe is only
			// attempted when it exists.
			if (Game.LocationExists())
			{
				Game.Instance.Location.OurResources.OnResourceChanged -= OnResourcesChanged;
			}
		}

		public void Init(Action openShopCallback, Action closeShopCallback, Action onNpcIconLoadedCallback)
		{
			_openShopCallback = openShopCallback;
			_closeShopCallback = closeShopCallback;
			_onNpcIconLoadedCallback = onNpcIconLoadedCallback;
		}

		private void OnResourcesChanged(ResourceType resourceType)
		{
			RefreshCurrency();
		}

		private void RefreshCurrency()
		{
			// Without a location the label shows "?" and an error is logged instead of reading
			// resources.
			if (!Game.LocationExists())
			{
				Log.Error("CrusadeDialogShopBlock.RefreshCurrency no location");
				_currencyText.text = "?";
				return;
			}

			_currencyText.text = StringUtils.FormatInt(Game.Instance.Location.OurResources.Current[ResourceType.CRUSADE_COIN]);
		}

		public void SetShopOpened(bool value)
		{
			// Exactly one of the two buttons is visible at any time.
			_openShopButton.SetActive(!value);
			_closeShopButton.SetActive(value);
		}

		public void OnOpenShopClick()
		{
			_openShopCallback();
		}

		public void OnCloseShopClick()
		{
			_closeShopCallback();
		}

		public void OnCrusadeCoinClick()
		{
			// The tooltip opens in the nearest parent GuiBase, positioned at the coin icon's world
			// position.
			Main.Instance.GuiManager.ShowTooltip<ResourceTooltip>(
				GetComponentInParent<GuiBase>(),
				_resourceIcon.position).Init(ResourceType.CRUSADE_COIN);
		}
	}
}
