/*
 * Manages a local store of barcodes kept as one SQLite file per code package under the Storage
 * folder. The ImportData overloads read delimited text lines and check them before a bulk insert
 * into StorageTable. OpenDataServices loads the unprinted rows of one file into a static in-memory
 * list. GetCodeInfo and GetCodeData then take codes from the front of that list and can mark each
 * one as printed in the same file. Exist or OpenDataServices must run first, because they set the
 * shared filePath that the take and mark methods write to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using HandyFrame;
using System.IO;
using System.Text;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 条码存储服务
    /// </summary>
    public class BarcodeStorage
    {
        /// <summary>
        /// Absolute path of the Storage folder; all database files are combined with this path, so
        /// file names passed in are relative to it.
        /// </summary>
        private static string folder = Helpers.GetAbsolutePath("Storage");
        /// <summary>
        /// Unprinted codes of the currently open file, in the row order returned by the query.
        /// OpenDataServices fills it and the Get methods consume it from index 0.
        /// </summary>
        private static List<CodeInfo> CodeList = new List<CodeInfo>();
        /// <summary>
        /// Database file of the currently open package, set by Exist and OpenDataServices;
        /// SetCodePrinted calls made through GetCodeInfo, GetCodeData and SetCodeState update this
        /// file.
        /// </summary>
        private static string filePath;
        /// <summary>
        /// Row count of the whole table at the last OpenDataServices call, printed or not.
        /// </summary>
        public static int TotalQuantity = 0;
        /// <summary>
        /// Unprinted rows at the last open, lowered by one each time GetCodeInfo or GetCodeData
        /// hands out a code.
        /// </summary>
        public static int PrintQuantity = 0;
        /// <summary>
        /// One stored code row; DataCode is the value looked up for duplicates and updates, and
        /// Content1 to Content4 carry the extra fields of the import line.
        /// </summary>
        public class CodeInfo
        {
            public string DataCode { get; set; }
            public string Content1 { get; set; }
            public string Content2 { get; set; }
            public string Content3 { get; set; }
            public string Content4 { get; set; }
            public bool Printed { get; set; }
        }
        /// <summary>
        /// Creates the Storage folder and StorageTable only when the database file is absent; an
        /// existing file is left untouched and its schema is not checked.
        /// </summary>
        private static void CreateDataBase(string file)
        {
            DBHelperSQLite dBHelper = new DBHelperSQLite(file);
            if (!File.Exists(file))
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Column order here matches the order of fields in each import line and of the
                // DataTable built during import.
                string sqlCreate = @"CREATE TABLE [StorageTable] (
                              [DataCode] NVARCHAR2(100), 
                              [Content1] NVARCHAR2(100) DEFAULT NULL, 
                              [Content2] NVARCHAR2(100) DEFAULT NULL, 
                              [Content3] NVARCHAR2(100) DEFAULT NULL,
                              [Content4] NVARCHAR2(100) DEFAULT NULL,                              
                              [Printed] BOOL(10));";
                dBHelper.Modify(sqlCreate);
            }
        }
        /// <summary>
        /// Bulk-inserts every row of dt. Each parameter is bound by SourceColumn, so dt must have
        /// columns named DataCode, Content1 to Content4 and Printed, and the row values fill the
        /// placeholders with the same names.
        /// </summary>
        private static int MultiAdd(string file, DataTable dt)
        {
            DBHelperSQLite dBHelper = new DBHelperSQLite(file);
            string sqlInsert = @"INSERT INTO StorageTable(DataCode,Content1,Content2,Content3,Content4,Printed) 
                                 VALUES(@DataCode,@Content1,@Content2,@Content3,@Content4,@Printed)";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            SQLiteParameter parameter = new SQLiteParameter();
            parameter.ParameterName = "DataCode";
            parameter.SourceColumn = "DataCode";
            parameters.Add(parameter);

            parameter = new SQLiteParameter();
            parameter.ParameterName = "Content1";
            parameter.SourceColumn = "Content1";
            parameters.Add(parameter);

            parameter = new SQLiteParameter();
            parameter.ParameterName = "Content2";
            parameter.SourceColumn = "Content2";
            parameters.Add(parameter);

            parameter = new SQLiteParameter();
            parameter.ParameterName = "Content3";
            parameter.SourceColumn = "Content3";
            parameters.Add(parameter);

            parameter = new SQLiteParameter();
            parameter.ParameterName = "Content4";
            parameter.SourceColumn = "Content4";
            parameters.Add(parameter);

            parameter = new SQLiteParameter();
            parameter.ParameterName = "Printed";
            parameter.SourceColumn = "Printed";
            parameters.Add(parameter);

            // Returns whatever the helper reports for the bulk insert; the import callers ignore
            // this value.
            return dBHelper.MultyInsert(sqlInsert, parameters, dt);
        }
        /// <summary>
        /// Removes every row whose Printed flag is 1; a missing file is skipped without error.
        /// </summary>
        private static void DeletePrintedData(string file)
        {
            DBHelperSQLite dBHelper = new DBHelperSQLite(file);
            if (File.Exists(file))
            {
                string sqlDelete = @"delete from StorageTable WHERE Printed=@Printed";
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                parameters.Add(dBHelper.CreateValueParameter("@Printed", 1));
                dBHelper.Modify(sqlDelete, parameters);
            }
        }
        /// <summary>
        /// True when at least one row has exactly this DataCode.
        /// </summary>
        private static bool QueryCodeExists(string file, string Code)
        {
            DBHelperSQLite dBHelper = new DBHelperSQLite(file);
            string sqlQuery = @"select * from StorageTable where DataCode=@DataCode";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(dBHelper.CreateValueParameter("@DataCode", Code));
            DataTable dt = dBHelper.Select(sqlQuery, parameters).Tables[0];
            return dt.Rows.Count > 0;
        }
        private static bool QueryCodeExists(string file, string[] values)
        {
            DBHelperSQLite dBHelper = new DBHelperSQLite(file);
            StringBuilder sqlQuery = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sqlQuery.Append(@"select * from StorageTable where DataCode in (");
            for (int i = 0; i < values.Length; i++)
            {
                if (i == 0)
                    sqlQuery.Append("@DataCode" + i);
                else
                    sqlQuery.Append(",@DataCode" + i);
                parameters.Add(dBHelper.CreateValueParameter("@DataCode" + i, values[i]));
            }
            sqlQuery.Append(")");
            DataTable dt = dBHelper.Select(sqlQuery.ToString(), parameters).Tables[0];
            return dt.Rows.Count > 0;
        }
        /// <summary>
        /// 将打包机生成的txt数据导入到本地
        /// </summary>
        /// <param name="interval">字符串间隔符（例如逗号、分号）</param>
        /// <returns>导入时返回：true；如果出现异常或者文件不存在等情况时返回：false</returns>
        public static bool ImportData(char interval = ',')
        {
            // Any exception from the dialog, file reading or database calls ends in the catch
            // block, which logs it, shows it and returns false.
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = openFileDialog.FileName;
                    //防止日期不匹配导入错误
                    string fileName = new FileInfo(filePath).Name.Split('_')[0];
                    string newfilePath = Path.Combine(folder, fileName);
                    string[] values = File.ReadAllLines(filePath, Encoding.Default);
                    System.Windows.Forms.Application.DoEvents();
                    // Checks apply only when the target database already exists; a new file is
                    // created and filled without any format or duplicate check.
                    if (File.Exists(newfilePath))
                    {
                        if (values.Length > 1)
                        {
                            // Only the first data line is format-checked: its first field is taken
                            // and anything up to the last '?' is dropped. The rest must be at
                            // least 6 characters long, and its sixth character must be 'x'.
                            string firstValue = values[1].Split(interval)[0];
                            string[] parts = firstValue.Split('?');
                            firstValue = parts[parts.Length - 1];
                            if (firstValue.Length < 6)
                            {
                                MessageBoxTips.Show("导入失败,导入的码包长度有误！");
                                return false;
                            }
                            if (firstValue.Substring(5, 1) != "x")
                            {
                                MessageBoxTips.Show("导入失败,导入的码包不为箱码！");
                                return false;
                            }
                            int step = values.Length / 100;
                            if (step < 1)
                                step = 1;
                            List<string> valueList = new List<string>();
                            for (int i = 1; i < values.Length; i += step)
                            {
                                valueList.Add(values[i].Split(interval)[0]);
                            }
                            // If any sampled code is already in the table, the whole file is
                            // rejected and nothing is inserted.
                            if (QueryCodeExists(newfilePath, valueList.ToArray()))
                            {
                                MessageBoxTips.Show("导入失败,该批数据已经导入！");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // New database: the table is created before the insert that follows.
                        CreateDataBase(newfilePath);
                    }
                    // The table is built and inserted inside the loading dialog's callback, after
                    // all checks have passed.
                    LoadingForm.ShowDialog(() =>
                    {
                        DataTable newtable = new DataTable();
                        newtable.Columns.Add("DataCode", typeof(string));
                        newtable.Columns.Add("Content1", typeof(string));
                        newtable.Columns.Add("Content2", typeof(string));
                        newtable.Columns.Add("Content3", typeof(string));
                        newtable.Columns.Add("Content4", typeof(string));
                        newtable.Columns.Add("Printed", typeof(bool));

                        // Each line from index 1 becomes one row, including an empty line, which
                        // yields a row with empty DataCode.
                        for (int i = 1; i < values.Length; i++)
                        {
                            string[] strArr = values[i].Split(interval);
                            // Field j goes into column j in the order DataCode, Content1 to
                            // Content4, Printed. Missing trailing fields stay empty, Printed
                            // stays False unless a sixth field is given, and fields past the
                            // sixth are left out.
                            string[] defaultValues = new string[] { "", "", "", "", "", "False" };
                            for (int j = 0; j < strArr.Length && j < defaultValues.Length; j++)
                            {
                                defaultValues[j] = strArr[j];
                            }
                            newtable.Rows.Add(defaultValues);
                        }
                        MultiAdd(newfilePath, newtable);
                    });
                    // The logged count is the file's line count, values.Length.
                    RecordManager.LogInformation(string.Format("导入码包文件:{0};导入数量:{1}", filePath, values.Length));
                    MessageBoxTips.Show("导入完成！");
                    return true;
                }
                // Reached when the dialog is closed without OK; nothing is read or written.
                MessageBoxTips.Show("取消选择码包文件,导入失败！");
                return false;
            }
            catch (Exception ex)
            {
                // The error is both logged and shown, and false is returned so the caller can tell
                // it from success.
                RecordManager.LogInformation("导入码包出现异常:" + ex.Message);
                MessageBoxTips.Show("导入错误：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Same flow as the dialog overload, but the target database is the given fileName under
        /// Storage instead of a name taken from the chosen file.
        /// </summary>
        public static bool ImportData(string fileName, char interval = ',')
        {
            string filePath = Path.Combine(folder, fileName);
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string path = openFileDialog.FileName;
                    string[] values = File.ReadAllLines(path, Encoding.Default);
                    System.Windows.Forms.Application.DoEvents();
                    // As in the other overload, a database that does not exist yet is created and
                    // filled without checks.
                    if (File.Exists(filePath))
                    {
                        if (values.Length > 1)
                        {
                            // Duplicate detection here looks only at the first data line's code,
                            // taken with any '?' prefix still attached, and does so before the
                            // format checks.
                            string firstValue = values[1].Split(interval)[0];
                            // Rejects the file when that single code is already stored; other
                            // lines are not checked for duplicates.
                            if (QueryCodeExists(filePath, firstValue))
                            {
                                MessageBoxTips.Show("导入失败,该批数据已经导入！");
                                return false;
                            }
                            // Same format rule as the other overload: the part after the last '?'
                            // must be at least 6 characters long, with 'x' as its sixth character.
                            string[] parts = firstValue.Split('?');
                            firstValue = parts[parts.Length - 1];
                            if (firstValue.Length < 6)
                            {
                                MessageBoxTips.Show("导入失败,导入的码包长度有误！");
                                return false;
                            }
                            if (firstValue.Substring(5, 1) != "x")
                            {
                                MessageBoxTips.Show("导入失败,导入的码包不为箱码！");
                                return false;
                            }
                        }
                        
                    }
                    else
                    {
                        // Creates the table so the insert below has a target.
                        CreateDataBase(filePath);
                    }
                    // Row building matches the other overload: fields fill DataCode, Content1 to
                    // Content4 and Printed in order, and the defaults cover short lines.
                    LoadingForm.ShowDialog(() =>
                    {
                        DataTable newtable = new DataTable();
                        newtable.Columns.Add("DataCode", typeof(string));
                        newtable.Columns.Add("Content1", typeof(string));
                        newtable.Columns.Add("Content2", typeof(string));
                        newtable.Columns.Add("Content3", typeof(string));
                        newtable.Columns.Add("Content4", typeof(string));
                        newtable.Columns.Add("Printed", typeof(bool));

                        for (int i = 1; i < values.Length; i++)
                        {
                            string[] strArr = values[i].Split(interval);
                            string[] defaultValues = new string[] { "", "", "", "", "", "False" };
                            for (int j = 0; j < strArr.Length && j < defaultValues.Length; j++)
                            {
                                defaultValues[j] = strArr[j];
                            }
                            newtable.Rows.Add(defaultValues);
                        }
                        MultiAdd(filePath, newtable);
                    });
                    RecordManager.LogInformation(string.Format("导入码包文件:{0};导入数量:{1}", fileName, values.Length));
                    MessageBoxTips.Show("导入完成！");
                    return true;
                }
                MessageBoxTips.Show("取消选择码包文件,导入失败！");
                return false;
            }
            catch (Exception ex)
            {
                RecordManager.LogInformation("导入码包文件:" + fileName + ";出现异常:" + ex.Message);
                MessageBoxTips.Show("导入错误：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Removes the whole database file for the package. A file that is already absent counts as
        /// success; only a failed delete shows an error and returns false.
        /// </summary>
        public static bool DeleteData(string fileName)
        {
            string filePath = Path.Combine(folder, fileName);
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBoxTips.Show("删除错误：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Reports whether the package database exists and returns its unprinted count in quantity,
        /// which is 0 when the file is absent. As a side effect it points the shared filePath at
        /// this file, even when the file does not exist.
        /// </summary>
        public static bool Exist(string fileName,out int quantity)
        {
            filePath = Path.Combine(folder, fileName);
            if (File.Exists(filePath))
            {
                DBHelperSQLite dBHelper = new DBHelperSQLite(filePath);
                // count() always yields one row, so quantity takes the number of rows with printed
                // = 0.
                string querysql = @"select count(DataCode) from StorageTable where printed=0";
                DataTable dt = dBHelper.Select(querysql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    quantity = Convert.ToInt32(dt.Rows[0][0]);
                }
                else
                {
                    quantity = 0;
                }
                return true;
            }
            else
            {
                quantity = 0;
                return false;
            }
        }
        /// <summary>
        /// 根据码包文件将数据加载至本地存储
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static int OpenDataServices(string fileName)
        {
            // Loads a package for printing and makes it the current file for later Get and
            // SetCodeState calls. Returns 0 when codes are available, -10 when the table is empty
            // or fully printed, and -1 on any exception.
            filePath = Path.Combine(folder, fileName);
            try
            {
                DBHelperSQLite dBHelper = new DBHelperSQLite(filePath);
                // Total rows, printed or not, stored in TotalQuantity.
                string querysql = @"select count(DataCode) from StorageTable";
                DataTable dt = dBHelper.Select(querysql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    TotalQuantity = Convert.ToInt32(dt.Rows[0][0]);
                }
                // The list is cleared before reloading, so codes left from a previously opened
                // package are discarded.
                CodeList.Clear();
                CodeInfo codeInfo = new CodeInfo();
                querysql = @"select * from StorageTable where printed=0";
                DataTable unprinted = dBHelper.Select(querysql).Tables[0];
                // PrintQuantity starts equal to the number of codes loaded into CodeList.
                PrintQuantity = unprinted.Rows.Count;
                    int row = 0;
                    // Copies each unprinted row into a new CodeInfo. Printed is left at its
                    // default false, which matches the query filter.
                    while (row < unprinted.Rows.Count)
                    {
                        codeInfo = new CodeInfo();
                        codeInfo.DataCode = unprinted.Rows[row]["DataCode"].ToString();
                        codeInfo.Content1 = unprinted.Rows[row]["Content1"].ToString();
                        codeInfo.Content2 = unprinted.Rows[row]["Content2"].ToString();
                        codeInfo.Content3 = unprinted.Rows[row]["Content3"].ToString();
                        codeInfo.Content4 = unprinted.Rows[row]["Content4"].ToString();
                        row++;
                        CodeList.Add(codeInfo);
                        // Lets the UI process messages between rows while a large package loads.
                        System.Windows.Forms.Application.DoEvents();
                    }
                // The list is still filled before this check, but with zero usable codes the
                // caller gets -10 instead of 0.
                if (TotalQuantity == 0 || PrintQuantity == 0)
                {
                    RecordManager.LogInformation("打开码包文件:" + fileName + ";可用数量不足,请导入码包数据！");
                    return -10;
                }
                else
                {
                    RecordManager.LogInformation(string.Format("打开码包文件:{0};可用数量:{1}", fileName, PrintQuantity));
                    return 0;
                }
            }
            catch (Exception ex)
            {
                RecordManager.LogInformation("打开码包文件:" + fileName + ";出现问题！");
                MessageBoxTips.Show(ex.Message);
                return -1;
            }
        }
        /// <summary>
        /// 获取集合第一条数据の编码信息
        /// </summary>
        /// <param name="use">获取数据後，是否更新使用状态。True:更新。</param>
        /// <returns>成功:编码信息;失败:null</returns>
        public static CodeInfo GetCodeInfo(bool use)
        {
            // An empty list returns null and leaves PrintQuantity unchanged.
            if (CodeList.Count > 0)
            {
                // The counter drops whether or not use is true, so it tracks codes handed out
                // rather than codes marked in the database.
                PrintQuantity--;
                // Taking the head and removing it are done under a lock on the list so two callers
                // holding the lock cannot both receive the same entry.
                lock (CodeList)
                {
                    CodeInfo codeInfo = CodeList[0];
                    CodeList.RemoveAt(0);
                    // With use true, the code is marked printed in filePath. When SetCodePrinted
                    // returns 0 only a warning is logged, and the code is still removed and
                    // returned.
                    if (use && SetCodePrinted(filePath, codeInfo.DataCode) == 0)
                    {
                        RecordManager.LogWarning("更新码包数据库无效，可能会有重码产品！");
                    }
                    return codeInfo;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获取集合第一条数据の编码信息
        /// </summary>
        /// <param name="use">获取数据後，是否更新使用状态。True:更新。</param>
        /// <returns>成功:编码信息;失败:null</returns>
        public static string[] GetCodeData(bool use)
        {
            // Same take-from-front behaviour as GetCodeInfo but returns the five text fields as an
            // array, and the list is read and changed without a lock.
            if (CodeList.Count > 0)
            {

                PrintQuantity--;
                // Index order is DataCode, then Content1 to Content4.
                string[] data = new string[5];
                data[0] = CodeList[0].DataCode;
                data[1] = CodeList[0].Content1;
                data[2] = CodeList[0].Content2;
                data[3] = CodeList[0].Content3;
                data[4] = CodeList[0].Content4;
                CodeList.RemoveAt(0);
                // data[0] is the DataCode that gets marked printed when use is true; a 0 result
                // only logs a warning.
                if (use && SetCodePrinted(filePath, data[0]) == 0)
                {
                    RecordManager.LogWarning("更新码包数据库无效，可能会有重码产品！");
                }
                return data;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Marks a code printed in the current file without touching CodeList or PrintQuantity;
        /// false means SetCodePrinted returned 0.
        /// </summary>
        public static bool SetCodeState(string code)
        {
            // Uses the filePath set by the last Exist or OpenDataServices call.
            if (SetCodePrinted(filePath, code)==0)
            {
                RecordManager.LogWarning("更新码包数据库无效，可能会有重码产品！");
                return false;
            }
            else
            {
                return true;
            }
        }
        //使用编码后，更改编码状态为已使用
        private static int SetCodePrinted(string filePath, string DataCode)
        {
            // Sets Printed to 1 on every row with this DataCode. The helper's Modify result is
            // returned, and callers treat 0 as a failed update.
            DBHelperSQLite dBHelper = new DBHelperSQLite(filePath);
            string sqlUpdate = @"UPDATE StorageTable SET Printed=@Printed WHERE DataCode=@DataCode";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            parameters.Add(dBHelper.CreateValueParameter("@DataCode", DataCode));
            parameters.Add(dBHelper.CreateValueParameter("@Printed", 1));
            return dBHelper.Modify(sqlUpdate, parameters);
        }
    }
}
