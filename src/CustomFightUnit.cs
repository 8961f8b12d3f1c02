/*
 * Edits one unit row of the custom battle dialog and turns its text fields into CustomBattleUnit
 * entries for the request. Init fills the unit dropdown with "none" and the current location's
 * units, keyed by their "id - name" text, and SetData can prefill the row from a JSON preset.
 * GetUnitsData expands the waves field into copies and calls BuildUnitData for each one, which
 * parses the mob, items, abilities, stats and name fields. Numbers are read with int.Parse and
 * stat names with Enum.Parse, so malformed text throws while the request is being built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using SimpleJSON;
using Sh;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;
using CustomBattleUnit = Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit;

public class CustomFightUnit : MonoBehaviour
{
	[SerializeField] private Dropdown _unitsDropdown;
	[SerializeField] private InputField _nameField;
	[SerializeField] private InputField _itemsField;
	[SerializeField] private InputField _abilitiesField;
	[SerializeField] private InputField _mobField;
	[SerializeField] private InputField _statsField;
	[SerializeField] private InputField _wavesField;

	/// <summary>
	/// -1 means no unit is picked, and it is sent as a null unit id.
	/// </summary>
	private int _selectedUnitId = -1;

	private CustomFightDialog _customFightDialog;

	private Dictionary<string, int> _locationUnitsMap;

	public void Init(CustomFightDialog customFightDialog)
	{
		_customFightDialog = customFightDialog;
		_unitsDropdown.ClearOptions();
		_unitsDropdown.onValueChanged.AddListener(OnUnitSelect);

		_locationUnitsMap = new Dictionary<string, int>();
		List<string> unitIds = new List<string>
		{
			"none",
		};

		// Without a running Game, only "none" is offered.
		if(Game.Instance != null)
		{
			foreach(Unit u in Game.Instance.Location.Units)
			{
				// Keys must be unique, because Dictionary.Add throws if two units share the same
				// id and name.
				_locationUnitsMap.Add(u.Id + " - " + u.UnitName, u.Id);
				unitIds.Add(u.Id + " - " + u.UnitName);
			}
		}
		_unitsDropdown.AddOptions(unitIds);
	}

	public void SetData(JSONClass unitData)
	{
		if(unitData.Dict.ContainsKey("name"))
		{
			_nameField.text = unitData.Dict["name"].AsString;
		}
		if(unitData.Dict.ContainsKey("items"))
		{
			_itemsField.text = unitData.Dict["items"].AsString;
		}
		if(unitData.Dict.ContainsKey("abilities"))
		{
			_abilitiesField.text = unitData.Dict["abilities"].AsString;
		}
		if(unitData.Dict.ContainsKey("mob"))
		{
			_mobField.text = unitData.Dict["mob"].AsString;
		}
		if(unitData.Dict.ContainsKey("stats"))
		{
			_statsField.text = unitData.Dict["stats"].AsString;
		}
		if(unitData.Dict.ContainsKey("waves"))
		{
			_wavesField.text = unitData.Dict["waves"].AsString;
		}

		// The id is found by searching the map's values. Setting the dropdown value raises
		// onValueChanged, which runs OnUnitSelect and stores the id. An id that is missing from
		// this location is only logged, and the selection stays as it was.
		if(unitData.Dict.ContainsKey("unit"))
		{
			int unitId = unitData.Dict["unit"].AsInt;
			string key = _locationUnitsMap.FirstOrDefault(kvp => kvp.Value == unitId).Key;
			if(key != null)
			{
				_unitsDropdown.value = _unitsDropdown.options.IndexOf(_unitsDropdown.options.First(o => o.text == key));
			}
			else
			{
				Debug.LogError("Unit with id = " + (unitId) + " not found");
			}
		}
	}

	
	public void OnRemove()
	{
		_customFightDialog.RemoveUnit(this);
	}

	public void OnUnitSelect(int index)
	{
		// Option 0 is "none".
		if(index == 0)
		{
			_selectedUnitId = -1;
			return;
		}
		_selectedUnitId = _locationUnitsMap[_unitsDropdown.options[index].text];
	}

	private CustomBattleUnit BuildUnitData(int waveNum)
	{
		MobLevel mob = null;
		string s = _mobField.text;

		// Mob text is "id" or "id/level". For example, "12/3" gives mob 12 at level 3, and the
		// level defaults to 1.
		if(!string.IsNullOrEmpty(s))
		{
			string[] split = s.Split('/');
			int mobId = int.Parse(split[0]);
			int level = 1;
			if(split.Length == 2)
			{
				level = int.Parse(split[1]);
			}
			mob = new MobLevel(mobId, level);
		}

		List<int> items = null;
		s = _itemsField.text;
		if(!string.IsNullOrEmpty(s))
		{
			items = new List<int>();
			string[] split = s.Split(',');
			foreach(string itemId in split)
			{
				items.Add(int.Parse(itemId));
			}
		}

		List<AbilityRef> spells = null;
		s = _abilitiesField.text;
		if(!string.IsNullOrEmpty(s))
		{
			spells = new List<AbilityRef>();
			// Abilities use the same id/level form, separated by commas. "40/2,41" gives ability
			// 40 at level 2 and ability 41 at level 1.
			string[] split = s.Split(',');
			foreach(string abilityId in split)
			{
				string[] split2 = abilityId.Split('/');
				int level = 1;
				if(split2.Length == 2)
				{
					level = int.Parse(split2[1]);
				}
				spells.Add(new AbilityRef(int.Parse(split2[0]), level));
			}
		}

		List<UnitStatValue> stats = null;
		s = _statsField.text;
		// SPEED/3 and FIGHTER/1 are appended when absent, using a substring test, so the stats
		// list is never null. Empty text becomes ",SPEED/3,FIGHTER/1", and the leading empty entry
		// is skipped below.
		if(!s.Contains("SPEED"))
		{
			s += ",SPEED/3";
		}

		if(!s.Contains("FIGHTER"))
		{
			s += ",FIGHTER/1";
		}

		if(!string.IsNullOrEmpty(s))
		{
			stats = new List<UnitStatValue>();
			string[] split = s.Split(',');
			foreach(string statId in split)
			{
				if(string.IsNullOrEmpty(statId))
				{
					continue;
				}
				string[] split2 = statId.Split('/');

				// Names must match UnitStat members exactly, and each entry needs a "/value" part.
				UnitStat stat = (UnitStat)Enum.Parse(typeof(UnitStat), split2[0]);
				stats.Add(new UnitStatValue(stat, int.Parse(split2[1])));
			}
		}

        return new CustomBattleUnit(mob, _selectedUnitId != -1 ? (int?)_selectedUnitId : null, 
            string.IsNullOrEmpty(_nameField.text) ? null : _nameField.text,
			items, spells, stats, waveNum);
	}

	public List<CustomBattleUnit> GetUnitsData()
	{
        var data = new List<CustomBattleUnit>();
		string wavesStr = _wavesField.text;
		// Waves are written as "wave/count". For example, "0/2,1" builds three units: two in wave
		// 0 and one in wave 1. A count of 0 adds none. With no waves text, one unit in wave 0 is
		// built.
		if(!string.IsNullOrEmpty(wavesStr))
		{
			string[] split = wavesStr.Split(',');
			foreach(string wave in split)
			{
				string[] split2 = wave.Split('/');
				int wNum = int.Parse(split2[0]);
				int count = 1;
				if(split2.Length == 2)
				{
					count = int.Parse(split2[1]);
				}
		
				for(int i = 0; i < count; i++)
				{
				    data.Add(BuildUnitData(wNum));
				}
			}
		}
		else
		{
            data.Add(BuildUnitData(0));
		}

		return data;
	}
}
