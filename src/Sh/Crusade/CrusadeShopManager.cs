using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Crusade
{
    /// <summary>
    /// A mercenary slot of the crusade's battle shop: the unit it offers, its price from the shop
    /// settings (free in a promo crusade when the slot says so) and whether it is bought.
    /// </summary>
    public class CrusadeMercenaryShopItem
    {
        private readonly MercenaryByFighterStat.Types.MercenarySlot _slot;
        private readonly bool _isPromo;

        public CrusadeMercenaryShopItem(MercenaryByFighterStat.Types.MercenarySlot slot, CrusadeUnit mercenary, bool isBought, bool isPromo)
        {
            _slot = slot;
            MercenaryEntry = mercenary;
            IsBought = isBought;
            _isPromo = isPromo;
        }

        public int SlotId
        {
            get { return _slot.SlotId; }
        }

        public CrusadeUnit MercenaryEntry { get; private set; }

        public bool IsBought { get; internal set; }

        public bool IsFreeInPromo
        {
            get { return _isPromo && _slot.IsFreeInPromo; }
        }

        public int GetPriceInDiamonds()
        {
            return IsFreeInPromo ? 0 : _slot.Diamonds;
        }
    }

    /// <summary>
    /// A spell good of the crusade's battle shop: the spell, how many it gives, its price, and
    /// whether it is already bought (each good sells once per crusade).
    /// </summary>
    public class CrusadeSpellShopItem
    {
        private readonly SpellsByThrone.Types.SpellSlot _slot;

        public CrusadeSpellShopItem(SpellsByThrone.Types.SpellSlot slot, bool isBought)
        {
            _slot = slot;
            IsBought = isBought;
        }

        public int Id
        {
            get { return _slot.Id; }
        }

        public int SpellId
        {
            get { return _slot.SpellId; }
        }

        public bool IsBought { get; internal set; }

        public int GetSpellCount()
        {
            return _slot.Count;
        }

        public int GetPriceInDiamonds()
        {
            return _slot.Diamonds;
        }

        public bool IsSoldOut()
        {
            return IsBought;
        }
    }

    /// <summary>
    /// The crusade's battle shop: mercenaries offered by the squad's average fighter stat and
    /// spells by throne, from the server's shop state; purchases go to the server, and the unit or
    /// spell bought comes back through the crusade's response handlers.
    /// </summary>
    public class CrusadeShopManager
    {
        private int _throne;
        private int _avgFighterStat;
        private bool _isPromo;

        public event Action MercenaryBought;

        public Dictionary<int, CrusadeMercenaryShopItem> Mercenaries { get; } = new Dictionary<int, CrusadeMercenaryShopItem>();

        public Dictionary<int, CrusadeSpellShopItem> Spells { get; } = new Dictionary<int, CrusadeSpellShopItem>();

        public void Init(int throne, int avgFighterStat, bool isPromo, IList<Sh.ServerInteraction.CrusadeBattleShop.Types.Mercenary> mercenaries, IList<int> boughtSpellGoodIds)
        {
            _throne = throne;
            _avgFighterStat = avgFighterStat;
            _isPromo = isPromo;

            Mercenaries.Clear();
            foreach (var slot in GetMercenaryShopSettings().CategoriesList.SelectMany(category => category.SlotsList))
            {
                var mercenary = mercenaries.FirstOrDefault(m => m.SlotId == slot.SlotId);
                if (mercenary != null)
                {
                    Mercenaries[slot.SlotId] = new CrusadeMercenaryShopItem(slot, mercenary.Unit, mercenary.IsBought, isPromo);
                }
            }

            Spells.Clear();
            foreach (var slot in GetSpellShopSettings().CategoriesList.SelectMany(category => category.SpellsList))
            {
                Spells[slot.Id] = new CrusadeSpellShopItem(slot, boughtSpellGoodIds.Contains(slot.Id));
            }
        }

        public MercenaryByFighterStat GetMercenaryShopSettings()
        {
            return DataHelper.Crusade.GetMercenaryShopSettings(_avgFighterStat);
        }

        public SpellsByThrone GetSpellShopSettings()
        {
            return DataHelper.Crusade.GetSpellShopSettings(_throne);
        }

        public bool HasPromoMercenaryAvailable()
        {
            return _isPromo && Mercenaries.Values.Any(m => m.IsFreeInPromo && !m.IsBought);
        }

        public void BuyMercenary(CrusadeMercenaryShopItem item, Action onComplete)
        {
            Send(BaseRequest.Types.Type.BUY_CRUSADE_MERCENARY, item.SlotId, item.GetPriceInDiamonds(), () =>
            {
                item.IsBought = true;
                if (MercenaryBought != null)
                {
                    MercenaryBought();
                }
            }, onComplete);
        }

        public void BuySpell(CrusadeSpellShopItem item, Action onComplete)
        {
            Send(BaseRequest.Types.Type.BUY_CRUSADE_SPELL, item.Id, item.GetPriceInDiamonds(), () => item.IsBought = true, onComplete);
        }

        /// <summary>
        /// The price is taken from the crusade's diamonds and the good marked bought only when the
        /// server sold it; onDone runs after any answer.
        /// </summary>
        private static void Send(BaseRequest.Types.Type type, int id, int diamonds, Action onBought, Action onDone)
        {
            var request = new ExtendedGameRequest<ShopGoodIdRequest>(type, ShopGoodIdRequest.Cmd, new ShopGoodIdRequest(id));
            request.SetAnyResponseCompleteDelegate(response =>
            {
                if (response.Type != BaseResponse.Types.Type.ERROR)
                {
                    Main.Instance.Session.CrusadeManager.Active.DeltaResources(ResourceType.DIAMOND, -diamonds);
                    onBought();
                }
                onDone();
            }, error => onDone());
            ServerConnector.Instance.Send(request);
        }
    }
}
