/*
 * Tracks which shop goods count as new, keeping one NewShopGoodData per good keyed by the id
 * string. InitWithLocation fills it from all group goods and from offer goods outside
 * ALL_CATEGORIES. It also subscribes to room construction, so finishing a throne room re-reads
 * each good's CanBuy. Queries ask each data object to recalculate, while shows and purchases feed
 * it; ChangedEvent is raised on adds, on data change callbacks and once at the end of init.
 */
using System.Collections.Generic;
using Sh.Settings;
using System.Linq;
using Sh.Rooms;
using Sh.Utils.Log;

namespace Sh.Shop
{
	public class NewShopGoods
	{
		public readonly LockableVoidEvent ChangedEvent = new LockableVoidEvent();

		/// <summary>
		/// Keys come from ShopGoodId.AsString, whose prefixes keep a default id 5 ("5") apart from
		/// an offer id 5 ("offer_good_5").
		/// </summary>
		private readonly Dictionary <string, NewShopGoodData> _shopGoodIdToData = new Dictionary<string, NewShopGoodData>();

		/// <summary>
		/// Set only at the end of init; until then IsNewGood does not log missing goods.
		/// </summary>
		private bool _inited;

		internal NewShopGoods(){}

		public void InitWithLocation( BaseLocation location ) 
		{
			// The event stays locked while every Add below calls it, and is called once more
			// before unlocking.
			ChangedEvent.Lock();
			_shopGoodIdToData.Clear();

			var groupGoods = DataHelper.Shop.GetAllGoods();
			foreach( var shopGood in groupGoods )
			{
				Add( shopGood );
			}

			foreach( var shopGood in GetOfferGoods() )
			{
				Add( shopGood );
			}

			location.Rooms.OnRoomConstructionComplete += OnRoomConstructed;

			ChangedEvent.Call();
			ChangedEvent.Unlock();
			_inited = true;
		}

		private IEnumerable< IShopGoodEntity > GetOfferGoods()
		{
			return Main.Instance.Session.Offers.GetShopGoods().Where( shopGood => shopGood.GetCategory() != CategoryType.ALL_CATEGORIES );
		}

		private void OnNewGoodChanged()
		{
			ChangedEvent.Call();
		}

		private void OnRoomConstructed( RoomBase newRoom )
		{
			if( newRoom.Room.Type == Room.Types.Type.THRONE )
			{
				FullRecount();
			}
		}

		public void ShopGoodShowed( IShopGoodEntity shopGood )
		{
			if( !_shopGoodIdToData.ContainsKey( shopGood.GetId().AsString() ) )
			{
				// Offer goods in ALL_CATEGORIES are left out at init, so missing goods in that
				// category are not logged.
				if( shopGood.GetCategory() != CategoryType.ALL_CATEGORIES )
				{
					Logger.Error( "no shop good " + shopGood.GetId() + " in dictionary" );
				}
				return;
			}
			var data = _shopGoodIdToData[ shopGood.GetId().AsString() ];
			data.Showed( shopGood.CanBuy() );
		}

		public bool HasAny()
		{
			return _shopGoodIdToData.Any( (pair) => pair.Value.ShopGood.IsVisibleGood() && IsNewGood( pair.Value.ShopGood ) );
		}

		public int CountInCategory( CategoryType shopCategory )
		{
			return _shopGoodIdToData.Count( ( pair ) => pair.Value.ShopGood.IsInCategory( shopCategory ) && pair.Value.ShopGood.IsVisibleGood() && IsNewGood( pair.Value.ShopGood ) );
		}

		public int CountTotal()
		{
			return _shopGoodIdToData.Count( ( pair ) => pair.Value.ShopGood.IsVisibleGood() && IsNewGood( pair.Value.ShopGood ) );
		}

		public bool IsNewGood( IShopGoodEntity shopGood )
		{
			if( !_shopGoodIdToData.ContainsKey( shopGood.GetId().AsString() ) )
			{
				if( _inited && shopGood.GetCategory() != CategoryType.ALL_CATEGORIES )
				{
					Logger.Error( "no shop good " + shopGood.GetId() + " in dictionary" );
				}
				return false;
			}
			// The answer comes from Recalculate, so HasAny and both counts recompute every stored
			// good on each call.
			return _shopGoodIdToData[ shopGood.GetId().AsString() ].Recalculate();
		}

		private void FullRecount()
		{
			ChangedEvent.Lock();

			RecountGoods( DataHelper.Shop.GetAllGoods() );
			RecountGoods( GetOfferGoods() );

			// Unlike init, no explicit Call is made before unlocking.
			ChangedEvent.Unlock();
		}

		private void RecountGoods( IEnumerable< IShopGoodEntity > goods )
		{
			foreach( var good in goods )
			{
				RecountGood( good );
			}
		}

		private void RecountGood( IShopGoodEntity shopGood )
		{
			if( !_shopGoodIdToData.ContainsKey( shopGood.GetId().AsString() ) )
			{
				// Missing goods that belong to a group are not logged.
				if( !DataHelper.Shop.IsShopGoodInGroup( shopGood ) )
				{
					Logger.Error( "no shop good " + shopGood.GetId() + " in dictionary" );
				}
				return;
			}
			var data = _shopGoodIdToData[ shopGood.GetId().AsString() ];
			data.SetAvailable( shopGood.CanBuy() );
		}

		public void Purchased( IShopGoodEntity shopGood )
		{
			if( !_shopGoodIdToData.ContainsKey( shopGood.GetId().AsString() ) )
			{
				if( !DataHelper.Shop.IsShopGoodInGroup( shopGood ) )
				{
					Logger.Error( "no shop good " + shopGood.GetId() + " in dictionary" );
				}
				return;
			}
			var data = _shopGoodIdToData[ shopGood.GetId().AsString() ];
			data.Purchased();
		}

		public void Add( IShopGoodEntity newGood )
		{
			if( _shopGoodIdToData.ContainsKey( newGood.GetId().AsString() ) )
			{
				Logger.Error( "NewShopGoods.Add already contains " + newGood.GetId().AsString() );
				return;
			}
			// The data starts with the current CanBuy value and gets OnNewGoodChanged as its
			// change callback.
			_shopGoodIdToData.Add( newGood.GetId().AsString(), NewShopGoodData.Create( newGood, newGood.CanBuy(), OnNewGoodChanged ) );
			RecountGood( newGood );
			ChangedEvent.Call();
		}

		public void Remove( IShopGoodEntity newGood )
		{
			if( !_shopGoodIdToData.ContainsKey( newGood.GetId().AsString() ) )
			{
				if( newGood.GetCategory() != CategoryType.ALL_CATEGORIES )
				{
					Logger.Error("NewShopGoods.Remove no good");
				}
				return;
			}
			// Removing does not raise ChangedEvent.
			_shopGoodIdToData.Remove( newGood.GetId().AsString() );
		}
	}
}
