/*
 * Shop good that sells a room at a set grade and stack size. It resolves the Room settings on
 * demand and adds a room availability check to the base buy rules. Helper predicates test the
 * room's type, its training stat or its stored resource types.
 */
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI.Dialogs;
using Sh.Utils;

namespace Sh
{
    public class RoomGoodEntity : BaseShopGoodEntity<RoomGood, RoomGoodEntity>
    {
        private Room _room;

        protected override IPurchaseAction CreatePurchaseAction()
        {
            return null;
        }

        protected override RoomGood GetExtension(ShopGood shopGood)
        {
            return shopGood.GetExtension(RoomGood.Ext);
        }

        public override int GetCount()
        {
            return 1;
        }

        public Room GetRoom()
        {
            // The ?? cache only holds a non-null room, so a lookup that returns null is repeated
            // on every call.
            return _room ??
                   (_room = DataHelper.GetRoom(ShopGoodExtension.RoomId, ShopGoodExtension.Grade,
                       ShopGoodExtension.StackSize));
        }

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.Room;
        }

        public override bool CanBuy()
        {
            // The room check runs first and && short-circuits, so base.CanBuy is not evaluated
            // when the room is unavailable.
            return CanBuyRoom() && base.CanBuy();
        }

        public override bool ContainsResources(ResourceType resourceType)
        {
            return false;
        }

        private bool CanBuyRoom()
        {
            var checker = CheckerCaseFactory.CreateForRoomAvailableCheck(GetRoom(), ShopGoodExtension);
            return ComplexChecker.Check(checker);
        }

        public bool IsRoomOfType(Room.Types.Type type)
        {
            return GetRoom() != null && GetRoom().Type == type;
        }

        public bool IsTrainingRoomWithStat(UnitStat stat)
        {
            // A null room or a non-training room gives false before the training extension is
            // read.
            if (GetRoom() == null || GetRoom().Type != Room.Types.Type.TRAINING)
            {
                return false;
            }

            return GetRoom().GetExtension(TrainingRoomArticle.Ext).Stat == stat;
        }

        public bool IsStorageRoomWithResourceType(ResourceType resourceType)
        {
            if (GetRoom() == null || GetRoom().Type != Room.Types.Type.STORAGE)
            {
                return false;
            }

            // The storage extension is read only after the room is confirmed as a STORAGE room.
            // The result is true when any storage entry has the given resource type.
            return GetRoom().GetExtension(StorageArticle.Ext).Storage.ValuesList
                .Any(item => item.Type == resourceType);
        }

        public int GetRoomId()
        {
            return ShopGoodExtension.RoomId;
        }

        public CheckerCase CreateCheckerForBuildRoom()
        {
            return CheckerCaseFactory.CreateForBuildRoom(this, GetRoom(), ShopGoodExtension);
        }

        public CheckerCase CreateCheckerForRoomAvailable()
        {
            // Builds the same checker that CanBuyRoom evaluates, but returns it unevaluated to the
            // caller.
            return CheckerCaseFactory.CreateForRoomAvailableCheck(GetRoom(), ShopGoodExtension);
        }
    }
}
