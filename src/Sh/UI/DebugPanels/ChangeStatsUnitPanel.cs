/*
 * Debug panel that edits one base stat of a unit: the dropdown caption picks the stat, the input
 * field holds its value, and each edit applies the difference locally and sends a SET_UNIT_STAT
 * request. Init must run before any handler, since every path reads _unit.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI.DebugPanels
{
	public class ChangeStatsUnitPanel : MonoBehaviour
	{
		[SerializeField] private Dropdown _statsDropdown;
		[SerializeField] private InputField _statValueField;
		[SerializeField] private Image _statIcon;

		private Unit _unit;

		public void Init(Unit unit)
		{
			_unit = unit;
			SetStatValue();
		}

		private void SetStatValue()
		{
			var statValueInt = _unit.GetStats().GetBase(GetUnitStat()).ExactInt(); 
			_statValueField.text = statValueInt.ToString();
			_statIcon.sprite = _statsDropdown.options[_statsDropdown.value].image;
		}

		public void OnStatValueEnetered(string value)
		{
			var intValue = int.Parse(_statValueField.text);
			// Typed values are capped at 100 but, unlike the minus button, get no lower bound.
			intValue = System.Math.Min(100, intValue);
			_statValueField.text = intValue.ToString();
			SendRequest();
		}

		private UnitStat GetUnitStat()
		{
			// The dropdown caption must exactly equal a UnitStat name, otherwise Enum.Parse
			// throws.
			return (UnitStat) System.Enum.Parse(typeof (UnitStat), _statsDropdown.captionText.text);
		}

		public void OnAddButtonClicked()
		{
			var intValue = int.Parse(_statValueField.text);
			intValue = intValue + 1;
			intValue = System.Math.Min(100, intValue);
			_statValueField.text = intValue.ToString();
			SendRequest();
		}

		public void OnDivButtonClicked()
		{
			var intValue = int.Parse(_statValueField.text);
			intValue = intValue - 1;
			intValue = System.Math.Max(1, intValue);
			_statValueField.text = intValue.ToString();
			SendRequest();
		}

		private void SendRequest()
		{
			var value = int.Parse(_statValueField.text);
			var statType = GetUnitStat();

			var prevValue = _unit.GetStats().GetBase(statType).ExactInt();

			// The local change is a delta: a base of 40 and a new value of 55 add 15, before the
			// request is sent.
			_unit.GetStats().DeltaBase(statType, value - prevValue);
			var request = new ExtendedGameRequest<SetUnitStatRequest>(BaseRequest.Types.Type.SET_UNIT_STAT, SetUnitStatRequest.Cmd,
				new SetUnitStatRequest(_unit.Id, statType, value));
			ServerConnector.Instance.Send(request);
		}

		public void OnTypeValueChanged(int value)
		{
			SetStatValue();
		}
	}
}
