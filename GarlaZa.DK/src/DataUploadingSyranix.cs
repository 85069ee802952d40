/*
 * Uploads packing relations for one order to a web service on a worker thread, either
 * item-box-case triples or box-case pairs depending on the flag given to StartHandle. StartHandle
 * copies its arguments into static fields; Job looks up the product and work order, derives the
 * boxes-per-case number from the product's "a:b" ratio, runs DataValidation, and only if that
 * passes calls one of the two upload methods and then VacuumDB. Both upload methods group rows by
 * Lv3Code, send a call once 100 or more cases have gathered, and mark the sent Lv2 codes as
 * uploaded only when the service accepts the call. Progress goes out through MessageEvent, and
 * every path of Job ends with CompleteEvent and exitJob set back to false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace GarlaZa.DK
{
    /// <summary>
    /// 数据上传
    /// </summary>
    public class DataUploadingSyranix
    {
        /// <summary>
        /// 消息事件
        /// </summary>
        /// <param name="info">提示</param>
        public delegate void MessageEventHandler(string info);
        /// <summary>
        /// 数据上传完成事件
        /// </summary>
        /// <param name="info">完成信息</param>
        public delegate void CompleteEventHandler(string info);
        /// <summary>
        /// 消息事件
        /// </summary>
        public static event MessageEventHandler MessageEvent;
        /// <summary>
        /// 完成事件
        /// </summary>
        public static event CompleteEventHandler CompleteEvent;
        /// <summary>
        /// 是否退出工作
        /// </summary>
        public static bool exitJob = false;

        /// <summary>一箱包装的数量 </summary>
        public static int Lv1GradePackageNumbers = 1;
        /// <summary>一箱包装的数量</summary>
        public static int Lv2GradePackageNumbers = 6;

        /// <summary>二箱包装的数量</summary>
        public static int Lv3GradePackageNumbers = 9;
        /// <summary>三箱包装的数量</summary>
        public static int Lv4GradePackageNumbers = 9;

        /// <summary>
        /// Shared static state set by StartHandle and Job and read by the validation and upload
        /// methods on the worker thread.
        /// </summary>
        private static DBType DBType;
        /// <summary>
        /// 是否使用瓶箱关联
        /// </summary> 
        private static bool level = true;
        private static string orderSN = "";
        private static string batchNO = "";
        private static string productCode = "";
        /// <summary>
        /// Filled in Job from the product's Description and sent as the product value in every
        /// call; the productId argument of StartHandle is stored in productCode instead.
        /// </summary>
        private static string productId = "";
        private static string webserviceUrl = "";
        private static string token = "";
        private static string lineNO = "";
        private static Thread thread;

        /// <summary>
        /// 开始处理
        /// </summary>
        public static void StartHandle(string orderSn, string batchNo, string productId, DBType dbType, string webserviceurl, string tokenSN,string lineNo, bool flag)
        {
            // When true, the item-box-case upload runs and DataValidation also checks the item
            // links; when false, only box-case pairs are checked and sent.
            level = flag;
            DBType = dbType;
            token = tokenSN;
            lineNO = lineNo;
            orderSN = orderSn;
            batchNO = batchNo;
            productCode = productId;
            webserviceUrl = webserviceurl;
            // The job runs on its own thread so the caller is not blocked; results reach the
            // caller only through MessageEvent and CompleteEvent, which are raised on this worker
            // thread.
            // An error ends the run as a failed one, so the host keeps running and is told.
            thread = new Thread(() =>
            {
                try
                {
                    Job();
                }
                catch (Exception ex)
                {
                    exitJob = false;
                    MessageEvent?.Invoke(ex.Message);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                }
            });
            thread.Start();
        }

        //处理桌面程序
        private static void Job()
        {            
            // Set true while the job runs and false on every exit path, so callers can poll it; an
            // exception inside Job is reported by the thread started in StartHandle.
            exitJob = true;  
            // The lookup uses productCode, which holds the productId argument given to
            // StartHandle.
            Reference.ProductInfo productInfo = Reference.ProductManager.SelectDataById(productCode);
            // The work order is only checked for null here; if it is missing, the run ends with
            // the "product does not exist" message.
            Model.GD_WorkOrder workOrder = new BLL.GD_WorkOrder(DBType).GetCodeModels_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "'");
            if (productInfo != null&& productInfo.Id!=null && workOrder != null)
            {
                productId = productInfo.Description;
                // A ratio such as "12:2" splits into two parts; "12" gives one part and "12:2:1"
                // gives three, and both are rejected without uploading.
                string[] sub = productInfo.RelationPackages.Split(':');
                if (sub.Length <2)
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                else if (sub.Length == 2)
                {
                    // Integer division, so "12:2" gives 6 and "5:2" gives 2; a zero second part
                    // throws DivideByZeroException and a non-numeric part throws FormatException,
                    // both of which end the run as a failed one.
                    Lv1GradePackageNumbers = Convert.ToInt32(sub[0]) / Convert.ToInt32(sub[1]);
                    // Both fields get the same quotient; DataValidation reads
                    // Lv1GradePackageNumbers as the expected number of boxes per case.
                    Lv2GradePackageNumbers = Convert.ToInt32(sub[0]) / Convert.ToInt32(sub[1]);
                    // Nothing is sent unless every check passes; on failure, the offending codes
                    // have already been reported through MessageEvent.
                    if (DataValidation())
                    {
                        MessageEvent?.Invoke("正在上传关联数据..");
                        if (level) { UpLoadLv1Lv2Lv3Data(); }
                        else { UpLoadLv2Lv3Data(); }
                        MessageEvent?.Invoke("关联数据上传完成..");
                        // VacuumDB runs only on this normal path, not after a rejected ratio, a
                        // failed check or an exception.
                        new BLL.GD_WorkOrder(DBType).VacuumDB();
                        CompleteEvent?.Invoke("数据上传正常结束..");
                        exitJob = false;
                        return;
                    }
                    else
                    {
                        MessageEvent?.Invoke("数据校验异常,请查看日志." + batchNO);
                        CompleteEvent?.Invoke("数据校验异常,请查看日志.");
                        exitJob = false;
                        return;
                    }
                }
                else
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
            }
            else
            {
                MessageEvent?.Invoke("系统中不存在此产品." + productCode);
                CompleteEvent?.Invoke("数据上传异常结束..");
                exitJob = false;
                return;
            }
        }
        /// <summary>
        /// 厂家批次上传，箱码的数据校验
        /// </summary>
        /// <returns></returns>
        private static bool DataValidation()
        {
            // Runs its checks in order and stops at the first one that returns rows, reporting
            // each row through MessageEvent and returning false; this check lists boxes linked to
            // more than one case.
            DataTable dataTable = BulkDataHandle.SelectLv2Lv3AbnormalLv2Code(orderSN, DBType);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                MessageEvent?.Invoke("校验盒箱关联数量大于1的盒码：");
                foreach (DataRow item in dataTable.Rows)
                {
                    MessageEvent?.Invoke(string.Format("盒码:{0}关联了{1}条", item["Lv2Code"], item["Count"]));
                }
                return false;
            }
            // Uses Lv1GradePackageNumbers, so Job must set it before calling; it lists cases whose
            // box count differs from that number, for example a case holding 5 boxes when the
            // ratio "12:2" expects 6.
            dataTable = BulkDataHandle.SelectLv2Lv3AbnormalLv3Code(orderSN, Lv1GradePackageNumbers, DBType);
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                MessageEvent?.Invoke(string.Format("校验盒箱关联数量不为{0}的箱码：", Lv1GradePackageNumbers));
                foreach (DataRow item in dataTable.Rows)
                {
                    MessageEvent?.Invoke(string.Format("箱码:{0}关联了{1}条", item["Lv3Code"], item["Count"]));
                }
                return false;
            }
            // Item-level checks apply only when items are part of the upload.
            if (level)
            {
                dataTable = BulkDataHandle.SelectLv1Lv2AbnormalLv1Code(orderSN, DBType);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MessageEvent?.Invoke("校验瓶盒关联数量大于1的瓶码：");
                    foreach (DataRow item in dataTable.Rows)
                    {
                        MessageEvent?.Invoke(string.Format("瓶码:{0}关联了{1}条", item["Lv1Code"], item["Count"]));
                    }
                    return false;
                }
                // Lists boxes that come up more than once in the item-box data.
                dataTable = BulkDataHandle.SelectLv1Lv2AbnormalLv2Code(orderSN, DBType);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MessageEvent?.Invoke("校验瓶盒关联数量大于1的盒码：");
                    foreach (DataRow item in dataTable.Rows)
                    {
                        MessageEvent?.Invoke(string.Format("盒码:{0}关联了{1}条", item["Lv2Code"], item["Count"]));
                    }
                    return false;
                }
                // Lists boxes that have no item-box link, which would otherwise be sent without
                // item codes.
                dataTable = BulkDataHandle.SelectLv1Lv2Lv3AbnormalTable(orderSN, DBType);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MessageEvent?.Invoke("出现不存在瓶盒关联的的盒码：");
                    foreach (DataRow item in dataTable.Rows)
                    {
                        MessageEvent?.Invoke(string.Format("盒码:{0}", item["Lv2Code"]));
                    }
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 四级十六条码关系上传
        /// </summary>
        private static void UpLoadLv1Lv2Lv3Data()
        {
            // Reads joined item-box-case rows still marked as pending; single quotes in orderSN
            // are doubled so the value stays inside the SQL literal.
            Model.SC_SummaryTable[] summaryRows = BulkDataHandle.SelectLv1Lv2Lv3TableFromStrWhere(" a.OrderSN='" + orderSN.Replace("'", "''") + "' and a.UpLoadState!=1", DBType);
            if (summaryRows == null || summaryRows.Length == 0)
            {//只对未上传的数据进行处理
                MessageEvent?.Invoke("本地未查询到批次:" + batchNO + "的未上传数据！");
                return;
            }
            // count holds the number of cases in the current batch and is sent as the box total;
            // uploadCount numbers the calls in the progress messages.
            int count = 0;
            int uploadCount = 0;
            string lastLv3Code = "";
            List<string> Lv2Code = new List<string>();
            List<InterfaceDockingSyranix.PackingRelationData> packingRelationDatas = new List<InterfaceDockingSyranix.PackingRelationData>();
            foreach (Model.SC_SummaryTable item in summaryRows)
            {
                // Cases are counted by runs of equal Lv3Code, so the rows of one case must come
                // next to each other; a case whose rows are split apart would be counted twice.
                if (lastLv3Code != item.Lv3Code)
                {
                    // The size check is made only when a new case starts, so a case never spans
                    // two calls; with 250 cases the calls carry 100, 100 and 50.
                    if (count >= 100)
                    {
                        uploadCount++;
                        if (InterfaceDockingSyranix.PackingRelation(webserviceUrl, token, batchNO, productId, count.ToString(), lineNO, packingRelationDatas.ToArray(), out string msg))
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传成功..", uploadCount, count));
                            if (Lv2Code.Count > 0)
                            {
                                // Marks the boxes of the accepted batch in SC_Lv2Lv3Table; on
                                // refusal the list is only cleared, so those rows stay pending for
                                // the next run.
                                new BLL.SC_Lv2Lv3Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Code); Lv2Code.Clear();
                            }
                        }
                        else
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传失败,原因为：", uploadCount, count) + msg);
                            Lv2Code.Clear();
                        }
                        packingRelationDatas.Clear();
                        count = 0;
                    }
                    lastLv3Code = item.Lv3Code;
                    count++;
                }
                Lv2Code.Add(item.Lv2Code);
                // pcode carries the item code, so each case generates one entry per item row, not
                // one per box.
                packingRelationDatas.Add(new InterfaceDockingSyranix.PackingRelationData { code = item.Lv3Code, hcode = item.Lv2Code, pcode = item.Lv1Code });
            }
            // The array is known to be non-empty here, so the final call always carries at least
            // one case.
            uploadCount++;
            if (InterfaceDockingSyranix.PackingRelation(webserviceUrl, token, batchNO, productId, count.ToString(), lineNO, packingRelationDatas.ToArray(), out string msgEnd))
            {
                MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传成功..", uploadCount, count));
                if (Lv2Code.Count > 0)
                {
                    new BLL.SC_Lv2Lv3Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Code); Lv2Code.Clear();
                }
            }
            else
            {
                MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传失败,原因为：", uploadCount, count) + msgEnd);
                Lv2Code.Clear();
            }
            packingRelationDatas.Clear();
            return;
        }
        /// <summary>
        /// 三级十二条码关系上传
        /// </summary>
        private static void UpLoadLv2Lv3Data()
        {
            // Reads box-case rows straight from SC_Lv2Lv3Table; with no item join, each row is one
            // box.
            Model.SC_Lv2Lv3Table[] lv2Lv3Rows = new BLL.SC_Lv2Lv3Table(DBType).GetModelList_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "' and UpLoadState!=1");
            if (lv2Lv3Rows == null || lv2Lv3Rows.Length == 0)
            {//只对未上传的数据进行处理
                MessageEvent?.Invoke("本地未查询到批次:" + batchNO + "的未上传数据！");
                return;
            }
            int count = 0;
            int uploadCount = 0;
            string lastLv3Code = "";
            List<string> Lv2Code = new List<string>();
            List<InterfaceDockingSyranix.PackingRelationData> packingRelationDatas = new List<InterfaceDockingSyranix.PackingRelationData>();
            foreach (Model.SC_Lv2Lv3Table item in lv2Lv3Rows)
            {
                // Same grouping as the item-box-case upload: a new Lv3Code starts a new case, and
                // a batch is sent once it holds 100 or more cases.
                if (lastLv3Code != item.Lv3Code)
                {
                    if (count >= 100)
                    {
                        uploadCount++;
                        if (InterfaceDockingSyranix.PackingRelation(webserviceUrl, token, batchNO, productId, count.ToString(), lineNO, packingRelationDatas.ToArray(), out string msg))
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传成功..", uploadCount, count));
                            if (Lv2Code.Count > 0)
                            {
                                // Marks only the boxes of the accepted batch; a refused batch
                                // stays pending for a later run.
                                new BLL.SC_Lv2Lv3Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Code); Lv2Code.Clear();
                            }
                        }
                        else
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传失败,原因为：", uploadCount, count) + msg);
                            Lv2Code.Clear();
                        }
                        packingRelationDatas.Clear();
                        count = 0;
                    }
                    lastLv3Code = item.Lv3Code;
                    count++;
                }
                Lv2Code.Add(item.Lv2Code);
                // No pcode is set, so the service receives box-case pairs only.
                packingRelationDatas.Add(new InterfaceDockingSyranix.PackingRelationData { code = item.Lv3Code, hcode = item.Lv2Code });
            }
            uploadCount++;
            // Sends the last batch, which holds between 1 and 100 cases.
            if (InterfaceDockingSyranix.PackingRelation(webserviceUrl, token, batchNO, productId, count.ToString(), lineNO, packingRelationDatas.ToArray(), out string msgEnd))
            {
                MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传成功..", uploadCount, count));
                if (Lv2Code.Count > 0)
                {
                    new BLL.SC_Lv2Lv3Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Code); Lv2Code.Clear();
                }
            }
            else
            {
                MessageEvent?.Invoke(string.Format("第{0}次数据共{1}箱上传失败,原因为：", uploadCount, count) + msgEnd);
                Lv2Code.Clear();
            }
            packingRelationDatas.Clear();
            return;
        }
    }
}
