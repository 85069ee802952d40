/*
 * Keeps a local product table in a database file beside the executable and feeds it to WinForms
 * combo boxes and list views. Initialization stores two permission flags and may refill the table
 * from DownLoadDataEvent, whose subscriber supplies the product list. The loaders share one
 * pattern: create the file and open ProductManagerForm when it is missing, otherwise optionally
 * refill from the download, then read rows through ProductDB. Editable combo boxes also get a
 * TextUpdate handler that re-queries with a LIKE filter as the user types. Every condition built
 * from caller text passes through EscapeSql, except SelectData, which forwards its condition as
 * given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using HandyFrame;

namespace GarlaZa.Reference
{
    public class ProductManager
    {
        /// <summary>
        /// Full path of the product database file, built from the application's startup folder, so
        /// the table always lives next to the running executable.
        /// </summary>
        static readonly string fileName = Application.StartupPath + "\\ProductInfo.db";

        /// <summary>
        /// Passed to ProductManagerForm whenever a loader finds the database file missing;
        /// Initialization overwrites it and it starts true until then.
        /// </summary>
        static bool downLoadEnabled = true;
        /// <summary>
        /// Second flag handed to ProductManagerForm alongside downLoadEnabled; also set only by
        /// Initialization.
        /// </summary>
        static bool handleEnabled = true;

        /** 初始化 */
        ///<summary>
        ///DownLoadReust:加载时是否可以下载
        ///HandleReust:可管理权限
        ///IniDownLoad:是否初始化加载所有数据
        ///</summary>
        public static bool Initialization(bool DownLoadReust = false, bool HandleReust = false, bool IniDownLoad = false)
        {
            // The flags are stored before any other step, so even a failed download leaves them
            // set for later loaders.
            downLoadEnabled = DownLoadReust;
            handleEnabled = HandleReust;

            // Creating the table before any download means the Delete and Insert calls below
            // always have a file to work on.
            if (!File.Exists(fileName))
            {
                ProductDB.CreateTable(fileName);
            }
            if (IniDownLoad)
            {
                // With no DownLoadDataEvent subscriber this returns an empty list, which lands in
                // the failure branch and leaves the existing rows untouched.
                List<ProductInfo> list = DownLoadDataMethod();
                if (list.Count > 0)
                {
                    // Existing rows are cleared only when the download produced at least one item,
                    // so an empty result never wipes the local data.
                    ProductManager.Delete();
                    for (int i = 0; i < list.Count; i++)
                        ProductManager.Insert(list[i]);
                    DebugHelper.WriteLine("产品信息下载成功...");
                }
                else
                    DebugHelper.WriteLine("产品信息下载失败...");
            }
            // The method returns true on every path, including a failed download, so the result
            // says nothing about whether data was fetched.
            return true;
        }

        /// <summary>
        /// A subscriber receives the content string and must assign the out list, which
        /// DownLoadDataMethod then returns.
        /// </summary>
        public delegate void DownLoadDataEventHandler(string content, out List<ProductInfo> list);
        /** 下载事件 */
        public static event DownLoadDataEventHandler DownLoadDataEvent;
        /** 下载数据方法 */
        public static List<ProductInfo> DownLoadDataMethod(string content = "")
        {
            List<ProductInfo> list = new List<ProductInfo>();
            // With several subscribers, each invocation rewrites list, so the caller sees the list
            // from the last handler; with none, the empty list created above is returned.
            DownLoadDataEvent?.Invoke(content, out list);
            return list;
        }
        /** 加载到下拉框 */
        public static bool LoadId(ComboBox comboBox, string strWhere = "", bool download = false)
        {
            // When the file is missing, the table is created and the management form is shown
            // modally; the method then returns without filling the combo box, so the caller sees
            // an empty box.
            if (!File.Exists(fileName))
            {
                ProductDB.CreateTable(fileName);
                new ProductManagerForm(downLoadEnabled, handleEnabled).ShowDialog();
                return true;
            }
            // The refresh uses the same rule as Initialization: replace local rows only when the
            // download is non-empty.
            if (download)
            {
                List<ProductInfo> list = DownLoadDataMethod();
                if (list.Count > 0)
                {
                    ProductManager.Delete();
                    for (int i = 0; i < list.Count; i++)
                        ProductManager.Insert(list[i]);
                    DebugHelper.WriteLine("产品信息下载成功...");
                }
                else
                    DebugHelper.WriteLine("产品信息下载失败...");
            }
            comboBox.Items.Clear();
            DataTable dt = ProductDB.SelectTable(fileName, "");
            // A non-empty strWhere replaces the unfiltered table with a second query; either way
            // the box is rebuilt from scratch because Items was cleared above.
            if (!string.IsNullOrEmpty(strWhere))
                dt = ProductDB.SelectTable(fileName, strWhere);
            ProductInfo info = new ProductInfo();
            foreach (DataRow row in dt.Rows)
            {
                info.Id = row["Id"].ToString();
                info.Name = row["Name"].ToString();
                info.PackageSize = row["PackageSize"].ToString();
                info.RelationPackages = row["RelationPackages"].ToString();
                info.Description = row["Description"].ToString();
                info.OtherField1 = row["OtherField1"].ToString();
                info.OtherField2 = row["OtherField2"].ToString();
                info.OtherField3 = row["OtherField3"].ToString();
                info.OtherField4 = row["OtherField4"].ToString();
                info.OtherField5 = row["OtherField5"].ToString();
                // Only the Id of each row is shown; the other copied fields are not used for the
                // item text.
                comboBox.Items.Add(info.Id);
            }
            // TextUpdate fires only for text the user types, so a DropDownList box, which allows
            // no typing, gets no search handler.
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350;
                // The lambda captures info and fileName, so each keystroke queries the file again
                // rather than filtering the items already loaded.
                comboBox.TextUpdate += (object sender, EventArgs e) =>
                {
                    ComboBox comb = sender as ComboBox;
                    // An emptied text box leaves the current items unchanged instead of reloading
                    // the full list.
                    if (comb.Text != null && comb.Text != "")
                    {
                        comb.Items.Clear();
                        // For typed text A1 the condition becomes " Id like '%A1%'"; a quote in
                        // the text is doubled by EscapeSql before it is embedded.
                        DataTable matches = ProductDB.SelectTable(fileName, " Id like '%" + EscapeSql(comb.Text) + "%'");
                        foreach (DataRow row in matches.Rows)
                        {
                            info.Id = row["Id"].ToString();
                            info.Name = row["Name"].ToString();
                            info.PackageSize = row["PackageSize"].ToString();
                            info.RelationPackages = row["RelationPackages"].ToString();
                            info.Description = row["Description"].ToString();
                            info.OtherField1 = row["OtherField1"].ToString();
                            info.OtherField2 = row["OtherField2"].ToString();
                            info.OtherField3 = row["OtherField3"].ToString();
                            info.OtherField4 = row["OtherField4"].ToString();
                            info.OtherField5 = row["OtherField5"].ToString();
                            // Search results are listed as bare Ids, like the rest of the box.
                            comb.Items.Add(info.Id);
                        }
                        // Clearing and refilling Items can move the caret, so it is put back at
                        // the end of the text to let typing continue.
                        comb.SelectionStart = comb.Text.Length;
                        comb.Cursor = System.Windows.Forms.Cursors.Default;
                        // Opening the drop-down shows the new matches right away while the user
                        // keeps typing.
                        comb.DroppedDown = true;
                    }
                };
            }
            return true;
        }
        /// <summary>
        /// Works like LoadId, but each item reads "Id Name", and typed text is matched against Id
        /// or Name.
        /// </summary>
        public static bool LoadIdName(ComboBox comboBox, string strWhere = "", bool download = false)
        {
            if (!File.Exists(fileName))
            {
                ProductDB.CreateTable(fileName);
                new ProductManagerForm(downLoadEnabled, handleEnabled).ShowDialog();
                return true;
            }
            if (download)
            {
                List<ProductInfo> list = DownLoadDataMethod();
                if (list.Count > 0)
                {
                    ProductManager.Delete();
                    for (int i = 0; i < list.Count; i++)
                        ProductManager.Insert(list[i]);
                    DebugHelper.WriteLine("产品信息下载成功...");
                }
                else
                    DebugHelper.WriteLine("产品信息下载失败...");
            }
            comboBox.Items.Clear();
            DataTable dt = ProductDB.SelectTable(fileName, "");
            if (!string.IsNullOrEmpty(strWhere))
                dt = ProductDB.SelectTable(fileName, strWhere);
            ProductInfo dy_Based_Parameters = new ProductInfo();
            foreach (DataRow row in dt.Rows)
            {
                dy_Based_Parameters.Id = row["Id"].ToString();
                dy_Based_Parameters.Name = row["Name"].ToString();
                dy_Based_Parameters.PackageSize = row["PackageSize"].ToString();
                dy_Based_Parameters.RelationPackages = row["RelationPackages"].ToString();
                dy_Based_Parameters.Description = row["Description"].ToString();
                dy_Based_Parameters.OtherField1 = row["OtherField1"].ToString();
                dy_Based_Parameters.OtherField2 = row["OtherField2"].ToString();
                dy_Based_Parameters.OtherField3 = row["OtherField3"].ToString();
                dy_Based_Parameters.OtherField4 = row["OtherField4"].ToString();
                dy_Based_Parameters.OtherField5 = row["OtherField5"].ToString();
                // Id and Name are joined with a single space, so a caller that needs the Id must
                // split on the first space.
                comboBox.Items.Add(dy_Based_Parameters.Id + " " + dy_Based_Parameters.Name);
            }
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350;
                comboBox.TextUpdate += (object sender, EventArgs e) =>
                {
                    ComboBox comb = sender as ComboBox;
                    if (comb.Text != null && comb.Text != "")
                    {
                        comb.Items.Clear();
                        // The search text is escaped separately for each of the two LIKE clauses,
                        // so typing ab matches rows whose Id or Name contains ab.
                        DataTable matches = ProductDB.SelectTable(fileName, " Id like '%" + EscapeSql(comb.Text) + "%' or  Name like '%" + EscapeSql(comb.Text) + "%'");
                        foreach (DataRow row in matches.Rows)
                        {
                            dy_Based_Parameters.Id = row["Id"].ToString();
                            dy_Based_Parameters.Name = row["Name"].ToString();
                            dy_Based_Parameters.PackageSize = row["PackageSize"].ToString();
                            dy_Based_Parameters.RelationPackages = row["RelationPackages"].ToString();
                            dy_Based_Parameters.Description = row["Description"].ToString();
                            dy_Based_Parameters.OtherField1 = row["OtherField1"].ToString();
                            dy_Based_Parameters.OtherField2 = row["OtherField2"].ToString();
                            dy_Based_Parameters.OtherField3 = row["OtherField3"].ToString();
                            dy_Based_Parameters.OtherField4 = row["OtherField4"].ToString();
                            dy_Based_Parameters.OtherField5 = row["OtherField5"].ToString();
                            comb.Items.Add(dy_Based_Parameters.Id + " " + dy_Based_Parameters.Name);
                        }
                        comb.SelectionStart = comb.Text.Length;
                        comb.Cursor = System.Windows.Forms.Cursors.Default;
                        comb.DroppedDown = true;
                    }
                };
            }
            return true;
        }

        /** 绑定到表格 */
        public static bool LoadData(ListView listView)
        {
            // Same missing-file path as the combo-box loaders: the list view is left as it was and
            // the method returns true.
            if (!File.Exists(fileName))
            {
                ProductDB.CreateTable(fileName);
                new ProductManagerForm(downLoadEnabled, handleEnabled).ShowDialog();
                return true;
            }
            listView.Items.Clear();
            DataTable dt = ProductDB.SelectTable(fileName, "");
            ProductInfo info = new ProductInfo();
            foreach (DataRow row in dt.Rows)
            {
                info.Id = row["Id"].ToString();
                info.Name = row["Name"].ToString();
                info.PackageSize = row["PackageSize"].ToString();
                info.RelationPackages = row["RelationPackages"].ToString();
                info.Description = row["Description"].ToString();
                info.OtherField1 = row["OtherField1"].ToString();
                info.OtherField2 = row["OtherField2"].ToString();
                info.OtherField3 = row["OtherField3"].ToString();
                info.OtherField4 = row["OtherField4"].ToString();
                info.OtherField5 = row["OtherField5"].ToString();
                // The Id is the item text and four sub-items follow in a fixed order (Name,
                // PackageSize, RelationPackages, Description), so the ListView's columns must be
                // laid out in that order; the OtherField values are read but not displayed.
                ListViewItem item = new ListViewItem()
                {
                    Text = info.Id
                };
                item.SubItems.Add(info.Name);
                item.SubItems.Add(info.PackageSize);
                item.SubItems.Add(info.RelationPackages);
                item.SubItems.Add(info.Description);
                listView.Items.Add(item);
            }
            return true;
        }
        /** 增加 */
        public static bool Insert(ProductInfo Info)
        {
            // Success means ProductDB reported more than zero affected rows for this item.
            return ProductDB.InsertTable(fileName, Info) > 0;
        }
        /** 批量插入 */
        public static void Insert(List<ProductInfo> list)
        {
            // The per-row results are ignored, so a failed insert in the middle of the batch does
            // not stop the later ones and is not reported.
            foreach (ProductInfo item in list)
                ProductDB.InsertTable(fileName, item);
        }
        /**删除 */
        public static bool Delete(string Id = "")
        {
            // With no Id, the empty condition goes to DeleteTable unchanged; the no-argument
            // Delete() calls in the loaders rely on this before reinserting a downloaded list.
            string strWhere = "";
            if (!string.IsNullOrEmpty(Id))
                strWhere = " Id='" + EscapeSql(Id) + "'";
            return ProductDB.DeleteTable(fileName, strWhere) > 0;
        }
        /** 更新 */
        public static bool Update(ProductInfo Info)
        {
            // As with Insert, true depends only on ProductDB reporting more than zero affected
            // rows.
            return ProductDB.UpdateTable(fileName, Info) > 0;
        }
        /**查询模糊*/
        public static DataTable Selectlike(string data)
        {
            string strWhere = "";
            // Blank or null input passes an empty condition; otherwise the text is matched as a
            // substring of Id or Name.
            if (!string.IsNullOrEmpty(data))
                strWhere = " Id like '%" + EscapeSql(data) + "%' or Name like '%" + EscapeSql(data) + "%'";
            return ProductDB.SelectTable(fileName, strWhere);
        }
        /** 按条件查询 */
        public static DataTable SelectData(string strWhere)
        {
            // strWhere is passed straight to ProductDB, so a caller building it from user input
            // must do its own quoting.
            return ProductDB.SelectTable(fileName, strWhere);
        }
        /** 按Id查询 */
        public static ProductInfo SelectDataById(string Id)
        {
            // Only the first matching row is converted; a null table or zero rows yields null
            // rather than an exception.
            DataTable dt = ProductDB.SelectTable(fileName, " Id='" + EscapeSql(Id) + "'");
            if (dt != null && dt.Rows.Count > 0)
                return DataTableToModel(dt.Rows[0]);
            else
                return null;
        }
        /// <summary>
        /// 转换
        /// </summary>
        public static ProductInfo DataTableToModel(DataRow dt)
        {
            // Builds a new ProductInfo for each call by reading the ten named columns, so the row
            // must contain all of them or the indexer throws.
            return new ProductInfo()
            {
                Id = dt["Id"].ToString(),
                Name = dt["Name"].ToString(),
                PackageSize = dt["PackageSize"].ToString(),
                RelationPackages = dt["RelationPackages"].ToString(),
                Description = dt["Description"].ToString(),
                OtherField1 = dt["OtherField1"].ToString(),
                OtherField2 = dt["OtherField2"].ToString(),
                OtherField3 = dt["OtherField3"].ToString(),
                OtherField4 = dt["OtherField4"].ToString(),
                OtherField5 = dt["OtherField5"].ToString()
            };
        }
        /** 转义SQL字符串中的单引号 */
        private static string EscapeSql(string value)
        {
            // Null becomes an empty string, and each single quote is doubled so that, for example,
            // it's becomes it''s inside a quoted SQL literal.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
