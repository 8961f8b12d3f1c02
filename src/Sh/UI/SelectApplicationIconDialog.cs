/*
 * Builds a scrolling picker of application icons and applies the chosen one. Start fills the
 * scroll view with a spacer, one item per name in a fixed list and a closing spacer, then labels
 * and checks the item matching the icon DeviceUtils reports. Item clicks and scroll focus changes
 * both go through UpdateItemsSelection, which stores the name in _selectedIconName. OnSaveClick
 * later passes that name to DeviceUtils, raises IconChanged and hides the dialog.
 */
using System;
using System.Collections.Generic;
using Sh.UnityUI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sh.UI
{
	public class SelectApplicationIconDialog : BaseDialog
	{
		[SerializeField] private ScrollRectTweaked _scrollRect;
		[SerializeField] private GameObject _applicationIconViewPrefab;
		[SerializeField] private GameObject _spacerPrefab;

		public event Action<string> IconChanged;

		private string _currentIconName;
		private readonly List<ApplicationIconItem> _icons = new List<ApplicationIconItem>();
		private string _selectedIconName;

		/// <summary>
		/// Checks only the item whose IconName equals the argument, and scrolls to it. A name that
		/// no item has unchecks every item and does not scroll, but it is still stored for saving.
		/// </summary>
		public void UpdateItemsSelection(string selectedApplicationIcon)
		{
			_selectedIconName = selectedApplicationIcon;
			foreach (ApplicationIconItem icon in _icons)
			{
				bool select = selectedApplicationIcon == icon.IconName;
				icon.Check = select;
				if (select)
				{
					_scrollRect.SetScrollToItem(icon.GetComponent<RectTransform>());
				}
			}
		}

		void Start()
		{
			// First empty item required to correctly initialize scrollrect.
			_scrollRect.AddItem(Object.Instantiate(_spacerPrefab));

			_currentIconName = DeviceUtils.GetApplicationIcon();
			string[] iconNames = {null, "icon2", "icon3", "icon4"};

			foreach (string iconName in iconNames)
			{
				GameObject item = Object.Instantiate(_applicationIconViewPrefab);
				ApplicationIconItem iconItem = item.GetComponent<ApplicationIconItem>();
				iconItem.Init(iconName);
				string capturedIconName = iconName;
				iconItem.OnClick += () => { this.UpdateItemsSelection(capturedIconName); };
				if (iconName == _currentIconName)
				{
					iconItem.Text = Localization.Get("LID.SelectApplicationIcon.CurrentlyUsed");
				}

				_scrollRect.AddItem(item);
				_icons.Add(iconItem);
			}

			UpdateItemsSelection(_currentIconName);

			// Last empty placeholder for scrollrect.
			_scrollRect.AddItem(Object.Instantiate(_spacerPrefab));
			_scrollRect.OnValueChanged();

			// This handler is subscribed after the list is built, so any focus change raised while
			// items are added or by OnValueChanged above does not reach it.
			_scrollRect.OnFocusedItemChanged += (GameObject item) =>
			{
				UpdateItemsSelection(item.GetComponent<ApplicationIconItem>().IconName);
			};
		}

		public void OnSaveClick()
		{
			if (!string.IsNullOrEmpty(_selectedIconName) || _selectedIconName != _currentIconName)
			{
				DeviceUtils.SetApplicationIcon(_selectedIconName);
				IconChanged?.Invoke(_selectedIconName);
			}

			Hide();
		}
	}
}
