/*
 * Reads the castle customization settings message and answers lookups of categories, items,
 * groups, prices and asset bundle names from it. Item lookups go through GetCategory, which throws
 * when the category type is absent, and the item with Id 1 in each category serves as that
 * category's default. GetDefaultCustomizationBundleNames uses those default items to list the
 * bundles needed to show an uncustomized castle.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Battle.LoadingTasks;
using Sh.Location;
using Sh.Settings;

namespace Sh.Data
{
	public class DataHelperCustomize : IDataHelperElement
	{
		private readonly IMessageWrapper<CustomizeCastleSettings> _customizeCastleSettings;

		public DataHelperCustomize()
		{
			_customizeCastleSettings = MessagesReaderFactory.CreateForMessage(CustomizeCastleSettings.DefaultInstance, 794u);
		}

		public void SetDataReader([NotNull] LazyCodedInputStreamReader reader)
		{
			_customizeCastleSettings.SetDataReader(reader);
		}

		public void Clear()
		{
			_customizeCastleSettings.Clear();
		}

		public int MinThroneRoomGrade
		{
			get { return _customizeCastleSettings.GetMessage().MinThroneRoomGrade; }
		}

		public IList<CustomizeCastleItemInfo> GetCategoryItems(CustomizeCastleType forType)
		{
			return GetCategory(forType).ItemsList;
		}

		/// <summary>
		/// Возвращает список всех категорий.
		/// </summary>
		public IEnumerable<CustomizeCastleCategory> GetCategories()
		{
			return _customizeCastleSettings.GetMessage().CategoriesList;
		}

		public CustomizeCastleCategory GetCategory(CustomizeCastleType category)
		{
			// First throws InvalidOperationException when no category has this type.
			return _customizeCastleSettings.GetMessage().CategoriesList.First(c => c.Type == category);
		}

		public CustomizeCastleItemInfo GetCategoryItem(CustomizeCastleType category, int itemId, bool defaultIfNotExists)
		{
			IList<CustomizeCastleItemInfo> items = GetCategoryItems(category);
			CustomizeCastleItemInfo result = items.FirstOrDefault(i => i.Id == itemId);
			// When the id is missing and defaultIfNotExists is true, this falls back to the item
			// with Id 1; otherwise a missing id gives null.
			return result == null && defaultIfNotExists ? items.First(i => i.Id == 1) : result;
		}

		/// <summary>
		/// Возвращает группу (магическое и пр.) по её Id
		/// </summary>
		[CanBeNull]
		public CustomizeCastleGroup GetGroup(int group)
		{
			return _customizeCastleSettings.GetMessage().GroupsList.FirstOrDefault(g => g.Id == group);
		}

		public CustomizeSourceGroup GetSourceGroup(int groupId)
		{
			return _customizeCastleSettings.GetMessage().SourceGroupsList.FirstOrDefault(g => g.Id == groupId);
		}
		
		/// <summary>
		/// An unknown group id falls back to the generic localized name rather than returning null.
		/// </summary>
		public string GetGroupName(int groupId)
		{
			CustomizeCastleGroup group = GetGroup(groupId);
			if (group != null)
			{
				return Localization.Get(group.NameLid);
			}
			return Localization.Get("LID.Customize.Groups.Various");
		}
        
		/// <summary>
		/// Возвращает цену по категории и по Id предмета на основе настроек.
		/// </summary>
		[CanBeNull]
		public Resources GetItemPrice(CustomizeCastleType category, int itemId)
		{
			CustomizeCastleItemInfo item = GetCategoryItem(category, itemId, false);
			return item.ObtainRules == null ? null : item.ObtainRules.UnlockPrice;
		}

		/// <summary>
		/// An item is free when it has no obtain rules, or when its rules set neither an unlock
		/// price nor a source group. Either one alone makes it non-free.
		/// </summary>
		public bool IsItemFree(CustomizeCastleType category, int itemId)
		{
			CustomizeCastleItemInfo item = GetCategoryItem(category, itemId, false);
			return item.ObtainRules == null || !item.ObtainRules.HasUnlockPrice && !item.ObtainRules.HasSourceGroupId;
		}
		
		public IEnumerable<string> GetDefaultCustomizationBundleNames()
		{
			List<string> bundleNames = new List<string>();
			// The shared castle bundle goes first, then bundles for each category's default item,
			// with names lowercased.
			bundleNames.Add(CustomizedCastleBattlegroundLoader.GetCastleBundleName());

			foreach (CustomizeCastleCategory category in _customizeCastleSettings.GetMessage().CategoriesList)
			{
				// First throws when a category has no item with Id 1.
				CustomizeCastleItemInfo defaultItem = category.ItemsList.First(i => i.Id == 1);
				// Background and bridge each add two bundles, one for the castle view and one for
				// the battleground. Walls, windows and rooftop add one texture bundle each; any
				// other type adds nothing.
				switch (category.Type)
				{
					case CustomizeCastleType.CUSTOMIZE_BACKGROUND:
						bundleNames.Add(CustomizeBackgroundLoader.GetFullBundleName(defaultItem.PrefabName.ToLower()));
						bundleNames.Add(CustomizedCastleBattlegroundLoader.GetBackgroundBundleName(defaultItem.BattlePrefabName.ToLower()));
						break;
					case CustomizeCastleType.CUSTOMIZE_BRIDGE:
						bundleNames.Add(CustomizeBridgeLoader.GetFullBundleName(defaultItem.PrefabName.ToLower()));
						bundleNames.Add(CustomizedCastleBattlegroundLoader.GetBridgeBundleName(defaultItem.BattlePrefabName.ToLower()));
						break;
					case CustomizeCastleType.CUSTOMIZE_WALLS:
					case CustomizeCastleType.CUSTOMIZE_WINDOWS:
					case CustomizeCastleType.CUSTOMIZE_ROOFTOP:
						bundleNames.Add(BaseCustomizeMaterialTextureLoader.GetFullBundleName(defaultItem.TextureName.ToLower()));
						break;
				}
			}
			
			return bundleNames;
		}
	}
}
