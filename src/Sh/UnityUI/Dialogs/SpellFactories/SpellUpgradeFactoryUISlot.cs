/*
 * One spell tile in the upgrade factory list. Init sets the icon, an optional caption, the hot
 * spot, the visual style, the click callback and the counter. SetViewType picks the materials and
 * colours for each style. The frame and the counter image always share one material and colour,
 * while the icon gets its own.
 */
using System;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
	public class SpellUpgradeFactoryUISlot : MonoBehaviour
	{
		public enum ViewType
		{
			Normal,
			Desaturated,
			Transparent
		}

		[SerializeField]
		private Image _icon;

		[SerializeField]
		private Image _frame;

		[SerializeField]
		private Text _text;

		[SerializeField]
		private Image _counterImage;

		[SerializeField]
		private GameObject _hotSpot;

		[SerializeField]
		private Material _transparentMaterial;

		[SerializeField]
		private Color _transparentIconColor;

		[SerializeField]
		private Color _transparentFrameColor;

		[SerializeField]
		private GameObject _counter;

		[SerializeField]
		private Text _counterText;

		private Action _onClick;

		public void Init(Spell spell, ViewType viewType, string text, Action onClick, bool showCounter, int counter)
		{
			_icon.sprite = Main.Instance.ResourcesManager.Icons.Get(spell.Icon);
			// A null text hides the caption, and any other value shows it.
			if (text != null)
			{
				_text.gameObject.SetActive(true);
				_text.text = text;
			}
			else
			{
				_text.gameObject.SetActive(false);
			}
			// The hot spot is hidden only in the Transparent style.
			_hotSpot.SetActive(viewType != ViewType.Transparent);
			SetViewType(viewType);
			_onClick = onClick;
			// A tile built without a callback has its Button disabled. The dialog's under-upgrade
			// slot is built this way.
			GetComponent<Button>().enabled = _onClick != null;
			_counter.SetActive(showCounter);
			// The counter text is written even when the counter is hidden.
			_counterText.text = counter.ToString();
		}

		private void SetViewType(ViewType value)
		{
			Material material;
			Material iconMaterial;
			Color color;
			Color iconColor;
			switch (value)
			{
			// Desaturated uses the desaturate material on all three images and the background
			// colour on the frame and counter.
			case ViewType.Desaturated:
				material = Main.Instance.MaterialsCollection.DesaturateMaterial;
				iconMaterial = Main.Instance.MaterialsCollection.DesaturateMaterial;
				color = Palette.GetColor(Palette.Background.Middle);
				iconColor = Color.white;
				break;
			case ViewType.Normal:
				material = Main.Instance.MaterialsCollection.DefaultUIMaterial;
				iconMaterial = Main.Instance.MaterialsCollection.DefaultUIMaterial;
				color = Palette.GetColor(Palette.Elements.Active);
				iconColor = Color.white;
				break;
			// Transparent desaturates the frame and counter, and takes the icon's material and
			// colour from the serialized transparent values.
			case ViewType.Transparent:
				material = Main.Instance.MaterialsCollection.DesaturateMaterial;
				iconMaterial = _transparentMaterial;
				color = Palette.GetColor(Palette.Background.Middle);
				iconColor = _transparentIconColor;
				break;
			default:
				// An unknown value is logged and leaves the previous materials and colours in
				// place.
				Sh.Utils.Log.Logger.Error("SpellUpgradeFactoryUISlot.SetViewType unknown type " + value);
				return;
			}
			_frame.material = material;
			_icon.material = iconMaterial;
			_counterImage.material = material;
			_frame.color = color;
			_icon.color = iconColor;
			_counterImage.color = color;
		}

		public void OnClick()
		{
			// The guard makes a tile with no callback ignore clicks.
			if (_onClick != null)
			{
				_onClick();
			}
		}
	}
}
