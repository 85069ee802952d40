/*
 * Uploads a work order's case relations to a web service, one case per request. Each request lists
 * the case's cartons and, for each carton, its item codes, both as JSON arrays. StartHandle stores
 * the run parameters in static fields and runs Job on a new thread; Job accepts a two- or
 * three-part ratio from the product record, derives the per-level counts, calls
 * UpLoadLv2Lv3DataToZALDARIA, then compacts the database and raises CompleteEvent. That uploader
 * groups SC_Lv2Lv3Table rows by Lv3Code and looks up each carton's items, while
 * UpLoadLv1Lv2Lv3DataToZALDARIA builds the same request from SC_SummaryTable rows that already
 * carry all three codes. Both mark accepted cases by Lv3Code once their loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarlaZa.BLL;
using GarlaZa.Model;

namespace GarlaZa.DK
{
    public class DataUploadingZALDARIA
    {
        #region 变量

        private static DBType DBType;
        private static Thread thread;
        /// <summary>
        /// True from the start of Job until Job, or the thread's catch, ends the run, so a host can
        /// check whether an upload is in progress.
        /// </summary>
        public static bool exitJob = false;
        public static int Lv1GradePackageNumbers = 1;
        public static int Lv2GradePackageNumbers = 6;
        public static int Lv3GradePackageNumbers = 9;
        public static int Lv4GradePackageNumbers = 9;
        /// <summary>
        /// Every run parameter is a shared static field, so a second StartHandle during a run
        /// replaces values that the running job still reads.
        /// </summary>
        static string orderSN = "";
        static string orderNO = "";
        static string batchNO = "";
        static string productID = "";
        static string webserviceUrl = "";

        #endregion

        #region  委托

        public delegate void MessageEventHandler(string info);
        /// <summary>
        /// Carries per-case progress and error text, raised on the worker thread.
        /// </summary>
        public static event MessageEventHandler MessageEvent;
        public delegate void CompleteEventHandler(string info);
        /// <summary>
        /// Fires once per run, either from Job or from the thread's catch.
        /// </summary>
        public static event CompleteEventHandler CompleteEvent;

        #endregion
               
        #region 方法

        /// <summary>
        /// 启动事件
        /// </summary>
        public static void StartHandle(string orderSn, string orderNo, string batchNo, string productId,  DBType dbType, string webserviceurl)
        {
            DataUploadingZALDARIA.DBType = dbType;
            orderSN = orderSn;
            orderNO = orderNo;
            batchNO = batchNo;
            productID = productId;
            webserviceUrl = webserviceurl;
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
            // Returns at once; the outcome arrives through CompleteEvent.
            thread.Start();
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, so ab'c becomes ab''c; null
        /// becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private static void Job()
        {
            exitJob = true;
            Reference.ProductInfo productInfo = Reference.ProductManager.SelectDataById(productID);
            if (productInfo != null && productInfo.Id != null)
            {
                // The ratio comes from the product record's RelationPackages, and the part count
                // picks the branch below.
                string[] ratios = productInfo.RelationPackages.Split(':');
                if (ratios.Length < 2)
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                if (ratios.Length == 2)
                {
                    // With two parts, both counts get part 0 divided by part 1; "12:1" gives 12
                    // and 12. A zero divisor or a non-numeric part throws and ends the run as
                    // failed.
                    Lv1GradePackageNumbers = Convert.ToInt32(ratios[0]) / Convert.ToInt32(ratios[1]);
                    Lv2GradePackageNumbers = Convert.ToInt32(ratios[0]) / Convert.ToInt32(ratios[1]);
                    MessageEvent?.Invoke("正在上传关联数据..");
                    UpLoadLv2Lv3DataToZALDARIA(Lv1GradePackageNumbers, Lv2GradePackageNumbers);                 
                    MessageEvent?.Invoke("关联数据上传完成..");
                }else
                if (ratios.Length == 3)
                {
                    // With three parts, "24:6:1" gives 4 and 6. Both branches call the same
                    // uploader.
                    Lv1GradePackageNumbers = Convert.ToInt32(ratios[0]) / Convert.ToInt32(ratios[1]);
                    Lv2GradePackageNumbers = Convert.ToInt32(ratios[1]) / Convert.ToInt32(ratios[2]);
                    MessageEvent?.Invoke("正在上传关联数据..");                    
                    UpLoadLv2Lv3DataToZALDARIA(Lv1GradePackageNumbers, Lv2GradePackageNumbers);
                    MessageEvent?.Invoke("关联数据上传完成..");
                }
                else
                {
                    // Four or more parts are rejected the same way as fewer than two.
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }

                //重新整理数据库
                BLL.GD_WorkOrder gdOrder = new BLL.GD_WorkOrder(DBType);
                // Runs even when some cases failed, so a normal end means the pass finished, not
                // that every case was accepted.
                gdOrder.VacuumDB();
                CompleteEvent?.Invoke("数据上传正常结束..");
                DataUploadingZALDARIA.exitJob = false;
            }
            else
            {
                MessageEvent?.Invoke("系统中不存在此产品." + productID);
                CompleteEvent?.Invoke("数据上传异常结束..");
                DataUploadingZALDARIA.exitJob = false;
            }
        }
        #endregion

        #region 上传关联数据
        /// <summary>
        /// 小箱至中箱数据上传
        /// </summary>
        private static void UpLoadLv1Lv2Lv3DataToZALDARIA(int Lv1Ratio,int Lv2Ratio)
        {
            // Each summary row names a case, a carton and an item. Rows must come grouped by case
            // and, within a case, by carton, or a carton or case is split across requests.
            BLL.SC_SummaryTable table2 = new BLL.SC_SummaryTable(DBType);
            //由箱号查询中箱号
            Model.SC_SummaryTable[] records = table2.GetModelList_FromStrWhere(" OrderSN='" + SqlText(orderSN) + "' and UpLoadState!=1");
            if (records != null && records.Length > 0)
            {
                // lv1List holds the items of the open carton; lv1codes and lv2List hold the closed
                // cartons of the open case, kept in the same order; lv3List holds accepted cases
                // for marking.
                List<string> lv3List = new List<string>();
                List<string> lv1List = new List<string>();
                List<string[]> lv1codes = new List<string[]>();
                List<string> lv2List = new List<string>();
                string lv3Code = "";
                string lv2Code = "";
                int lv1Count = 0;
                int lv2Count = 0;

                int uploadCount = 0;
                for (int i = 0; i < records.Length; i++)
                {
                    Model.SC_SummaryTable tableInfo = records[i];                      
                    // Seeding both codes from the first row keeps that row from closing an empty
                    // carton or case.
                    if (i == 0)
                    {
                        lv3Code = tableInfo.Lv3Code;
                        lv2Code = tableInfo.Lv2Code;

                    }
                    // The carton change is checked before the case change, so the last carton of
                    // the previous case is already in lv1codes and lv2List when that case is sent.
                    if (lv2Code != tableInfo.Lv2Code)
                    {                       
                        lv1codes.Add(lv1List.ToArray());
                        lv2List.Add(lv2Code);
                            lv2Count++;
                      

                        lv2Code = tableInfo.Lv2Code;
                        lv1List.Clear();
                    }
                    // records[i - 1] is always valid here, because on the first row both codes
                    // match the row and no case change is seen.
                    if (lv3Code != tableInfo.Lv3Code)
                    {
                        // SmallCode is a JSON array of item arrays, one per carton, aligned with
                        // the carton array in Code; for example [["a","b"],["c"]] with ["X","Y"].
                        // Dates, order and batch come from the case's own last row.
                        InterfaceDockingZALDARIA.PackingRelationEntity entity = new InterfaceDockingZALDARIA.PackingRelationEntity()
                        {
                            SmallCode = Newtonsoft.Json.JsonConvert.SerializeObject(lv1codes.ToArray()),
                            Code = Newtonsoft.Json.JsonConvert.SerializeObject(lv2List.ToArray()),
                            ParentCode = lv3Code,
                            ProductCode = productID,                            
                            CodeDate = records[i - 1].CodeDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            ProduceDate = records[i - 1].ProduceDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            OrderNo = records[i - 1].OrderNo,
                            input_batch_no= records[i - 1].BatchNo

                        };
                        string backValue;
                        // Each case costs one request; nothing is batched.
                        bool isSuccessful= InterfaceDockingZALDARIA.PackingRelation(webserviceUrl, entity, out backValue);
                        uploadCount++;
                        // Only an accepted case is queued for marking; a failed case stays pending
                        // for the next run.
                        if (isSuccessful)
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..",uploadCount));
                            lv3List.Add(lv3Code);
                        }
                        else
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount)+ backValue);
                        }

                        lv1Count = 0;
                        lv2Count = 0;
                        // The new row starts the next case. Its carton was already opened by the
                        // carton-change step above, so only the case lists are cleared.
                        lv3Code = tableInfo.Lv3Code;
                        lv1codes.Clear();
                        lv2List.Clear();
                    }
                    // The item is added after any closing, so it always lands in the new row's own
                    // carton.
                    lv1List.Add(tableInfo.Lv1Code);
                    lv1Count++;

                    //判断最后一条是否与上一条一致，如果不一致则保存
                    if (i + 1 == records.Length)
                    {
                        // The last row closes both its carton and its case. For example, the rows
                        // (P,X,a), (P,X,b), (P,Y,c) send one case P with cartons X and Y when the
                        // Y row, being last, closes Y.
                        lv1codes.Add(lv1List.ToArray());
                        lv2List.Add(lv2Code);
                         lv2Count++;
                       
                        
                        // Dates, order and batch come from the last row itself, since there is no
                        // later row.
                        InterfaceDockingZALDARIA.PackingRelationEntity entity = new InterfaceDockingZALDARIA.PackingRelationEntity()
                        {
                            SmallCode = Newtonsoft.Json.JsonConvert.SerializeObject(lv1codes.ToArray()),
                            Code = Newtonsoft.Json.JsonConvert.SerializeObject(lv2List.ToArray()),
                            ParentCode = lv3Code,
                            ProductCode = productID,                          
                            CodeDate = tableInfo.CodeDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            ProduceDate = tableInfo.ProduceDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            OrderNo = tableInfo.OrderNo,
                            input_batch_no = tableInfo.BatchNo

                        };
                        string backValue;
                        bool isSuccessful = InterfaceDockingZALDARIA.PackingRelation(webserviceUrl, entity, out backValue);
                        uploadCount++;
                        if (isSuccessful)
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                            lv3List.Add(lv3Code);
                        }
                        else
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + backValue);
                        }

                        lv1Count = 0;
                        lv2Count = 0;
                        lv3Code = tableInfo.Lv3Code;
                        lv1codes.Clear();
                        lv2List.Clear();
                    }
                }
                // Marks all accepted cases in one call after the loop. An exception before this
                // point leaves every case of the run pending, including those already accepted, so
                // they are sent again on the next run.
                if (lv3List.Count > 0)
                {
                    BLL.SC_SummaryTable bllOp = new BLL.SC_SummaryTable(DBType);
                    bllOp.UpdateUpLoadStateByLv3Code(true, lv3List);
                    lv3List.Clear();
                }
            }
            else
            {
                MessageEvent?.Invoke("本地未查询到工单:" + orderNO + "的未上传数据！");
            }

        }

        /// <summary>
        /// 中箱至大箱数据上传
        /// </summary>
        private static void UpLoadLv2Lv3DataToZALDARIA(int Lv1Ratio, int Lv2Ratio)
        {       
            // Each pending row is one carton in a case.
            BLL.SC_Lv2Lv3Table table2 = new BLL.SC_Lv2Lv3Table(DBType);
            //由箱号查询中箱号
            Model.SC_Lv2Lv3Table[] records = table2.GetModelList_FromStrWhere(" OrderSN='" + SqlText(orderSN) + "' and UpLoadState!=1");
            if (records != null && records.Length > 0)
            {
                // list holds the carton codes of the open case, middlecodes holds their item
                // arrays in the same order, and lv3List holds accepted cases for marking.
                List<string> list = new List<string>();             
                List<string[]> middlecodes = new List<string[]>();
                List<string> lv3List = new List<string>();                
                string lv3Code = "";
                int middleCount = 0;
                int uploadCount = 0;
                for (int i = 0; i < records.Length; i++)
                {
                    Model.SC_Lv2Lv3Table tableInfo = records[i];
                    // Seeding from the first row keeps that row from sending an empty case.
                    if (i == 0)
                    {
                        lv3Code = tableInfo.Lv3Code;
                    }
                    // A change of Lv3Code sends the previous case, with the dates, order and batch
                    // of its own last row. Rows must be grouped by case, or one case is sent in
                    // several parts.
                    if (lv3Code != tableInfo.Lv3Code)
                    {
                        // Dates, order and batch come from the closed case's own last row; i is at
                        // least 1 here because the first row never shows a case change.
                        InterfaceDockingZALDARIA.PackingRelationEntity entity = new InterfaceDockingZALDARIA.PackingRelationEntity()
                        {                         
                            SmallCode = Newtonsoft.Json.JsonConvert.SerializeObject(middlecodes.ToArray()),
                            Code = Newtonsoft.Json.JsonConvert.SerializeObject(list.ToArray()),
                            ParentCode = lv3Code,
                            ProductCode = productID,                           
                            CodeDate = records[i - 1].CodeDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            ProduceDate = records[i - 1].ProduceDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            OrderNo = records[i - 1].OrderNo,
                            input_batch_no = records[i - 1].BatchNo
                        };
                        string backValue;
                        // Each case costs one request; there is no batching.
                        bool isSuccessful = InterfaceDockingZALDARIA.PackingRelation(webserviceUrl, entity, out backValue);
                        uploadCount++;
                        // Only accepted cases are queued for marking; failed ones stay pending for
                        // the next run.
                        if (isSuccessful)
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                            lv3List.Add(lv3Code);                          
                        }
                        else
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount)+ backValue);
                        }

                        middleCount = 0;
                        lv3Code = tableInfo.Lv3Code;                        
                        middlecodes.Clear();
                        list.Clear();
                    }
                    // Code and SmallCode grow together, one entry per row, so position k in each
                    // refers to the same carton.
                    list.Add(tableInfo.Lv2Code);
                    // Makes one lookup per carton row through SC_Lv1Lv2Table and adds the result
                    // as returned.
                    string[] lv1Codes = new BLL.SC_Lv1Lv2Table(DBType).Get_Lv1Code_FromLv2Code(tableInfo.Lv2Code);
                    middlecodes.Add(lv1Codes);
                    middleCount++;
                    

                    //判断最后一条是否与上一条一致，如果不一致则保存
                    if (i + 1 == records.Length)
                    {
                        // The last row sends the case in progress, whether or not its code differs
                        // from the previous row's; a single row gives one case with one carton.
                        InterfaceDockingZALDARIA.PackingRelationEntity entity = new InterfaceDockingZALDARIA.PackingRelationEntity()
                        {
                            SmallCode = Newtonsoft.Json.JsonConvert.SerializeObject(middlecodes.ToArray()),
                            Code = Newtonsoft.Json.JsonConvert.SerializeObject(list.ToArray()),
                            ParentCode = lv3Code,
                            ProductCode = productID,                           
                            CodeDate = tableInfo.CodeDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            ProduceDate = tableInfo.ProduceDate.ToString("yyyy-MM-dd HH:mm:ss"),
                            OrderNo = tableInfo.OrderNo,
                            input_batch_no = tableInfo.BatchNo
                        };
                        string backValue;
                        bool isSuccessful = InterfaceDockingZALDARIA.PackingRelation(webserviceUrl, entity, out backValue);
                        uploadCount++;
                        if (isSuccessful)
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                            lv3List.Add(lv3Code);                          
                        }
                        else
                        {
                            MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount)+ backValue);
                        }
                        lv3Code = tableInfo.Lv3Code;                       
                        middlecodes.Clear();
                        list.Clear();
                        middleCount = 0;
                    }
                }
                // Marks accepted cases only after the loop, so an exception in the loop leaves
                // every case of the run pending.
                if (lv3List.Count > 0)
                {
                    BLL.SC_Lv2Lv3Table bllOp = new BLL.SC_Lv2Lv3Table(DBType);
                    bllOp.UpdateUpLoadStateByLv3Code(true, lv3List);
                    lv3List.Clear();
                }
            }
            else
            {
                // Only reports the message; Job still compacts the database and raises a normal
                // end.
                MessageEvent?.Invoke("本地未查询到工单:" + orderNO + "的未上传数据！");
            }

        }
        #endregion
    }
}
