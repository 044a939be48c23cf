// Stand-in for Unity IAP's Product, ProductDefinition and ProductType (billing stand-in: plain data; the public Product(id, type) lets a test make a product).
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get { return true; } }

        public Product(string id, ProductType type)
            : this(new ProductDefinition(id, id, type))
        {
        }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }
}
