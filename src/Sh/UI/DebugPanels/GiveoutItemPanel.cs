/*
 * Debug panel that asks the server to add an item: it reads an integer id and a dropdown-chosen
 * item type, checks the id against the matching local data table, shows a result message, and
 * sends an ADD_ITEM request only when the check passes.
 */
using System;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI.DebugPanels
{
	public class GiveoutItemPanel : MonoBehaviour
	{
		[SerializeField] private InputField _itemId;
		[SerializeField] private Dropdown _itemTypeDropdown;

		private ItemEntry.Types.Type GetTypeFromDropDown()
		{
			var value = _itemTypeDropdown.value;
			// Dropdown indices 0 to 5 map to item types by position, so the dropdown's option
			// order must match this switch; any other index throws.
			switch (value)
			{
				case 0:
					return ItemEntry.Types.Type.EQUIPMENT_ITEM;
				case 1:
					return ItemEntry.Types.Type.CHEST_ITEM;
				case 2:
					return ItemEntry.Types.Type.CRAFT_PIECE_ITEM;
				case 3:
					return ItemEntry.Types.Type.EQUIPMENT_VIEW_ITEM;
				case 4:
					return ItemEntry.Types.Type.GEM_STONE_ITEM;
				case 5:
					return ItemEntry.Types.Type.RUNE_ITEM;
				default:
					throw new ArgumentException("unexpected int value " + value);
			}
		}

		public void SendRequestItem()
		{
			// An empty field sends nothing; non-numeric text makes int.Parse throw.
			if (string.IsNullOrEmpty(_itemId.text))
			{
				return;
			}

			var id = int.Parse(_itemId.text);
			var itemType = GetTypeFromDropDown();
			if (!CheckExistingId(id, itemType))
			{
				return;
			}

			var request = new ExtendedGameRequest<AddItemRequest>(
				BaseRequest.Types.Type.ADD_ITEM,
				AddItemRequest.Cmd,
				new AddItemRequest(itemType, id));
			ServerConnector.Instance.Send(request);
		}

		/// <summary>
		/// Looks the id up in the data table for the given type and shows a message either way,
		/// white on success or in the warning colour with a per-type text on failure.
		/// </summary>
		private static bool CheckExistingId(int id, ItemEntry.Types.Type type)
		{
			bool hasId;
			string message = "Предмет успешно добавлен.";
			switch (type)
			{
				case ItemEntry.Types.Type.EQUIPMENT_ITEM:
					hasId = DataHelper.EquipmentData.HasEquipment(id);
					if (!hasId)
					{
						message = "Отсутствует ид в списке предметов снаряжения!";
					}
					break;
				case ItemEntry.Types.Type.CHEST_ITEM:
					hasId = DataHelper.Chests.HasChest(id);
					if (!hasId)
					{
						message = "Отсутствует ид в списке сундуков!";
					}
					break;
				case ItemEntry.Types.Type.CRAFT_PIECE_ITEM:
					hasId = DataHelper.Craft.HasCraftPiece(id);
					if (!hasId)
					{
						message = "Отсутствует ид в списке ингредиентов для крафта!";
					}
					break;
				case ItemEntry.Types.Type.EQUIPMENT_VIEW_ITEM:
					hasId = DataHelper.EquipmentData.HasEquipmentView(id);
					if (!hasId)
					{
						message = "Отсутствует ид в списке обликов!";
					}
					break;
				case ItemEntry.Types.Type.GEM_STONE_ITEM:
					hasId = DataHelper.Gemstones.HasGemstone(id);
					if (!hasId)
					{
						message = "Отсутствует ид в списке камней для крафта!";
					}
					break;
				case ItemEntry.Types.Type.RUNE_ITEM:
					hasId = DataHelper.Runes.HasRune(id);
					if (!hasId)
					{
						message = "Отсутствует ид в списке рун!";
					}
					break;
				default:
					// Only the six types mapped from the dropdown reach this method, so this
					// branch catches any other enum value.
					throw new ArgumentOutOfRangeException("type", type, null);
			}
			Main.Instance.GuiManager.ShowMessage(message, hasId ? Color.white : ColorUtils.Warning);
			return hasId;
		}
	}
}
