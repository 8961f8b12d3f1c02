/*
 * Shows one stat as its icon from the shared stat icon storage, next to a value text that the
 * caller supplies.
 */
namespace Sh.UnityUI
{
	using Settings;
	using UnityEngine;
	using UnityEngine.UI;


	public class UnitStatLine : MonoBehaviour
	{
		[SerializeField]
		Image _statIcon;

		[SerializeField]
		Text _valueLabel;

		public void Init(UnitStat stat, string valueText)
		{	
			_statIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat);
			_valueLabel.text = valueText;
		}
	}
}
