/*
 * Reads the work order and relation tables into code arrays or model arrays, and marks the rows'
 * upload state. Each table class passes its DBType to TableBase, which gets one helper from
 * DBManager and keeps it. The subclasses supply only the table name, column names and query text.
 * The reading, the model filling and the batched UpLoadState update all live in TableBase's
 * protected methods. Queries that take strWhere paste it into the SQL text. The codes given to the
 * upload-state updates go in as numbered parameters.
 */
using GarlaZa.DB;
using GarlaZa.Reference;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace GarlaZa.BLL
{
    /// <summary>
    /// Reads and marks rows of one table. A strWhere argument is SQL placed after WHERE as it is;
    /// the values added here go in as parameters.
    /// </summary>
    public abstract class TableBase
    {
        /// <summary>
        /// Set once per instance from DBManager.GetHelper, and every query of the instance runs
        /// through it.
        /// </summary>
        protected readonly DBHelperSQLite db;

        protected TableBase(DBType dbType)
        {
            // This can write the database schema on first use, because GetHelper creates the
            // tables when the database file is missing.
            db = DBManager.GetHelper(dbType);
        }

        public int VacuumDB()
        {
            return db.VacuumDB();
        }

        /// <summary>
        /// Returns column 0 of each row as text, in the order the query yields them, and returns an
        /// empty array for no rows. A null parameter list is replaced by an empty one, so db.Select
        /// always receives a list. A NULL in column 0 comes out as an empty string, because that is
        /// what DBNull.ToString gives.
        /// </summary>
        protected string[] Codes(string sql, List<SQLiteParameter> parameters = null)
        {
            DataTable dt = db.Select(sql, parameters ?? new List<SQLiteParameter>()).Tables[0];
            return dt.Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToArray();
        }

        /// <summary>
        /// One model a row, its properties filled from the columns of the same name.
        /// </summary>
        protected T[] Models<T>(string sql) where T : new()
        {
            DataTable dt = db.Select(sql).Tables[0];
            // Only properties with a column of the same name are kept, so extra columns and
            // unmatched properties are ignored. The match is worked out once per query rather than
            // once per row.
            var properties = typeof(T).GetProperties().Where(p => dt.Columns.Contains(p.Name)).ToArray();
            return dt.Rows.Cast<DataRow>().Select(row =>
            {
                T model = new T();
                foreach (var property in properties)
                {
                    // A NULL column leaves the property at its default, such as DateTime.MinValue
                    // for a DateTime. Any other value goes through Convert.ChangeType to the
                    // property's type, and a value that cannot convert throws and ends the whole
                    // read.
                    if (row[property.Name] != DBNull.Value)
                        property.SetValue(model, Convert.ChangeType(row[property.Name], property.PropertyType), null);
                }
                return model;
            }).ToArray();
        }

        /// <summary>
        /// Sets UpLoadState on every row whose column holds one of the codes, 500 codes a statement.
        /// </summary>
        protected void UpdateUpLoadState(string table, string column, bool state, List<string> codes)
        {
            // Each slice of up to 500 codes becomes its own statement. For example, 1201 codes run
            // three updates of 500, 500 and 201 codes, and an empty list runs none.
            for (int start = 0; start < codes.Count; start += 500)
            {
                // A fresh list is built for every slice, so each statement carries @UpLoadState
                // plus only its own codes.
                var parameters = new List<SQLiteParameter> { db.CreateValueParameter("@UpLoadState", state) };
                var names = new List<string>();
                foreach (string code in codes.Skip(start).Take(500))
                {
                    // names.Count before the Add is the index within the slice, so the parameter
                    // names restart at @Code0 for each statement.
                    names.Add("@Code" + names.Count);
                    parameters.Add(db.CreateValueParameter(names[names.Count - 1], code));
                }
                // The table and column are pasted in as names rather than bound as values; the
                // callers in this file pass fixed literals.
                db.Modify("update " + table + " set UpLoadState=@UpLoadState where " + column + " in (" + string.Join(",", names) + ")", parameters);
            }
        }
    }

    public class GD_WorkOrder : TableBase
    {
        public GD_WorkOrder(DBType dbType) : base(dbType) { }

        /// <summary>
        /// The first order that matches, or null.
        /// </summary>
        public Model.GD_WorkOrder GetCodeModels_FromStrWhere(string strWhere)
        {
            // Every matching row is read and converted before FirstOrDefault takes the first, and
            // the result is null when no row matches.
            return Models<Model.GD_WorkOrder>("select * from GD_WorkOrder where " + strWhere).FirstOrDefault();
        }
    }

    public class SC_Lv1Lv2Table : TableBase
    {
        public SC_Lv1Lv2Table(DBType dbType) : base(dbType) { }

        /// <summary>
        /// Each box code once.
        /// </summary>
        public string[] Get_Lv2Code_FromStrWhere(string strWhere)
        {
            // distinct collapses the repeated rows of a box that holds several items, so each box
            // code appears once.
            return Codes("select distinct Lv2Code from SC_Lv1Lv2Table where " + strWhere);
        }

        public string[] Get_Lv1Code_FromStrWhere(string strWhere)
        {
            // There is no distinct here, so a Lv1Code stored on several rows comes back once per
            // row.
            return Codes("select Lv1Code from SC_Lv1Lv2Table where " + strWhere);
        }

        public string[] Get_Lv1Code_FromLv2Code(string lv2Code)
        {
            // The box code is bound as a parameter, unlike the strWhere queries.
            return Codes("select Lv1Code from SC_Lv1Lv2Table where Lv2Code=@Lv2Code", new List<SQLiteParameter> { db.CreateValueParameter("@Lv2Code", lv2Code) });
        }

        public Model.SC_Lv1Lv2Table[] GetModelList_FromStrWhere(string strWhere)
        {
            return Models<Model.SC_Lv1Lv2Table>("select * from SC_Lv1Lv2Table where " + strWhere);
        }

        public void UpdateUpLoadStateByLv1Code(bool state, List<string> codes)
        {
            UpdateUpLoadState("SC_Lv1Lv2Table", "Lv1Code", state, codes);
        }

        public void UpdateUpLoadStateByLv2Code(bool state, List<string> codes)
        {
            UpdateUpLoadState("SC_Lv1Lv2Table", "Lv2Code", state, codes);
        }
    }

    public class SC_Lv2Lv3Table : TableBase
    {
        public SC_Lv2Lv3Table(DBType dbType) : base(dbType) { }

        /// <summary>
        /// A case's rows come together.
        /// </summary>
        public Model.SC_Lv2Lv3Table[] GetModelList_FromStrWhere(string strWhere)
        {
            // Sorting by Lv3Code groups each case's rows, and rowid gives a fixed order among the
            // rows of one case.
            return Models<Model.SC_Lv2Lv3Table>("select * from SC_Lv2Lv3Table where " + strWhere + " order by Lv3Code, rowid");
        }

        public void UpdateUpLoadStateByLv2Code(bool state, List<string> codes)
        {
            UpdateUpLoadState("SC_Lv2Lv3Table", "Lv2Code", state, codes);
        }

        public void UpdateUpLoadStateByLv3Code(bool state, List<string> codes)
        {
            UpdateUpLoadState("SC_Lv2Lv3Table", "Lv3Code", state, codes);
        }
    }

    public class SC_SummaryTable : TableBase
    {
        public SC_SummaryTable(DBType dbType) : base(dbType) { }

        /// <summary>
        /// A case's rows come together.
        /// </summary>
        public Model.SC_SummaryTable[] GetModelList_FromStrWhere(string strWhere)
        {
            return Models<Model.SC_SummaryTable>("select * from SC_SummaryTable where " + strWhere + " order by Lv3Code, rowid");
        }

        public void UpdateUpLoadStateByLv3Code(bool state, List<string> codes)
        {
            UpdateUpLoadState("SC_SummaryTable", "Lv3Code", state, codes);
        }
    }
}
