/*
 * Hosts a DockingServer Server on a free local port, loaded with fixed partner data (products, a
 * purchase, a warehouse, a team, an agent, a box, an order and two accounts), for tests of the
 * upload and download jobs. The constructor starts the server and Dispose disposes it, so an
 * instance is used in a using block. LocalProduct writes a local product for an upload job to
 * read. Run attaches to a job type's static MessageEvent and CompleteEvent by reflection, starts
 * the job, and waits for completion.
 */
using DockingServer;
using GarlaZa.Reference;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// The partners' stand-in service on a free local port, and an upload job run to its end.
    /// </summary>
    class Docking : IDisposable
    {
        public Docking()
        {
            // The Url uses the same port the server listens on, so tests reach it through Url.
            int port = TransportTests.FreePort();
            Url = "http://127.0.0.1:" + port;
            Server = new Server(port, new DockingData
            {
                Products = new List<ProductItem>
                {
                    new ProductItem { Id = "P001", Name = "纯净水", PackageSize = "550ml", RelationPackages = "2:1", PartnerId = "101", Series = "水" },
                    new ProductItem { Id = "P002", Name = "白酒", PackageSize = "500ml", RelationPackages = "2:1:1", PartnerId = "102", Series = "酒" }
                },
                Purchases = new List<PurchaseItem> { new PurchaseItem { Code = "WMS001", SiteCode = "S01", Sku = "P001", ProductName = "纯净水", Count = 10 } },
                Warehouses = new List<WarehouseItem> { new WarehouseItem { Id = 1, SiteCode = "S01", Name = "一号仓" } },
                Teams = new List<CodeName> { new CodeName { Code = "T01", Name = "早班" } },
                Agents = new List<CodeName> { new CodeName { Code = "A01", Name = "华东经销商" } },
                Boxes = new List<CodeName> { new CodeName { Code = "BOX1", Name = "周转箱" } },
                Orders = new List<OrderItem> { new OrderItem { OrderNo = "NO001", BatchNo = "B1", ProductCode = "P001", LineCode = "L01", TeamCode = "T01", PlanDate = "2026-01-01", PeriodDate = "2027-01-01", PlanNumber = 100 } },
                Accounts = new List<CodeName> { new CodeName { Code = "client01", Name = "secret01" }, new CodeName { Code = "13800000000", Name = "pass01" } }
            });
            Server.Start();
        }

        public Server Server { get; }
        public string Url { get; }

        public void Dispose()
        {
            Server.Dispose();
        }

        /// <summary>
        /// A local product, as the upload jobs read it through ProductManager.
        /// </summary>
        public static void LocalProduct(string id, string ratio, string description)
        {
            // The old row with this Id is deleted first, so the Insert writes the given ratio and
            // description even when the Id was used before.
            ProductManager.Initialization();
            ProductManager.Delete(id);
            ProductManager.Insert(new ProductInfo { Id = id, Name = "产品" + id, PackageSize = "1", RelationPackages = ratio, Description = description });
        }

        /// <summary>
        /// Starts a job and waits for its CompleteEvent; returns its messages, the last one the
        /// CompleteEvent's.
        /// </summary>
        public static List<string> Run(Type job, Action start)
        {
            // BlockingCollection is thread-safe, so handlers may add from any thread while TryTake
            // waits.
            var messages = new BlockingCollection<string>();
            var done = new BlockingCollection<string>();
            var message = job.GetEvent("MessageEvent");
            var complete = job.GetEvent("CompleteEvent");
            // The handler is the collection's Add(string) bound to the collection. CreateDelegate
            // throws unless the event's delegate type takes one string and returns void.
            var onMessage = Delegate.CreateDelegate(message.EventHandlerType, messages, typeof(BlockingCollection<string>).GetMethod("Add", new[] { typeof(string) }));
            var onComplete = Delegate.CreateDelegate(complete.EventHandlerType, done, typeof(BlockingCollection<string>).GetMethod("Add", new[] { typeof(string) }));
            // The events are static, so the target object is null.
            message.AddEventHandler(null, onMessage);
            complete.AddEventHandler(null, onComplete);
            try
            {
                start();
                // Waits up to 30000 ms for CompleteEvent; a timeout fails the test.
                Assert.True(done.TryTake(out string end, 30000));
                return messages.Concat(new[] { end }).ToList();
            }
            finally
            {
                // Handlers are removed even when the job fails or times out, so later tests do not
                // collect into these collections.
                message.RemoveEventHandler(null, onMessage);
                complete.RemoveEventHandler(null, onComplete);
            }
        }
    }
}
