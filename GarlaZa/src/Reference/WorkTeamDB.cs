/*
 * Provides static helpers for WorkTeamTable in a SQLite file. Each method builds its own
 * DBHelperSQLite from the file path, composes one SQL statement and runs it through Modify or
 * Select. Insert and update bind values as named parameters. Delete and select append the caller's
 * where text verbatim. CreateTable should run first on a new file so the table exists.
 */
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.IO;

namespace GarlaZa.Reference {
    /// <summary>
    /// 工作班组库
    /// </summary>
    public class WorkTeamDB {
        /// <summary>
        /// 创建table
        /// </summary>
        public static void CreateTable(string file) {
            //数据库
            DBHelperSQLite db = new DBHelperSQLite(file);

            // The table is created only when the file is absent at this check; an existing file is
            // left as it is.
            if (!File.Exists(file)) {
                // Every column is text and Id has no key or uniqueness constraint, so inserting
                // the same Id twice stores two rows.
                string strSQL = @"CREATE TABLE [WorkTeamTable] (
                              [Id] NVARCHAR2(50), 
                              [Name] NVARCHAR2(50), 
                              [Member] NVARCHAR2(100), 
                              [Duration] NVARCHAR2(100), 
                              [Remarks] NVARCHAR2(100));";

                db.Modify(strSQL);
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        public static int InsertTable(string file, WorkTeamInfo info) {
            //数据库
            DBHelperSQLite db = new DBHelperSQLite(file);

            string strSql = @"INSERT INTO WorkTeamTable(Id,Name,Member,Duration,Remarks) 
                    VALUES(@Id,@Name,@Member,@Duration,@Remarks)";

            // Each name must match a placeholder in the statement above.
            List<SQLiteParameter> paralist = new List<SQLiteParameter>() {
                db.CreateValueParameter("@Id",info.Id),
                db.CreateValueParameter("@Name",info.Name),
                db.CreateValueParameter("@Member",info.Member),
                db.CreateValueParameter("@Duration",info.Duration),
                db.CreateValueParameter("@Remarks",info.Remarks)
            };

            return db.Modify(strSql, paralist);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static int DeleteTable(string file, string strWhere = "") {
            //数据库
            DBHelperSQLite db = new DBHelperSQLite(file);
            string strSql = "delete from WorkTeamTable";
            if (!string.IsNullOrEmpty(strWhere)) {
                // strWhere is raw SQL without the WHERE keyword: "Id='01'" gives "delete from
                // WorkTeamTable where Id='01'". A null or empty strWhere deletes every row.
                strSql += " where " + strWhere;
            }
            return db.Modify(strSql);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static int UpdateTable(string file, WorkTeamInfo info) {
            //数据库
            DBHelperSQLite db = new DBHelperSQLite(file);

            // Id is only matched, never set. Every row with that Id receives the new values, and
            // an Id with no row changes nothing.
            string strSql = @"UPDATE WorkTeamTable SET Name=@Name,Member=@Member,Duration=@Duration,Remarks=@Remarks
                WHERE Id=@Id";
            List<SQLiteParameter> paralist = new List<SQLiteParameter>() {
                db.CreateValueParameter("@Id",info.Id),
                db.CreateValueParameter("@Name",info.Name),
                db.CreateValueParameter("@Member",info.Member),
                db.CreateValueParameter("@Duration",info.Duration),
                db.CreateValueParameter("@Remarks",info.Remarks)
            };

            return db.Modify(strSql, paralist);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public static DataTable SelectTable(string file, string strWhere = "") {
            //数据库
            DBHelperSQLite db = new DBHelperSQLite(file);

            string strSql = "SELECT * FROM WorkTeamTable";
            if (!string.IsNullOrEmpty(strWhere)) {
                // This uses the same raw where-text rule as delete; with no filter, all rows are
                // returned.
                strSql += " where " + strWhere;
            }

            // The single SELECT yields one result set, which is why the first table is taken.
            return db.Select(strSql).Tables[0];
        }
    }
}
