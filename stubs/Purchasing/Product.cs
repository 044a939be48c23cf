// Stand-in for Unity IAP's Product, ProductDefinition and ProductType (billing stand-in: plain data; the public Product(id, type) lets a test make a product).
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        public ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get { return true; } }

        public Product(string id, ProductType type)
            : this(new ProductDefinition(id, id))
        {
        }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }
}
