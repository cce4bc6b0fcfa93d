// Stand-in for Unity IAP's Product and ProductMetadata: a store product as the billing stand-in (MelreRen.IAP) hands it out.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal readonly string id;

        public Product(string id, string localizedPriceString)
        {
            this.id = id;
            metadata = new ProductMetadata { localizedPriceString = localizedPriceString };
        }

        public ProductMetadata metadata { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }
}
