// Stand-in for the partners' web services: what they serve for download, loaded from a JSON file.
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace DockingServer
{
    public class DockingData
    {
        public List<ProductItem> Products { get; set; } = new List<ProductItem>();
        public List<PurchaseItem> Purchases { get; set; } = new List<PurchaseItem>();
        public List<WarehouseItem> Warehouses { get; set; } = new List<WarehouseItem>();

        public static DockingData Load(string file)
        {
            return JsonConvert.DeserializeObject<DockingData>(File.ReadAllText(file));
        }
    }

    /// <summary>
    /// A product; PartnerId is the partner's own number for it.
    /// </summary>
    public class ProductItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string PackageSize { get; set; }
        public string RelationPackages { get; set; }
        public string PartnerId { get; set; }
        public string Series { get; set; }
    }

    /// <summary>
    /// A purchase (warehouse entry) order for one product.
    /// </summary>
    public class PurchaseItem
    {
        public string Code { get; set; }
        public string SiteCode { get; set; }
        public string Sku { get; set; }
        public string ProductName { get; set; }
        public int Count { get; set; }
    }

    public class WarehouseItem
    {
        public int Id { get; set; }
        public string SiteCode { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string CustomerCode { get; set; }
        public string Secret { get; set; }
    }
}
