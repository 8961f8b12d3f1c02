/*
 * Builds a custom test battle from two editable lists of unit rows, attackers and defenders, each
 * capped at 90 rows. Rows come from the Add buttons or from a JSON preset loaded by LoadFromJson,
 * which looks in persistentDataPath before Resources. OnFight turns each row into one or more
 * request units and reads the battle type, the modifier list, the spell and defence toggles and an
 * optional seed. It then hands the StartCustomBattleRequest to GoToCustomFightAction. Hide clears
 * that callback, so the opener must assign it again after each Hide, or OnFight sends nothing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using SimpleJSON;
using Sh;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

public class CustomFightDialog : BaseDialog
{
	public Action<StartCustomBattleRequest> GoToCustomFightAction;

	[SerializeField] private Text _attackerCountText;
	[SerializeField] private Text _defenderCountText;
	[SerializeField] private CustomFightUnit _unitPrefab;
	[SerializeField] private GridLayoutGroup _attackerGrid;
	[SerializeField] private GridLayoutGroup _defenderGrid;
	[SerializeField] private Dropdown _attackerBattleModeDropdown;
	[SerializeField] private InputField _battleModifiers;
	[SerializeField] private Toggle _spellsToggle;
	[SerializeField] private Toggle _defenceToggle;
	[SerializeField] private InputField _randomSeedField;

	private const int MaxTeamCount = 90;

	private readonly List<CustomFightUnit> _attackerUnits = new List<CustomFightUnit>();
	private readonly List<CustomFightUnit> _defenderUnits = new List<CustomFightUnit>();

	private void Awake()
	{
		// The prefab serves as an inactive template, and AddUnit activates each clone it makes
		// from it.
		_unitPrefab.gameObject.SetActive(false);

		_attackerBattleModeDropdown.ClearOptions();
		// Options follow Enum.GetValues order. OnFight parses the caption text back into a
		// BattleType, so the option texts must stay the enum names.
		foreach(System.Object bm in Enum.GetValues(typeof(BattleType)))
		{
			_attackerBattleModeDropdown.options.Add(new Dropdown.OptionData(bm.ToString()));
		}
		_attackerBattleModeDropdown.RefreshShownValue();

		SetTeamTexts();
	}

	private void Clear()
	{
		foreach(var unit in _attackerUnits)
		{
			Destroy(unit.gameObject);
		}
		foreach(var unit in _defenderUnits)
		{
			Destroy(unit.gameObject);
		}
		_attackerUnits.Clear();
		_defenderUnits.Clear();
	}

	/// <summary>
	/// Expects an object with "Attackers" and "Defenders" arrays of unit objects. "BattleType" (an
	/// enum name) and "BattleModifiers" (an int array) are optional. The dropdown index is set from
	/// the enum's integer value.
	/// </summary>
	private void InitFromJson(string jsonString)
	{
		JSONNode json = JSONNode.Parse(jsonString);
		JSONClass jsonClass = json.AsObject;
		JSONNode jsonAttackers = jsonClass.Dict["Attackers"];
		JSONNode jsonDefenders = jsonClass.Dict["Defenders"];

		if(jsonClass.Dict.ContainsKey("BattleType"))
		{
			BattleType battleType = (BattleType)Enum.Parse(typeof(BattleType), jsonClass.Dict["BattleType"].AsString);
			_attackerBattleModeDropdown.value = (int)battleType;
		}

	 
		if(jsonClass.Dict.ContainsKey("BattleModifiers"))
		{
			List<string> battleModifiers = new List<string>();
			foreach(JSONNode node in jsonClass.Dict["BattleModifiers"].AsArray)
			{
				battleModifiers.Add(node.AsInt.ToString());
			}

			// Modifiers are joined into the same comma format that OnFight splits, so [3, 7]
			// becomes "3,7". An empty array leaves the field as it was.
			if(battleModifiers.Count > 0)
			{
				_battleModifiers.text = string.Join(",", battleModifiers.ToArray());
			}
		}

		// Rows go through AddUnit, so entries beyond 90 per side are dropped and SetData is
		// skipped for them.
		foreach(JSONClass unitData in 
		        jsonAttackers.AsArray)
		{
			AddCustomFightUnitFromJson(unitData, _attackerGrid.transform, _attackerUnits);
		}
		foreach(JSONClass unitData in 
		        jsonDefenders.AsArray)
		{
			AddCustomFightUnitFromJson(unitData, _defenderGrid.transform, _defenderUnits);
		}
	}

	private void AddCustomFightUnitFromJson(JSONClass unitData, Transform uiHolder, List<CustomFightUnit> container)
	{
		CustomFightUnit unit = AddUnit(uiHolder, container);
		if(unit != null)
		{
			unit.SetData(unitData);
		}
	}

	public void LoadFromJson()
	{
		// Existing rows are removed first so that a load replaces the lists instead of appending
		// to them.
		Clear();

		string path = Application.persistentDataPath + "/custom_fight_settings.json";
		// A file in persistentDataPath takes priority over the bundled Resources asset, and only
		// one source is read.
		if(File.Exists(path))
		{
			string jsonString = File.ReadAllText(path);
			InitFromJson(jsonString);
			Main.Instance.GuiManager.ShowMessage("custom_fight_settings.json loaded from Application.persistentDataPath");

			return;
		}

		TextAsset txt = UnityEngine.Resources.Load<TextAsset>("custom_fight_settings");
		if(txt != null)
		{
			InitFromJson(txt.text);
			UnityEngine.Resources.UnloadAsset(txt);
			Main.Instance.GuiManager.ShowMessage("custom_fight_settings.json loaded from Resources");

			return;
		}
		Main.Instance.GuiManager.ShowMessage("No custom_fight_settings found!");
	}

	public void OnFight()
	{
		if(GoToCustomFightAction == null)
		{
			return;
		}

        var attackersUnits = new List<StartCustomBattleRequest.Types.CustomBattleUnit>();
		foreach(var unit in _attackerUnits)
		{
            // One row can yield several units, one per wave copy, as built by GetUnitsData.
            attackersUnits.AddRange(unit.GetUnitsData());
		}

        var defendersUnits = new List<StartCustomBattleRequest.Types.CustomBattleUnit>();
		foreach(var unit in _defenderUnits)
		{
            defendersUnits.AddRange(unit.GetUnitsData());
		}

		var battleModifiers = new List<int>();
		if(!string.IsNullOrEmpty(_battleModifiers.text))
		{
 			// Empty and non-numeric entries are skipped, so "3,,x,7" gives [3, 7].
 			var split = _battleModifiers.text.Split(new []{','}, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (var s in split)
			{
				int m;
				if (int.TryParse(s, out m))
				{
					battleModifiers.Add(m);
				}
			}
		}

		int randomSeedInt = 0;
		// Empty or non-numeric seed text sends null instead of a seed.
		int? randomSeed = int.TryParse(_randomSeedField.text, out randomSeedInt) ? (int?)randomSeedInt : (int?)null;

        StartCustomBattleRequest req = new StartCustomBattleRequest(attackersUnits, defendersUnits, 
            _spellsToggle.isOn, _defenceToggle.isOn,
            (BattleType)Enum.Parse(typeof(BattleType), _attackerBattleModeDropdown.captionText.text),
			battleModifiers, randomSeed);

		GoToCustomFightAction(req);
	}

	public void OnAddAttacker()
	{
		AddUnit(_attackerGrid.transform, _attackerUnits);
	}

	public void OnAddDefender()
	{
		AddUnit(_defenderGrid.transform, _defenderUnits);
	}

	public void RemoveUnit(CustomFightUnit unit)
	{
		// Detaching first takes the row out of the grid at once, because Destroy removes the
		// object only at the end of the frame.
		unit.transform.SetParent(null);
		// The row does not know which side it is on, so it is removed from both lists. Remove on
		// the other list finds nothing.
		_attackerUnits.Remove(unit);
		_defenderUnits.Remove(unit);
		Destroy(unit.gameObject);
		SetTeamTexts();
	}

	private CustomFightUnit AddUnit(Transform uiHolder, List<CustomFightUnit> container)
	{
		// At 90 rows the side is full and null is returned. AddCustomFightUnitFromJson checks for
		// this, while the Add buttons ignore the result.
		if(container.Count >= MaxTeamCount)
		{
			return null;
		}
		CustomFightUnit unit = Instantiate(_unitPrefab);
		unit.gameObject.SetActive(true);
		// Init gives the row this dialog so its remove button can call RemoveUnit, and it fills
		// the row's unit dropdown.
		unit.Init(this);
		unit.transform.SetParent(uiHolder, false);
		container.Add(unit);
		SetTeamTexts();
		return unit;
	}

	private void SetTeamTexts()
	{
		_attackerCountText.text = string.Format("Attacker {0}/{1}", _attackerUnits.Count, MaxTeamCount);
		_defenderCountText.text = string.Format("Defender {0}/{1}", _defenderUnits.Count, MaxTeamCount);
	}

	public override void HandleBack()
	{
		Hide(false);
	}

	public override void Hide(bool immediate = false)
	{
		GoToCustomFightAction = null;
		base.Hide(immediate);
	}
}
