/*
 * Exercises the product and work-team catalogues through their static managers and through their
 * WinForms screens, deleting ProductInfo.db or WorkTeamInfo.db beside the program so each test
 * starts without a catalogue file. Each screen test registers a handler with Ui.WhenShown before
 * the click that opens the form. It collects message-box texts through Ui.Answer(messages.Add),
 * records grid rows at each stage, and asserts on all of them after the outer screen handler has
 * returned. Product builds a record, TypeAhead imitates typing into a ComboBox, and Rows flattens
 * a grid for comparison.
 */
using DSkin.Controls;
using GarlaZa.Reference;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Jobs 3 to 6: the product and work-team catalogues and their management screens.
    /// </summary>
    public class CatalogueTests
    {
        /// <summary>
        /// Paths under Application.StartupPath, the folder the catalogues use; deleting them at the
        /// start of a test removes any rows left by earlier tests.
        /// </summary>
        private static readonly string productFile = Path.Combine(Application.StartupPath, "ProductInfo.db");
        private static readonly string teamFile = Path.Combine(Application.StartupPath, "WorkTeamInfo.db");

        /// <summary>
        /// Description and PackageSize are fixed. The default ratio "10:1" has the "n:m" form the
        /// insert screen accepts: the screen test below shows "24" rejected and "24:1" saved.
        /// </summary>
        private static ProductInfo Product(string id, string name, string ratio = "10:1")
        {
            return new ProductInfo { Id = id, Name = name, PackageSize = "500ml", RelationPackages = ratio, Description = "7" };
        }

        /// <summary>
        /// Setting Text from code is not user typing, so the protected OnTextUpdate is invoked by
        /// reflection to run the type-ahead filtering that tests then read from Items.
        /// </summary>
        private static void TypeAhead(ComboBox box, string text)
        {
            box.Text = text;
            typeof(ComboBox).GetMethod("OnTextUpdate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// First two cells joined by "/", so a row with Id A1 and name 矿泉水 gives "A1/矿泉水".
        /// </summary>
        private static string[] Rows(DSkinGridList grid)
        {
            return grid.Rows.Select(r => r.Cells[0].Text + "/" + r.Cells[1].Text).ToArray();
        }

        [Fact]
        public void ProductCatalogueCalls()
        {
            File.Delete(productFile);
            // With the file deleted, Initialization takes its first rows from this handler: P1 and
            // P2 appear in the LoadIdName list below.
            ProductManager.DownLoadDataEventHandler download = (string content, out List<ProductInfo> list) => list = new List<ProductInfo> { Product("P1", "牛奶"), Product("P2", "酸奶") };
            ProductManager.DownLoadDataEvent += download;
            try
            {
                Assert.True(ProductManager.Initialization(false, false, true));
            }
            finally
            {
                // The event is static, so the handler is removed in finally, even when
                // Initialization fails, and cannot feed later tests.
                ProductManager.DownLoadDataEvent -= download;
            }
            // A name with a single quote, which Selectlike and SelectData must then handle as
            // data.
            Assert.True(ProductManager.Insert(Product("P3", "O'Brien")));
            ProductManager.Insert(new List<ProductInfo> { Product("Q4", "果汁"), Product("Q5", "咖啡") });
            var p2 = ProductManager.SelectDataById("P2");
            p2.Name = "老酸奶";
            Assert.True(ProductManager.Update(p2));
            Assert.True(ProductManager.Delete("Q5"));
            // Deleting the same Id a second time reports false.
            Assert.False(ProductManager.Delete("Q5"));
            Assert.Equal("老酸奶", ProductManager.SelectDataById("P2").Name);
            Assert.Null(ProductManager.SelectDataById("Q5"));
            // Searching with a fragment that contains the quote finds only P3.
            Assert.Equal(new[] { "P3" }, ProductManager.Selectlike("O'B").Rows.Cast<System.Data.DataRow>().Select(r => r["Id"].ToString()));
            // SelectData takes a row filter: Ids starting with P, minus 牛奶, leaves P2 and P3.
            Assert.Equal(2, ProductManager.SelectData("Id like 'P%' and Name <> '牛奶'").Rows.Count);

            var box = new ComboBox();
            Assert.True(ProductManager.LoadIdName(box));
            // Items are "Id Name" in catalogue order, with P2's new name and without the deleted
            // Q5.
            Assert.Equal(new[] { "P1 牛奶", "P2 老酸奶", "P3 O'Brien", "Q4 果汁" }, box.Items.Cast<string>());
            TypeAhead(box, "奶");
            // Typing 奶 narrows the list to items containing it.
            Assert.Equal(new[] { "P1 牛奶", "P2 老酸奶" }, box.Items.Cast<string>());
            var ids = new ComboBox();
            ProductManager.LoadId(ids, "Id like 'Q%'");
            Assert.Equal(new[] { "Q4" }, ids.Items.Cast<string>());
            // The box was loaded with only Q4, yet typing P3 lists P3, so type-ahead searches the
            // whole catalogue and not just the filtered list.
            TypeAhead(ids, "P3");
            Assert.Equal(new[] { "P3" }, ids.Items.Cast<string>());

            var view = new ListView();
            Assert.True(ProductManager.LoadData(view));
            // The third row's five columns are Id, Name, PackageSize, RelationPackages and
            // Description.
            Assert.Equal(new[] { "P3", "O'Brien", "500ml", "10:1", "7" }, view.Items[2].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        }

        [Fact]
        public void ProductScreenOpensOnANewCatalogueAndEditsIt()
        {
            ProductManager.Initialization(true, true);
            // The file is deleted after Initialization, so the screen below opens with no
            // catalogue file.
            File.Delete(productFile);
            string[] listed = null, edited = null, downloaded = null;
            var messages = new List<string>();
            ProductManager.DownLoadDataEventHandler download = (string content, out List<ProductInfo> list) => list = new List<ProductInfo> { Product("D1", "下载品") };
            Ui.WhenShown<ProductManagerForm>(screen =>
            {
                var grid = Ui.Find<DSkinGridList>(screen);
                // First save with ratio "24" gives the format warning; the second, with "24:1",
                // succeeds. These are the first two entries in messages.
                Ui.WhenShown<ProductInsertForm>(insert =>
                {
                    Ui.Field<TextBox>(insert, "dTextBoxId").Text = "A1";
                    Ui.Field<TextBox>(insert, "dTextBoxName").Text = "矿泉水";
                    Ui.Field<TextBox>(insert, "dTextBoxPackageSize").Text = "550ml";
                    Ui.Field<TextBox>(insert, "dTextBoxRelationPackages").Text = "24";
                    Ui.Answer(messages.Add);
                    Ui.Click(insert, "保存");
                    Ui.Field<TextBox>(insert, "dTextBoxRelationPackages").Text = "24:1";
                    Ui.Answer(messages.Add);
                    Ui.Click(insert, "保存");
                });
                Ui.Click(screen, "新增");
                // Saving the existing Id A1 again gives the "already exists" message; 取消 then
                // closes the form, so listed still holds only A1.
                Ui.WhenShown<ProductInsertForm>(insert =>
                {
                    Ui.Field<TextBox>(insert, "dTextBoxId").Text = "A1";
                    Ui.Field<TextBox>(insert, "dTextBoxName").Text = "重复";
                    Ui.Field<TextBox>(insert, "dTextBoxPackageSize").Text = "1";
                    Ui.Field<TextBox>(insert, "dTextBoxRelationPackages").Text = "1:1";
                    Ui.Answer(messages.Add);
                    Ui.Click(insert, "保存");
                    Ui.Click(insert, "取消");
                });
                Ui.Click(screen, "新增");
                listed = Rows(grid);

                Ui.WhenShown<ProductModifyForm>(modify =>
                {
                    // The Id box is disabled on the modify form, so only the name can change.
                    Assert.False(Ui.Find<TextBox>(modify, t => t.Text == "A1").Enabled);
                    Ui.Find<TextBox>(modify, t => t.Text == "矿泉水").Text = "纯净水";
                    Ui.Answer(messages.Add);
                    Ui.Click(modify, "保存");
                });
                // The 编辑 label inside the first row is clicked with a MouseClick event to open the
                // modify form for that row.
                Ui.Mouse(Ui.Find<Label>(grid.Controls[0], b => b.Text == "编辑"), "MouseClick");
                edited = Rows(grid);

                // The delete confirmation is answered with 是, and its text is not added to
                // messages.
                Ui.Answer(null, "是");
                Ui.Mouse(Ui.Find<Label>(grid.Controls[0], b => b.Text == "删除"), "MouseClick");
                Assert.Empty(grid.Rows);

                ProductManager.DownLoadDataEvent += download;
                // With a download handler attached, 下载 replaces the empty grid with the handler's
                // D1 row.
                Ui.Click(screen, "下载");
                ProductManager.DownLoadDataEvent -= download;
                downloaded = Rows(grid);
                screen.Close();
            });
            Assert.True(ProductManager.LoadData(new ListView()));
            Assert.Equal(new[] { "A1/矿泉水" }, listed);
            Assert.Equal(new[] { "A1/纯净水" }, edited);
            Assert.Equal(new[] { "D1/下载品" }, downloaded);
            // Only the four answers given through messages.Add are recorded, in the order the
            // saves happened.
            Assert.Equal(new[] { "请正确填写包装关系！(如：10:1)", "添加成功！", "代码:A1的产品信息已经存在！", "修改成功！" }, messages);
        }

        [Fact]
        public void TeamCatalogueAndScreen()
        {
            WorkTeamManager.Initialization(true, true);
            File.Delete(teamFile);
            var messages = new List<string>();
            string[] listed = null, edited = null, downloaded = null;
            WorkTeamManager.DownLoadDataEventHandler download = (out List<WorkTeamInfo> list) => list = new List<WorkTeamInfo> { new WorkTeamInfo { Id = "T9", Name = "夜班", Member = "3", Duration = "8" } };
            Ui.WhenShown<TeamManagerForm>(screen =>
            {
                var grid = Ui.Find<DSkinGridList>(screen);
                Ui.WhenShown<TeamInsertForm>(insert =>
                {
                    // Member is left empty, so the first save gives "请正确填写班组信息！"; filling it lets
                    // the second save succeed.
                    var boxes = new[] { "T1", "早班", "", "8" };
                    for (int i = 0; i < boxes.Length; i++)
                        Ui.Field<TextBox>(insert, new[] { "dTextBoxId", "dTextBoxName", "dTextBoxMember", "dTextBoxDuration" }[i]).Text = boxes[i];
                    Ui.Answer(messages.Add);
                    Ui.Click(insert, "保存");
                    Ui.Field<TextBox>(insert, "dTextBoxMember").Text = "张三";
                    Ui.Answer(messages.Add);
                    Ui.Click(insert, "保存");
                });
                Ui.Click(screen, "新增");
                listed = Rows(grid);
                Ui.WhenShown<TeamModifyForm>(modify =>
                {
                    Ui.Field<TextBox>(modify, "dTextBoxName").Text = "白班";
                    Ui.Answer(messages.Add);
                    Ui.Click(modify, "保存");
                });
                Ui.Mouse(Ui.Find<Label>(grid.Controls[0], b => b.Text == "编辑"), "MouseClick");
                edited = Rows(grid);
                // Download runs before the delete here, so the deletion below removes the
                // downloaded T9 and leaves the grid empty.
                WorkTeamManager.DownLoadDataEvent += download;
                Ui.Click(screen, "下载");
                WorkTeamManager.DownLoadDataEvent -= download;
                downloaded = Rows(grid);
                Ui.Answer(null, "是");
                Ui.Mouse(Ui.Find<Label>(grid.Controls[0], b => b.Text == "删除"), "MouseClick");
                Assert.Empty(grid.Rows);
                screen.Close();
            });
            var view = new ListView();
            Assert.True(WorkTeamManager.LoadData(view));
            Assert.Equal(new[] { "T1/早班" }, listed);
            Assert.Equal(new[] { "T1/白班" }, edited);
            Assert.Equal(new[] { "T9/夜班" }, downloaded);
            // Three messages, since this test tries no duplicate Id.
            Assert.Equal(new[] { "请正确填写班组信息！", "添加成功！", "修改成功！" }, messages);

            Assert.True(WorkTeamManager.Insert(new WorkTeamInfo { Id = "T2", Name = "中班", Member = "李四", Duration = "6" }));
            // A team with only Id and Name; the Id lists and LoadData count below include it.
            WorkTeamManager.Insert(new List<WorkTeamInfo> { new WorkTeamInfo { Id = "X3", Name = "晚班" } });
            Assert.True(WorkTeamManager.Update(new WorkTeamInfo { Id = "T2", Name = "中班2", Member = "李四", Duration = "7" }));
            Assert.Equal("7", WorkTeamManager.SelectDataById("T2").Duration);
            // Only 晚班 contains 晚.
            Assert.Single(WorkTeamManager.Selectlike("晚").Rows);
            Assert.Single(WorkTeamManager.SelectData("Id='T2'").Rows);
            var box = new ComboBox();
            WorkTeamManager.LoadIdName(box);
            TypeAhead(box, "T");
            // Type-ahead on "T" keeps T2 and drops X3 晚班.
            Assert.Equal(new[] { "T2 中班2" }, box.Items.Cast<string>());
            var ids = new ComboBox();
            WorkTeamManager.LoadId(ids);
            // With no filter, LoadId lists every Id left in the catalogue.
            Assert.Equal(new[] { "T2", "X3" }, ids.Items.Cast<string>());
            WorkTeamManager.LoadData(view);
            Assert.Equal(2, view.Items.Count);
            Assert.True(WorkTeamManager.Delete("X3"));
            // After deletion, SelectDataById gives null.
            Assert.Null(WorkTeamManager.SelectDataById("X3"));
        }
    }
}
