/*
 * Feeds an inventory slot its emptiness, size, icon, color, rarity, type, stack count,
 * restrictions, id and decorators.
 */
using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public interface IInventoryItemRefreshAdapter
	{
		bool IsEmpty();

		Vector2 OverrideSizeDelta(Vector2 defaultSizeDelta);

		/// <summary>
		/// Takes a throbber object and returns a bool.
		/// </summary>
		bool TryLoadIconAsync(Image image, GameObject throbber);
		Sprite GetIcon();

		bool HasColor();
		Color GetColor();

		/// <summary>
		/// This is nullable, so an item may report no rarity.
		/// </summary>
		Rarity? GetRarity();
		Settings.EquipmentType GetEquipmentType();

		bool IsChest();
		bool ShouldDisplayAsStack();
		int GetCount();

		IList<Restriction> GetRestrictions();

		int GetId();

		void ProvideDecorators(InventoryItemDecoratorProvider decoratorProvider, InventoryItemSlotOptions options);
	}
}
