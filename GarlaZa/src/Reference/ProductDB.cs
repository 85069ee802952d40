/*
 * Static data access for a SQLite product table. Each method builds a fresh DBHelperSQLite over
 * the given database file path, assembles one SQL statement and runs it through Modify or Select.
 * CreateTable issues its CREATE TABLE only when the file is absent, so on a new path it has to run
 * before the other calls. InsertTable and UpdateTable bind all ten ProductInfo fields as
 * parameters. DeleteTable and SelectTable instead splice caller-written condition text into the
 * statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace GarlaZa.Reference
{
    class ProductDB
    {
        //创建产品表
        static public void CreateTable(string file)
        {
            // The helper is constructed before the existence check, and the check decides
            // everything: when the file is already there, no statement runs and whether it holds
            // the table is not checked.
            DBHelperSQLite databaseSQLite = new DBHelperSQLite(file);
            //创建表
            if (!File.Exists(file))
            {
                // Four columns are NOT NULL and six default to NULL. No key or unique constraint
                // is declared, so duplicate Ids are kept out only by callers, such as the insert
                // form's lookup before saving.
                string strSql = @"CREATE TABLE [ProductTable] (
                            [Id] VARCHAR(100) NOT NULL, 
                            [Name] VARCHAR(100) NOT NULL, 
                            [PackageSize] VARCHAR(100) NOT NULL, 
                            [RelationPackages] VARCHAR(100) NOT NULL, 
                            [Description] VARCHAR(100) DEFAULT NULL, 
                            [OtherField1] VARCHAR(100) DEFAULT NULL, 
                            [OtherField2] VARCHAR(100) DEFAULT NULL, 
                            [OtherField3] VARCHAR(100) DEFAULT NULL, 
                            [OtherField4] VARCHAR(100) DEFAULT NULL, 
                            [OtherField5] VARCHAR(100) DEFAULT NULL);";
                databaseSQLite.Modify(strSql);
            }

        }

        /// <summary>
        /// Binds every ProductInfo property, including any left null, to its matching column and
        /// returns Modify's int result unchanged.
        /// </summary>
        public static int InsertTable(string file,ProductInfo info)
        {
            DBHelperSQLite databaseSQLite = new DBHelperSQLite(file);
            string strSql = @"INSERT INTO ProductTable(Id,Name,PackageSize,RelationPackages,Description,OtherField1,OtherField2,OtherField3,OtherField4,OtherField5) 
                    VALUES(@Id,@Name,@PackageSize,@RelationPackages,@Description,@OtherField1,@OtherField2,@OtherField3,@OtherField4,@OtherField5)";
            List<SQLiteParameter> listParameter = new List<SQLiteParameter>()
            {
                databaseSQLite.CreateValueParameter("@Id",info.Id),
                databaseSQLite.CreateValueParameter("@Name",info.Name),
                databaseSQLite.CreateValueParameter("@PackageSize",info.PackageSize),
                databaseSQLite.CreateValueParameter("@RelationPackages",info.RelationPackages),
                databaseSQLite.CreateValueParameter("@Description",info.Description),
                databaseSQLite.CreateValueParameter("@OtherField1",info.OtherField1),
                databaseSQLite.CreateValueParameter("@OtherField2",info.OtherField2),
                databaseSQLite.CreateValueParameter("@OtherField3",info.OtherField3),
                databaseSQLite.CreateValueParameter("@OtherField4",info.OtherField4),
                databaseSQLite.CreateValueParameter("@OtherField5",info.OtherField5)
            };
            return databaseSQLite.Modify(strSql, listParameter);
        }

        /// <summary>
        /// With no condition the statement has no WHERE and removes every row. Otherwise strWhere
        /// is a bare condition, e.g. "Id='A1'" yields "delete from ProductTable where Id='A1'".
        /// </summary>
        public static int DeleteTable(string file, string strWhere = "")
        {
            DBHelperSQLite databaseSQLite = new DBHelperSQLite(file);
            string strSql = "delete from ProductTable ";
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql = "delete from ProductTable where " + strWhere;
            }
            return databaseSQLite.Modify(strSql);
        }

        /// <summary>
        /// Matches the row by Id and overwrites all nine other columns, so fields left null on info
        /// become NULL. Id itself is never changed, and an Id with no row updates nothing.
        /// </summary>
        public static int UpdateTable(string file, ProductInfo info)
        {
            DBHelperSQLite databaseSQLite = new DBHelperSQLite(file);
            string strSql = @"UPDATE ProductTable SET Name=@Name,PackageSize=@PackageSize,RelationPackages=@RelationPackages,Description=@Description,
                OtherField1=@OtherField1,OtherField2=@OtherField2,OtherField3=@OtherField3,OtherField4=@OtherField4,OtherField5=@OtherField5
                WHERE Id=@Id";
            List<SQLiteParameter> listParameter = new List<SQLiteParameter>()
            {
                databaseSQLite.CreateValueParameter("@Id",info.Id),
                databaseSQLite.CreateValueParameter("@Name",info.Name),
                databaseSQLite.CreateValueParameter("@PackageSize",info.PackageSize),
                databaseSQLite.CreateValueParameter("@RelationPackages",info.RelationPackages),
                databaseSQLite.CreateValueParameter("@Description",info.Description),
                databaseSQLite.CreateValueParameter("@OtherField1",info.OtherField1),
                databaseSQLite.CreateValueParameter("@OtherField2",info.OtherField2),
                databaseSQLite.CreateValueParameter("@OtherField3",info.OtherField3),
                databaseSQLite.CreateValueParameter("@OtherField4",info.OtherField4),
                databaseSQLite.CreateValueParameter("@OtherField5",info.OtherField5)
            };
            return databaseSQLite.Modify(strSql, listParameter);
        }

        /// <summary>
        /// Returns the first table of Select's result with all columns. strWhere is a condition
        /// without the keyword, e.g. "Name='Tea'" gives "SELECT * FROM ProductTable  where
        /// Name='Tea'"; the doubled space is harmless.
        /// </summary>
        public static DataTable SelectTable(string file, string strWhere="")
        {
            DBHelperSQLite databaseSQLite = new DBHelperSQLite(file);
            String strSql = "SELECT * FROM ProductTable ";
            if(!string.IsNullOrEmpty(strWhere))
            {
                strSql += " where " + strWhere;
            }
            return databaseSQLite.Select(strSql).Tables[0];
        }

    }
}
