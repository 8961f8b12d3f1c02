/*
 * Fills an offer tooltip with one room panel per room in the data. Init empties the rooms
 * container, then instantiates a panel prefab for each RoomInfo and hands it that entry; each
 * panel then lists its own sub-upgrades. The data classes only hold read-only references set in
 * their constructors.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.Offers.Logic;
using Sh.Rooms;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Offer
{
	public class OfferInfoTooltip : BaseTooltip
	{
		[SerializeField] Transform _roomsContent;
		[SerializeField] OfferInfoTooltipRoomPanel _roomPanelPrefab;


		public void Init(OfferInfoTooltipData data)
		{
			// Clearing first lets Init run again on the same tooltip without stacking panels from
			// an earlier call.
			UI.UIUtils.DestroyChildren(_roomsContent);

			foreach (var roomInfo in data.Rooms)
			{
				var element = Instantiate(_roomPanelPrefab, _roomsContent, false);
				element.Init(roomInfo);
			}
		}
	}

	public class OfferInfoTooltipData
	{
		public readonly ReadOnlyCollection<RoomInfo> Rooms;

		public OfferInfoTooltipData(ReadOnlyCollection<RoomInfo> rooms)
		{
			this.Rooms = rooms;
		}

		public class RoomInfo
		{
			public readonly RoomBase Room;
			public readonly IEnumerable<IImprovableByOfferRoomContent> SubUpgrades;
			public readonly int TargetGrade;

			public RoomInfo(RoomBase room, int targetGrade, IEnumerable<IImprovableByOfferRoomContent> subUpgrades)
			{
				this.Room = room;
				this.TargetGrade = targetGrade;
				this.SubUpgrades = subUpgrades;
			}
		}
	}
}
