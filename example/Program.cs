/*
 * Runs the libraries once from end to end. It picks the partner service URL, loads a user and
 * fills the product catalogue from the partner through a DownLoadDataEvent handler. It then writes
 * two packing records into SC_Lv2Lv3Table under one order serial and uploads that order, waiting
 * for CompleteEvent. Unless --batch is given, it finally opens a small window whose buttons open
 * the user and product management screens.
 */
using GarlaZa;
using GarlaZa.DB;
using GarlaZa.DK;
using GarlaZa.Reference;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// A host of the two libraries: users, the product catalogue downloaded from a partner, a code,
    /// and one upload job. Usage: Example.exe [partner service url] [--batch]
    /// (--batch leaves out the window with the user and product screens).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The first argument that starts with http is taken as the URL, so --batch may come
            // before or after it; without one, the local default is used.
            string url = args.FirstOrDefault(a => a.StartsWith("http")) ?? "http://127.0.0.1:8090";

            UserManager.GetUser("GarlaZa 示例");

            // The catalogue is filled from the partner's product list.
            ProductManager.DownLoadDataEvent += (string content, out List<ProductInfo> list) =>
            {
                // A null result from GetProduct becomes an empty array, so the handler then
                // returns an empty list rather than throwing in Select.
                var found = InterfaceDockingZALDARIA.GetProduct(url, new InterfaceDockingZALDARIA.ProductEntity { productId = "" }, out string info) ?? new InterfaceDockingZALDARIA.ProductData[0];
                list = found.Select(p => new ProductInfo { Id = p.productId, Name = p.productName, PackageSize = p.PackageSize, RelationPackages = p.RelationPackages, Description = p.Description }).ToList();
            };
            ProductManager.Initialization(true, true, true);
            Console.WriteLine("产品: " + string.Join(", ", ProductManager.SelectData("").Rows.Cast<System.Data.DataRow>().Select(r => r["Id"] + " " + r["Name"])));
            Console.WriteLine("码: " + ConventionCode.GetLevelPureCode1("L01"));

            // What the packing line records: two boxes in one case.
            DBHelperSQLite db = DBManager.GetHelper(DBType.SQLite);
            // The serial has twelve digits, down to the second, so two runs within the same second
            // write under the same serial.
            string orderSN = "SN" + DateTime.Now.ToString("yyMMddHHmmss");
            // Each pair is Lv2Code then Lv3Code; both pairs share C1 plus the serial, which puts
            // the two boxes in one case.
            foreach (var row in new[] { new[] { "B1" + orderSN, "C1" + orderSN }, new[] { "B2" + orderSN, "C1" + orderSN } })
            {
                db.Modify("insert into SC_Lv2Lv3Table(Lv2Code,Lv3Code,OrderSN,OrderNo,BatchNo,ProductCode,CodeDate,ProduceDate) values (@Lv2Code,@Lv3Code,@OrderSN,'NO001','B001','P001',@Now,@Now)",
                    new List<SQLiteParameter> { db.CreateValueParameter("@Lv2Code", row[0]), db.CreateValueParameter("@Lv3Code", row[1]), db.CreateValueParameter("@OrderSN", orderSN), db.CreateValueParameter("@Now", DateTime.Now) });
            }

            var done = new ManualResetEvent(false);
            DataUploadingZALDARIA.MessageEvent += info => Console.WriteLine(info);
            DataUploadingZALDARIA.CompleteEvent += info => { Console.WriteLine(info); done.Set(); };
            DataUploadingZALDARIA.StartHandle(orderSN, "NO001", "B001", "P001", DBType.SQLite, url);
            // Returns when CompleteEvent fires or after 60 seconds, whichever comes first; after a
            // timeout the program carries on just as it would after completion.
            done.WaitOne(60000);

            if (args.Contains("--batch")) return;
            var form = new Form { Text = "GarlaZa 示例", Size = new System.Drawing.Size(360, 160) };
            var users = new Button { Text = "用户管理", Location = new System.Drawing.Point(30, 40), Size = new System.Drawing.Size(120, 40) };
            var products = new Button { Text = "产品管理", Location = new System.Drawing.Point(190, 40), Size = new System.Drawing.Size(120, 40) };
            users.Click += (sender, e) => UserManager.UserManagment();
            products.Click += (sender, e) => new ProductManagerForm(true, true).ShowDialog(form);
            form.Controls.Add(users);
            form.Controls.Add(products);
            Application.Run(form);
        }
    }
}
