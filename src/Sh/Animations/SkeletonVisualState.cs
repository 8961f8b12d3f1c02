/*
 * Builds a comparable description of how a skeleton should look: its name, one weapon animation
 * suffix, a skin color and the set of skin names taken from equipment visuals. Each static factory
 * turns a different source (battle unit data, a live unit with optional custom equipment views, a
 * unit entry, a mob, or raw equipment ids) into a list of IEquipmentVisual. When withWeapon is
 * false the factory filters weapons out, then passes the list to the private constructor. The
 * constructor folds the items into the fields and caches the hash, so the state does not change
 * afterwards and Equals and GetHashCode can compare or key visual states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Units;
using UnityEngine;

namespace Sh.Animations
{
	public class SkeletonVisualState
	{
		private readonly string _skeletonName;
		private readonly string _weaponSuffix;
		/// <summary>
		/// Null and empty skin names are never stored, and the set keeps a skin only once even when
		/// several items supply it.
		/// </summary>
		private readonly HashSet<String> _skins = new HashSet<string>();
		/// <summary>
		/// Computed once, at the end of the constructor, from state that is not modified later.
		/// </summary>
		private readonly int _hash;

		private SkeletonVisualState(string skeletonName, IEnumerable<IEquipmentVisual> items)
		{
			_skeletonName = skeletonName;
			SkinColor = Color.white;
			_weaponSuffix = string.Empty;
			foreach (var item in items)
			{
				AddItem(item);
				if (item.HasSkinColor())
				{
					// White doubles as the unset marker, so the warning fires only if an earlier
					// item set a non-white color; the last item with a skin color wins either way.
					if(SkinColor != Color.white)
					{
						Utils.Log.Logger.Warning("Multiple skin color!");
					}
					SkinColor = item.GetSkinColor();
				}
				var weaponSuffix = item.GetWeaponSuffix();
				if (string.IsNullOrEmpty(weaponSuffix))
					continue;
				// Only the first non-empty suffix is kept; each later one logs a warning and is
				// ignored.
				if (WeaponSuffix == string.Empty)
				{
					_weaponSuffix = weaponSuffix;
				}
				else
				{
					Utils.Log.Logger.Warning("unit has more weapon animations than one!");
				}
			}
			
			_hash = CalculateHash();
		}

		public string SkeletonName
		{ 
			get { return _skeletonName; }
		}

		public string WeaponSuffix 
		{ 
			get { return _weaponSuffix; }
		}

		public Color SkinColor { get; private set; }

		/// <summary>
		/// Adding the per-part hashes makes the result independent of skin enumeration order, which
		/// matches Equals treating skins as a set. Sums wrap on overflow unless the build enables
		/// overflow checking.
		/// </summary>
		private int CalculateHash()
		{
			int hash = 0;
			hash += SkeletonName.GetHashCode();
			hash += WeaponSuffix.GetHashCode();
			hash += SkinColor.GetHashCode();
			foreach (var skin in _skins)
			{
				hash += skin.GetHashCode();
			}
			return hash;
		}

		private void AddItem(IEquipmentVisual item)
		{
			foreach (string skin in item.GetSkins())
			{
				if (string.IsNullOrEmpty(skin))
					continue;
				_skins.Add(skin);
			}
		}

		public static SkeletonVisualState CreateFromBattleUnitData(BattleUnit unitData, bool withWeapon)
		{
			string skeletonName = AnimationUtils.GetBattleCreatureSkeletonName(unitData.Skeleton, unitData.Sex);
			
			return CreateInternal(skeletonName, unitData.DefaultItemsList, unitData.SlotsList, withWeapon);
		}

		public static SkeletonVisualState CreateFromUnit(Unit unit, bool withWeapon)
		{
			return new SkeletonVisualState(AnimationUtils.GetSkeletonModelName(unit.Sex, unit.IsChild()),
				GetUnitItemsToDisplay(unit, withWeapon));
		}
		
		public static SkeletonVisualState CreateFromUnitWithEquipmentView(Unit unit, bool withWeapon, IEquipmentVisual equipmentView)
		{
			return new SkeletonVisualState(AnimationUtils.GetSkeletonModelName(unit.Sex, unit.IsChild()),
				GetUnitItemsToDisplay(unit, withWeapon, equipmentView));
		}
		
		public static SkeletonVisualState CreateFromUnitWithEquipmentViewsRange(Unit unit, bool withWeapon, IEnumerable<IEquipmentVisual> equipmentViews)
		{
			return new SkeletonVisualState(AnimationUtils.GetSkeletonModelName(unit.Sex, unit.IsChild()),
				GetUnitItemsToDisplay(unit, withWeapon, equipmentViews));
		}

		/// <summary>
		/// Each custom view yields its own full list of default items plus equipment, with that
		/// view substituted, and the lists are concatenated. Distinct then drops entries that
		/// compare equal. An empty range gives an empty result, without even the default items.
		/// </summary>
		private static IEnumerable<IEquipmentVisual> GetUnitItemsToDisplay(Unit unit, bool withWeapon,
			IEnumerable<IEquipmentVisual> customViewsRange)
		{
			var items = new List<IEquipmentVisual>();
			foreach (var customView in customViewsRange)
			{
				items.AddRange(GetUnitItemsToDisplay(unit, withWeapon, customView));
			}
				
			return items.Distinct();
		}
		
		/// <summary>
		/// Default equipment always comes first. A pregnant unit gets the pregnancy item instead of
		/// all worn equipment and any custom view. Otherwise each worn item is kept unless it is a
		/// weapon and withWeapon is false, and a custom view replaces the worn item of its
		/// equipment type. If nothing of that type is worn, the view is appended at the end.
		/// </summary>
		private static List<IEquipmentVisual> GetUnitItemsToDisplay(Unit unit, bool withWeapon,
			 IEquipmentVisual customView = null)
		{
			var items = new List<IEquipmentVisual>();
			UnitDefaultEquipmentContainer defaultEquipmentContainer = unit.GetDefaultEquipmentContainer();
			items.AddRange(defaultEquipmentContainer.Cast<IEquipmentVisual>());
			if (unit.IsPregnant())
			{
				UnitEquipment preg = UnitDefaultEquipmentContainer.Create(GameSettings.PregnancyItemId, -1);
				items.Add(preg);
			}
			else
			{
				UnitEquipmentContainer equipmentContainer = unit.GetEquipmentContainer();
				foreach (UnitEquipment equipment in equipmentContainer)
				{
					if (!withWeapon && equipment.Equipment.Type == EquipmentType.WEAPON_EQUIPMENT)
						continue;
					if (customView != null && customView.GetEquipmentType() == equipment.GetEquipmentType())
					{
						items.Add(customView);
					}
					else
					{
						items.Add(equipment);
					}
				}

				if (customView != null && !equipmentContainer.HasEquipment(customView.GetEquipmentType()))
				{
					items.Add(customView);
				}
			}

			return items;
		}

		public static SkeletonVisualState CreateFromUnitEntry(UnitEntry unit, bool withWeapon)
		{
			return CreateInternal(AnimationUtils.GetSkeletonModelName(unit.Sex, unit.HasChildState),
				unit.BaseEquipmentsList, unit.SlotsList, withWeapon);
		}

		/// <summary>
		/// Mob equipment ids are wrapped as view data and handled as slot equipment, with no
		/// default items.
		/// </summary>
		public static SkeletonVisualState CreateForMob(MobSkeletonVisual visual, bool withWeapon)
		{
			return CreateFromSkeletonAndEquipments(visual.Skeleton,
				visual.EquipmentIdsList.Select(e => new EquipmentViewData(e, -1)).ToList(), withWeapon);
		}

		public static SkeletonVisualState CreateFromSkeletonAndEquipments(string skeleton,
			IList<EquipmentViewData> equipments, bool withWeapon)
		{
			return CreateFromSkeletonAndEquipments(skeleton, equipments, new List<EquipmentViewData>(), withWeapon);
		}

		/// <summary>
		/// Default entries are built with CreateDefaultEquipmentEntry and LoadDefault, and slot
		/// entries with CreateEquipmentEntry and Create. Defaults are added before slot items, and
		/// any item for which IsWeapon holds is dropped when withWeapon is false.
		/// </summary>
		public static SkeletonVisualState CreateFromSkeletonAndEquipments(string skeleton,
			IList<EquipmentViewData> equipments, IList<EquipmentViewData> defaultEquipments, bool withWeapon)
		{
			List<IEquipmentVisual> items = new List<IEquipmentVisual>();
			foreach (var item in defaultEquipments)
			{
				EquipmentEntry defaultItem = OfflineDataGenerator.CreateDefaultEquipmentEntry(item.EquipmentId, item.TierId);

				var equipment = UnitEquipment.LoadDefault(defaultItem);
				if (!withWeapon && IsWeapon(equipment))
					continue;
				items.Add(equipment);
			}
			foreach (var item in equipments)
			{
				EquipmentEntry slotItem = OfflineDataGenerator.CreateEquipmentEntry(item.EquipmentId, item.TierId);

				var equipment = UnitEquipment.Create(null, slotItem, 1);
				if (!withWeapon && IsWeapon(equipment))
					continue;
				items.Add(equipment);
			}

			return new SkeletonVisualState(skeleton, items);
		}

		/// <summary>
		/// Same order and weapon filtering as above, but the entries come already built from unit
		/// data.
		/// </summary>
		private static SkeletonVisualState CreateInternal(string skeleton, IEnumerable<EquipmentEntry> defaultItems, IEnumerable<UnitEquipmentSlot> slotItems, bool withWeapon)
		{
			var items = new List<IEquipmentVisual>();
			foreach (var defaultItem in defaultItems)
			{
				var equipment = UnitEquipment.LoadDefault(defaultItem);
				if (!withWeapon && IsWeapon(equipment))
					continue;
				items.Add(equipment);
			}
			foreach (var slotItem in slotItems)
			{
				var equipment = UnitEquipment.Load(null, slotItem);
				if (!withWeapon && IsWeapon(equipment))
					continue;
				items.Add(equipment);
			}

			return new SkeletonVisualState(skeleton, items);
		}

		/// <summary>
		/// Quest equipment also counts as a weapon when its tier names a weapon animation, so
		/// turning weapons off hides such quest items too.
		/// </summary>
		private static bool IsWeapon(UnitEquipment equip)
		{
			if (equip.Equipment.Type == EquipmentType.WEAPON_EQUIPMENT)
			{
				return true;
			}
			if (equip.Equipment.Type == EquipmentType.QUEST_EQUIPMENT)
			{
				var tierEntry = DataHelper.EquipmentData.GetEquipmentTier(equip.EquipmentEntry.TierId);
				if (!string.IsNullOrEmpty(tierEntry.WeaponAnimation))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Name, suffix and color are compared first, then skins as sets. With equal counts and no
		/// element of the other set missing from this one, both hold the same names. For example,
		/// {a,b} and {b,a} are equal, while {a} and {a,b} fail on the count.
		/// </summary>
		public override bool Equals(object obj)
		{
			SkeletonVisualState other = obj as SkeletonVisualState;
			if(other == null)
				return false;

			if (other.SkeletonName != SkeletonName)
				return false;

			if (other.WeaponSuffix != WeaponSuffix)
				return false;

			if (!SkinColor.Equals(other.SkinColor))
				return false;

			if (other._skins.Count != _skins.Count)
				return false;

			if (other._skins.Except(_skins).Any())
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			return _hash;
		}

		/// <summary>
		/// Hands out a copy, so callers cannot change the skins that Equals and the cached hash
		/// depend on.
		/// </summary>
		public HashSet<String> CloneSkins()
		{
			return new HashSet<string>(_skins);
		}
	}
}
