/*
 * Keeps work team records (Id, Name, Member, Duration, Remarks) in a database file beside the
 * executable, reached through WorkTeamDB, and fills combo boxes and list views from it. Records
 * can be refreshed from whatever handler is attached to DownLoadDataEvent. A refresh replaces the
 * stored rows only when the handler returns at least one record. When the file is missing, the
 * loaders create the table and open TeamManagerForm instead of filling the control. Initialization
 * sets the two flags passed to that form, so calling it first controls them.
 */
using DSkin;
using DSkin.Controls;
using DSkin.Forms;
using HandyFrame;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    public class WorkTeamManager
    {
        /// <summary>
        /// The out parameter makes the subscriber supply the downloaded records. With several
        /// subscribers, the value assigned by the last one invoked is the one the caller sees.
        /// </summary>
        public delegate void DownLoadDataEventHandler(out List<WorkTeamInfo> list);
        public static event DownLoadDataEventHandler DownLoadDataEvent;

        /// <summary>
        /// Every method reads and writes this one file in the application's startup folder.
        /// </summary>
        static readonly string fileName = Application.StartupPath + @"\WorkTeamInfo.db";
        /// <summary>
        /// Both flags start true and are overwritten only by Initialization; each TeamManagerForm
        /// opened here receives them.
        /// </summary>
        static bool downLoadEnabled = true;
        static bool handleEnabled = true;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public static bool Initialization(bool DownLoadReust = false, bool HandleReust = false, bool IniDownLoad = false)
        {
            // The parameters default to false, so calling Initialization() with no arguments turns
            // both flags off, unlike the field defaults.
            downLoadEnabled = DownLoadReust;
            handleEnabled = HandleReust;
            if (!File.Exists(fileName))
            {
                WorkTeamDB.CreateTable(fileName);
            }
            if (IniDownLoad)
            {
                List<WorkTeamInfo> list = DownLoadDataMethod();

                // An empty result counts as a failed download and leaves the stored rows as they
                // are. Otherwise Delete("") passes an empty filter to DeleteTable before each
                // downloaded record is inserted.
                if(list.Count>0)
                {
                    Delete("");
                    for (int i = 0; i < list.Count; i++)
                    {
                        Insert(list[i]);
                    }
                    DebugHelper.WriteLine("班组信息下载成功...");
                }
                else
                {
                    DebugHelper.WriteLine("班组信息下载失败...");
                }
            }
            // Returns true whether or not the download worked; a failure shows up only in the
            // debug output.
            return true;
        }

        /// <summary>
        /// Gives back an empty list when nothing is subscribed, so callers can test Count without a
        /// null check.
        /// </summary>
        public static List<WorkTeamInfo> DownLoadDataMethod()
        {
            List<WorkTeamInfo> list = new List<WorkTeamInfo>();
            if (DownLoadDataEvent != null)
                DownLoadDataEvent(out list);
            return list;
        }

        /// <summary>
        /// 将对应描述加入下拉选项（加载ID到编辑框）
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="strWhere">限制查询条件</param>
        public static bool LoadId(ComboBox comboBox, string strWhere = "", bool download = false)
        {
            // On a missing file, no items are loaded: the table is created and the team form is
            // shown modally. The method then returns true, and the caller must call again to fill
            // the box.
            if (!File.Exists(fileName))
            {
                WorkTeamDB.CreateTable(fileName);
                new TeamManagerForm(downLoadEnabled, handleEnabled).ShowDialog();
                return true;
            }

            // Uses the same replace-all-on-success refresh as Initialization, before the box is
            // filled.
            if (download)
            {
                List<WorkTeamInfo> list = DownLoadDataMethod();

                if (list.Count > 0)
                {
                    Delete("");
                    for (int i = 0; i < list.Count; i++)
                    {
                        Insert(list[i]);
                    }
                    DebugHelper.WriteLine("产品信息下载成功...");
                }
                else
                {
                    DebugHelper.WriteLine("产品信息下载失败...");
                }
            }

            comboBox.Items.Clear();
            // A non-empty strWhere replaces the unfiltered result with a second, filtered query.
            DataTable dt = WorkTeamDB.SelectTable(fileName, "");
            if (!string.IsNullOrEmpty(strWhere))
            {
                dt = WorkTeamDB.SelectTable(fileName, strWhere);
            }
            WorkTeamInfo info = new WorkTeamInfo();
            foreach (DataRow row in dt.Rows)
            {
                info.Id = row["Id"].ToString();
                info.Name = row["Name"].ToString();
                info.Member = row["Member"].ToString();
                info.Duration = row["Duration"].ToString();
                info.Remarks = row["Remarks"].ToString();
                comboBox.Items.Add(info.Id);
            }
            // Editable combo boxes get type-to-filter behaviour. Each non-empty edit reloads the
            // items with Ids containing the text; for example, typing A1 gives the filter " Id
            // like '%A1%'". Clearing the text leaves the previous items in place.
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350;
                comboBox.TextUpdate += (sender, e) =>
                {
                    ComboBox box = sender as ComboBox;
                    if ((box.Text != null) && (box.Text != ""))
                    {
                        box.Items.Clear();
                        DataTable matches = WorkTeamDB.SelectTable(fileName, " Id like '%" + EscapeSql(box.Text) + "%'");
                        foreach (DataRow row in matches.Rows)
                        {
                            info.Id = row["Id"].ToString();
                            info.Name = row["Name"].ToString();
                            info.Member = row["Member"].ToString();
                            info.Duration = row["Duration"].ToString();
                            info.Remarks = row["Remarks"].ToString();
                            box.Items.Add(info.Id);
                        }
                        // Refilling Items can move the caret, so it is put back after the typed
                        // text before the list drops down.
                        box.SelectionStart = box.Text.Length;
                        box.Cursor = Cursors.Default;
                        box.DroppedDown = true;
                    }
                };
            }
            return true;
        }

        /// <summary>
        /// 将对应描述加入下拉选项（加载ID 名称到编辑框）
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="strWhere">限制查询条件</param>
        public static bool LoadIdName(ComboBox comboBox, string strWhere = "", bool download = false)
        {
            if (!File.Exists(fileName))
            {
                WorkTeamDB.CreateTable(fileName);
                new TeamManagerForm(downLoadEnabled, handleEnabled).ShowDialog();
                return true;
            }

            if (download)
            {
                List<WorkTeamInfo> list = DownLoadDataMethod();

                if (list.Count > 0)
                {
                    Delete("");
                    for (int i = 0; i < list.Count; i++)
                    {
                        Insert(list[i]);
                    }
                    DebugHelper.WriteLine("产品信息下载成功...");
                }
                else
                {
                    DebugHelper.WriteLine("产品信息下载失败...");
                }
            }

            comboBox.Items.Clear();
            DataTable dt = WorkTeamDB.SelectTable(fileName, "");
            if (!string.IsNullOrEmpty(strWhere))
            {
                dt = WorkTeamDB.SelectTable(fileName, strWhere);
            }
            WorkTeamInfo info = new WorkTeamInfo();
            foreach (DataRow row in dt.Rows)
            {
                info.Id = row["Id"].ToString();
                info.Name = row["Name"].ToString();
                info.Member = row["Member"].ToString();
                info.Duration = row["Duration"].ToString();
                info.Remarks = row["Remarks"].ToString();
                // Each item shows Id and Name joined by a space; for example, Id T01 and Name Day
                // give "T01 Day".
                comboBox.Items.Add(info.Id + " " + info.Name);
            }
            if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                comboBox.DropDownHeight = 350;
                comboBox.TextUpdate += (sender, e) =>
                {
                    ComboBox box = sender as ComboBox;
                    if ((box.Text != null) && (box.Text != ""))
                    {
                        box.Items.Clear();
                        // Typed text matches a substring of either the Id or the Name column.
                        DataTable matches = WorkTeamDB.SelectTable(fileName, " Id like '%" + EscapeSql(box.Text) + "%' or  Name like '%" + EscapeSql(box.Text) + "%'");
                        foreach (DataRow row in matches.Rows)
                        {
                            info.Id = row["Id"].ToString();
                            info.Name = row["Name"].ToString();
                            info.Member = row["Member"].ToString();
                            info.Duration = row["Duration"].ToString();
                            info.Remarks = row["Remarks"].ToString();
                            box.Items.Add(info.Id + " " + info.Name);
                        }
                        box.SelectionStart = box.Text.Length;
                        box.Cursor = Cursors.Default;
                        box.DroppedDown = true;
                    }
                };
            }
            return true;
        }

        /// <summary>
        /// Fills the list view with one row per record: Id as the item text, then subitems in the
        /// order Name, Member, Duration, Remarks, so the view's columns must follow that order. It
        /// offers no download step.
        /// </summary>
        public static bool LoadData(ListView listView)
        {
            if (!File.Exists(fileName))
            {
                WorkTeamDB.CreateTable(fileName);
                new TeamManagerForm(downLoadEnabled, handleEnabled).ShowDialog();
                return true;
            }
            listView.Items.Clear();
            DataTable dt = WorkTeamDB.SelectTable(fileName, "");
            WorkTeamInfo info = new WorkTeamInfo();
            foreach (DataRow row in dt.Rows)
            {
                info.Id = row["Id"].ToString();
                info.Name = row["Name"].ToString();
                info.Member = row["Member"].ToString();
                info.Duration = row["Duration"].ToString();
                info.Remarks = row["Remarks"].ToString();

                ListViewItem item = new ListViewItem();
                item.Text = info.Id;
                item.SubItems.Add(info.Name);
                item.SubItems.Add(info.Member);
                item.SubItems.Add(info.Duration);
                item.SubItems.Add(info.Remarks);
                listView.Items.Add(item);
            }
            return true;
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool Insert(WorkTeamInfo info)
        {
            // Returns true when WorkTeamDB reports at least one affected row.
            return WorkTeamDB.InsertTable(fileName, info) > 0;
        }

        /// <summary>
        /// 插入多条
        /// </summary>
        /// <param name="list"></param>
        public static void Insert(List<WorkTeamInfo> list)
        {
            // Per-record results are ignored, so a failed insert doesn't stop the remaining ones.
            foreach (WorkTeamInfo info in list)
            {
                WorkTeamDB.InsertTable(fileName, info);
            }
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static bool Delete(string Id = "")
        {
            // A null or empty Id leaves the filter empty. Any other Id is matched exactly, with
            // quotes doubled; for example, O'B becomes " Id='O''B'". Returns true when at least
            // one row was removed.
            string where = "";
            if (!string.IsNullOrEmpty(Id))
            {
                where = " Id='" + EscapeSql(Id) + "'";

            }
            return WorkTeamDB.DeleteTable(fileName, where) > 0;
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        public static bool Update(WorkTeamInfo info)
        {
            // WorkTeamDB chooses the target row from the fields of info; returns true when at
            // least one row changed.
            return WorkTeamDB.UpdateTable(fileName, info) > 0;
        }

        /// <summary>
        /// 模糊搜索
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DataTable Selectlike(string data)
        {
            // Empty input sends no filter. Otherwise rows whose Id or Name contains the text are
            // returned.
            string where = "";
            if (!string.IsNullOrEmpty(data))
            {
                where = " Id like '%" + EscapeSql(data) + "%' or Name like '%" + EscapeSql(data) + "%'";
            }
            return WorkTeamDB.SelectTable(fileName, where);
        }

        /// <summary>
        /// The filter is passed on unchanged, so the caller must build and quote it.
        /// </summary>
        public static DataTable SelectData(string strWhere)
        {
            return WorkTeamDB.SelectTable(fileName, strWhere);
        }


        public static WorkTeamInfo SelectDataById(string Id)
        {
            // Converts only the first matching row; returns null when the query yields no table or
            // no rows.
            DataTable dt = WorkTeamDB.SelectTable(fileName, " Id='" + EscapeSql(Id) + "'");
            if (dt != null && dt.Rows.Count > 0)
            {
                return DataTableToModel(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 将datarow转为WorkTeamInfo类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static WorkTeamInfo DataTableToModel(DataRow dt)
        {
            // A database null becomes an empty string through ToString, while a missing column
            // makes the DataRow indexer throw ArgumentException.
            WorkTeamInfo info = new WorkTeamInfo();
            info.Id = dt["Id"].ToString();
            info.Name = dt["Name"].ToString();
            info.Member = dt["Member"].ToString();
            info.Duration = dt["Duration"].ToString();
            info.Remarks = dt["Remarks"].ToString();
            return info;
        }

        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside one quoted SQL literal; null is
            // returned unchanged and adds nothing when concatenated.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
