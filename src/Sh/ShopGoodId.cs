/*
 * Shop good identifiers: each kind maps to an int and a string. Two ids are equal when they have
 * the same runtime type and the same string. The string also feeds the hash code, so equal ids
 * hash alike.
 */
namespace Sh
{
	public abstract class ShopGoodId
	{
		public abstract int AsInt();
		public abstract string AsString();

		public static bool operator == ( ShopGoodId r1, ShopGoodId r2 )
		{
			if( ReferenceEquals( null, r1 ) && ReferenceEquals( null, r2 ) )
			{
				return true;
			}
			if( ReferenceEquals( null, r1 ) || ReferenceEquals( null, r2 ) )
			{
				return false;
			}
			// Example: DefaultShopGoodId(7) and OfferShopGoodId(7) share AsInt 7 but are unequal
			// here because their types differ.
			if( r1.GetType() != r2.GetType() )
			{
				return false;
			}
			return r1.AsString() == r2.AsString();
		}

		public static bool operator != ( ShopGoodId r1, ShopGoodId r2 )
		{
			return !( r1 == r2 );
		}

		public override int GetHashCode()
		{
			return AsString().GetHashCode();
		}

		private bool Equals( ShopGoodId other )
		{
			// The other != null test goes through the overloaded operator, not a plain reference
			// check.
			return other != null && this == other;
		}

		public override bool Equals( object obj )
		{
			if( ReferenceEquals( null, obj ) )
			{
				return false;
			}
			if( ReferenceEquals( this, obj ) )
			{
				return true;
			}
			if( obj.GetType() != GetType() )
			{
				return false;
			}
			return Equals( ( ShopGoodId )obj );
		}
	}

	public class DefaultShopGoodId : ShopGoodId
	{
		private readonly int _id;

		public DefaultShopGoodId( int id )
		{
			_id = id;
		}

		public override int AsInt()
		{
			return _id;
		}

		public override string AsString()
		{
			return _id.ToString();
		}
	}

	public class EmptyShopGoodId : ShopGoodId
	{
		/// <summary>
		/// Created lazily on the first read of Instance; AsInt is 0 for it.
		/// </summary>
		private static EmptyShopGoodId _instance;

		private EmptyShopGoodId(){}

		public static ShopGoodId Instance
		{
			get
			{
				if( _instance == null )
				{
					_instance = new EmptyShopGoodId();
				}
				return _instance;
			}
		}

		public override int AsInt()
		{
			return 0;
		}

		public override string AsString()
		{
			return "empty_id";
		}
	}

	public class OfferShopGoodId : ShopGoodId
	{
		private readonly int _id;

		public OfferShopGoodId( int id )
		{
			_id = id;
		}

		public override int AsInt()
		{
			return _id;
		}

		public override string AsString()
		{
			return "offer_good_" + _id;
		}
	}

	public class GroupShopGoodId : ShopGoodId
	{
		private readonly int _id;

		/// <summary>
		/// Shared counter: the first GroupShopGoodId gets 0, the next gets 1, and so on for the
		/// life of the process.
		/// </summary>
		private static int _maxId;

		public GroupShopGoodId()
		{
			_id = _maxId;
			_maxId++;
		}

		public override int AsInt()
		{
			return _id;
		}

		public override string AsString()
		{
			return "group_id_"+ _id;
		}
	}
}
