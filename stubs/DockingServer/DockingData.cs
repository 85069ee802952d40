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
        public List<CodeName> Teams { get; set; } = new List<CodeName>();
        public List<CodeName> Agents { get; set; } = new List<CodeName>();
        public List<CodeName> Boxes { get; set; } = new List<CodeName>();
        public List<OrderItem> Orders { get; set; } = new List<OrderItem>();
        /// <summary>
        /// Log-ins: a client id or phone (Code) with its secret or password (Name).
        /// </summary>
        public List<CodeName> Accounts { get; set; } = new List<CodeName>();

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

    /// <summary>
    /// A team, agent, box or account: its code and name.
    /// </summary>
    public class CodeName
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A production order, served for download and added by uploads.
    /// </summary>
    public class OrderItem
    {
        public string OrderNo { get; set; }
        public string BatchNo { get; set; }
        public string ProductCode { get; set; }
        public string LineCode { get; set; }
        public string TeamCode { get; set; }
        public string PlanDate { get; set; }
        public string PeriodDate { get; set; }
        public int PlanNumber { get; set; }
    }
