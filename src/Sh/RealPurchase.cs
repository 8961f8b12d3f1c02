/*
 * Holds a real-money product's per-platform store SKUs and its USD price, built directly or from
 * settings objects. Equality and hashing use only GetSku, which returns AndroidSku. Two purchases
 * with the same AndroidSku therefore compare equal even if their other SKUs or prices differ.
 */
namespace Sh
{
    public class RealPurchase
    {
        public readonly string AndroidSku;
        public readonly string IosSku;
        public readonly string SteamSku;
        public readonly float PriceUsd;

        public RealPurchase(string androidSku, string iOsSku, string steamSku, float priceUsd)
        {
            AndroidSku = androidSku;
            IosSku = iOsSku;
            PriceUsd = priceUsd;
            SteamSku = steamSku;
        }

        public RealPurchase(Settings.RealPurchase purchaseSettings)
            : this(purchaseSettings.AndroidSku, purchaseSettings.IosSku, purchaseSettings.SteamSku, purchaseSettings.PriceUSD)
        {}
        
        public RealPurchase(Settings.Diamond diamond)
            : this(diamond.SkusInfo)
        {}

        public string GetSku()
        {
            return AndroidSku;
        }
        
        public override int GetHashCode()
        {
            var sku = GetSku();
            
            // A null or empty SKU hashes to 0.
            return string.IsNullOrEmpty(sku) ? 0 : sku.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var buyingContext = obj as RealPurchase;
            
            return buyingContext != null && buyingContext.GetSku().Equals(GetSku());
        }
    }
}
