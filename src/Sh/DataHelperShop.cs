/*
 * Builds the shop's catalogue of good entities from two sources: the shop message passed in and a
 * list of good views read from the data stream. PreloadData, run by SetDataReader, first turns the
 * views into groups. It then walks the shop goods in order and adds to _goods either a standalone
 * entity or the group the good belongs to, each group only once. The query methods search _goods,
 * so grouped goods are found through their group entity rather than one by one. Clear empties both
 * lists and the view reader but leaves the shop message alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperShop : IDataHelperElement
    {
        private readonly IMessageWrapper<Settings.Shop> _data;
        private readonly IMessagesCollection<ShopGoodView> _groupsData;
        private readonly List<IShopGoodEntity> _goods;
        private readonly List<IShopGoodGroup> _groups;
        
        /// <summary>
        /// The shop message comes from outside and is not given the reader here, so it must already
        /// hold its data when SetDataReader runs PreloadData.
        /// </summary>
        public DataHelperShop(IMessageWrapper<Settings.Shop> shop)
        {
            _data = shop;
            _groupsData = MessagesReaderFactory.CreateForRepeated(ShopGoodView.DefaultInstance,
                714u);
            _goods = new List<IShopGoodEntity>();
            _groups = new List<IShopGoodGroup>();
        }
 
        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _groupsData.SetDataReader(reader);
            PreloadData();
        }

        public void Clear()
        {
            _groupsData.Clear();
            _goods.Clear();
            _groups.Clear();
        }
        
        private void PreloadData()
        {
            var shop = ShopManager.GetShop<NormalShop>();
            // Views that the factory cannot turn into a group come back as null and are dropped.
            foreach (var viewGood in _groupsData.GetCollection())
            {
                var group = ShopGoodEntitiesFactory.CreateShopGoodGroup(viewGood, _data.GetMessage().GoodsList, shop);
                if (group == null)
                {
                    continue;
                }

                _groups.Add(group);
            }

            var goods = _data.GetMessage().GoodsList;
            // Example: goods 1, 2 and 3 with one group holding 2 and 3 give _goods = [entity 1,
            // group], with the group placed where its first member appears. The cast needs every
            // group to also implement IShopGoodEntity.
            foreach (var shopGood in goods)
            {
                var group = TrySelectGroup(shopGood.Id, _groups);
                if (group == null)
                {
                    _goods.Add(ShopGoodEntitiesFactory.CreateShopGoodEntity(shopGood, shop));
                }
                else if(!_goods.Contains((IShopGoodEntity) group))
                {
                    _goods.Add((IShopGoodEntity) group);
                }
            }
        }

        public IEnumerable<CategoryDescription> CategoriesList
        {
            get { return _data.GetMessage().CategoriesList; }
        }

        /// <summary>
        /// Returns the first group with a member whose id matches, so a good listed in two groups
        /// is attributed to the earlier one; null means the good is ungrouped.
        /// </summary>
        private static IShopGoodGroup TrySelectGroup(int shopGoodId, List<IShopGoodGroup> goodGroups)
        {
            for (int i = 0; i < goodGroups.Count; i++)
            {
                var group = goodGroups[i];
                for (int j = 0; j < group.GetShopGoods().Count; j++)
                {
                    var shopGood = group.GetShopGoods()[j];
                    if (shopGood.GetId().AsInt() == shopGoodId)
                    {
                        return group;
                    }
                }
            }

            return null;
        }

        public IShopGoodEntity GetShopGood(int id)
        {
            var shopGood = GetFirstShopGood(entity => entity.GetId().AsInt() == id);
            if (shopGood == null)
            {
                Logger.ErrorFormat("No ShopGood for id {0}", id);
            }
            return shopGood;
        }

        private IShopGoodEntity GetFirstShopGood(Func<IShopGoodEntity, bool> predicate)
        {
            return _goods.FirstOrDefault(predicate);
        }

        /// <summary>
        /// FindAll returns a new list, so callers can change the result without touching the
        /// catalogue.
        /// </summary>
        public IList<IShopGoodEntity> GetGoods(Func<IShopGoodEntity, bool> predicate)
        {
            return _goods.FindAll(entity => predicate(entity));
        }

        public List<IShopGoodEntity> GetAllGoods()
        {
            // Unlike GetGoods, this hands out the catalogue list itself, so changes made by
            // callers change the shop's contents.
            return _goods;
        }
        
        public bool IsShopGoodInGroup(IShopGoodEntity shopGood)
        {
            foreach (var group in _groups)
            {
                // Looks through each group's member list; a good counts as grouped if any group
                // lists it.
                if (group.GetShopGoods().Contains(shopGood))
                {
                    return true;
                }
            }

            return false;
        }
        
        public IList<IShopGoodEntity> GetInCategory(CategoryType category)
        {
            return GetGoods(entity => entity.IsInCategory(category));
        }
        
        public IList<IShopGoodEntity> GetGoodsByType(ShopGoodContentType contentType)
        {
            return GetGoods(entity => entity.GetShopGoodType() == contentType);
        }
        
        public IShopGoodEntity GetShopGoodWithRoomType(Room.Types.Type roomType)
        {
            // Unlike the other room lookups, a Room-type entry that is not a RoomGoodEntity is
            // logged as an error here before it is skipped.
            return _goods.FirstOrDefault(entity =>
            {
                if (entity.GetShopGoodType() != ShopGoodContentType.Room)
                {
                    return false;
                }
                var room = entity as RoomGoodEntity;
                if (room == null)
                {
                    Logger.Error("GetShopGoodWithRoom ROOM_GOOD is not RoomGoodEntity");
                    return false;
                }
                return room.IsRoomOfType(roomType);
            });
        }

        public IShopGoodEntity GetShopGoodWithRoom(int roomId)
        {
            return GetFirstShopGood(entity => entity.GetShopGoodType() == ShopGoodContentType.Room &&
                                              entity is RoomGoodEntity && ((RoomGoodEntity) entity).GetRoomId() == roomId);
        }

        public RoomGoodEntity GetShopGoodWithRoom(Room.Types.Type roomType)
        {
            // Returns null when no room good has a room of that type.
            return GetFirstShopGood(entity => entity.GetShopGoodType() == ShopGoodContentType.Room &&
                                              entity is RoomGoodEntity && ((RoomGoodEntity) entity).GetRoom().Type == roomType) as RoomGoodEntity;
        }

        public CategoryDescription GetShopCategoryDescription(CategoryType categoryType)
        {
            var categories = _data.GetMessage().CategoriesList;
            foreach (var category in categories)
            {
                if (category.Type == categoryType)
                {
                    return category;
                }
            }
            
            // An unknown category gets CategoryDescription.DefaultInstance rather than null.
            return CategoryDescription.DefaultInstance;
        }

        public IShopGoodEntity GetRoomShopGoodForTraining(Settings.UnitStat unitStat)
        {
            return GetFirstShopGood(entity => entity.GetShopGoodType() == ShopGoodContentType.Room &&
                                              entity is RoomGoodEntity &&
                                              ((RoomGoodEntity) entity).IsTrainingRoomWithStat(unitStat));
        }

        public IShopGoodEntity GetRoomShopGoodForStorage(ResourceType resourceType)
        {
            // This filters on the economy category rather than on the Room content type used by
            // the other room lookups.
            return GetFirstShopGood(entity => entity.GetCategory() == CategoryType.ECONOMY_CATEGORY &&
                                              entity is RoomGoodEntity &&
                                              ((RoomGoodEntity) entity).IsStorageRoomWithResourceType(resourceType));
        }
        
        public PremiumGoodEntity GetPremiumShopGoodEntity()
        {
           var entity = GetFirstShopGood(e => e.GetCategory() == CategoryType.DIAMOND_CATEGORY && e is PremiumGoodEntity);
           return entity as PremiumGoodEntity;
        }

        /// <summary>
        /// Static and independent of the shop data: returns the first STORAGE room whose storage
        /// lists the resource type, or null. A storage with an empty values list never matches,
        /// since All is true on an empty sequence.
        /// </summary>
        public static Room GetStorageRoomByResource(ResourceType resourceType)
        {
            var rooms = DataHelper.GetAllRooms();
            foreach (var room in rooms)
            {
                if (room.Type != Room.Types.Type.STORAGE)
                {
                    continue;
                }

                var storageRoom = room.GetExtension(StorageArticle.Ext);
                if (storageRoom.Storage.ValuesList.All(value => value.Type != resourceType))
                {
                    continue;
                }

                return room;
            }

            return null;
        }

        public  IShopGoodEntity GetShopGoodWithDiamond(int diamondId)
        {
            // Only DiamondGoodEntity entries are considered; the first with the diamond id is
            // returned, or null if none has it.
            return _goods.OfType<DiamondGoodEntity>()
                .Where((entity, index) => entity.GetDiamondId() == diamondId).FirstOrDefault();
        }
    }
}
