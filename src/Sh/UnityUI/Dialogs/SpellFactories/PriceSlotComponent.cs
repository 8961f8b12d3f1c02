using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
	/// <summary>
	/// One resource of a price: its icon and amount, drawn in the colour the caller picks (the
	/// warning colour when the player can't afford it).
	/// </summary>
	public class PriceSlotComponent : MonoBehaviour
	{
		[SerializeField]
		private Image _icon;

		[SerializeField]
		private Text _value;

		public void Init(ResourceType type, int value, Color color)
		{
			_icon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
			_value.text = StringUtils.FormatInt(value);
			_value.color = color;
		}
	}
}
