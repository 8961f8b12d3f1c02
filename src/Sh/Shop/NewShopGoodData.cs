using System;

namespace Sh.Shop
{
	/// <summary>
	/// Whether one good counts as new: it is new while it can be bought and the player has not seen
	/// it since it became buyable (seen state kept per account), and, for goods with a
	/// mark-as-new time, only for that long after it became buyable.
	/// </summary>
	public class NewShopGoodData
	{
		private readonly Action _onChanged;
		private bool _available;
		private bool _showed;
		private int _availableSince;

		public IShopGoodEntity ShopGood { get; private set; }

		private NewShopGoodData( IShopGoodEntity shopGood, bool available, Action onChanged )
		{
			ShopGood = shopGood;
			_available = available;
			_onChanged = onChanged;
			_availableSince = GameTime.ServerTime;
			_showed = SharedData.AccountDependent.LoadBool( ShowedKey, false );
		}

		public static NewShopGoodData Create( IShopGoodEntity shopGood, bool available, Action onChanged )
		{
			return new NewShopGoodData( shopGood, available, onChanged );
		}

		private string ShowedKey
		{
			get { return "new_shop_good_showed_" + ShopGood.GetId().AsString(); }
		}

		/// <summary>
		/// A good that becomes buyable again is new again.
		/// </summary>
		public void SetAvailable( bool available )
		{
			if( available == _available )
			{
				return;
			}

			_available = available;
			if( available )
			{
				_availableSince = GameTime.ServerTime;
				SetShowed( false );
			}
			_onChanged();
		}

		/// <summary>
		/// Seeing a good that can be bought ends its being new.
		/// </summary>
		public void Showed( bool canBuy )
		{
			if( canBuy && !_showed )
			{
				SetShowed( true );
				_onChanged();
			}
		}

		public void Purchased()
		{
			if( !_showed )
			{
				SetShowed( true );
				_onChanged();
			}
		}

		public bool Recalculate()
		{
			if( !_available || _showed )
			{
				return false;
			}

			return !ShopGood.HasMarkAsNewSeconds() || GameTime.ServerTime - _availableSince < ShopGood.GetMarkAsNewSeconds();
		}

		private void SetShowed( bool showed )
		{
			_showed = showed;
			SharedData.AccountDependent.SaveBool( ShowedKey, showed );
		}
	}
}
