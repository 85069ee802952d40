/*
 * Uploads a work order's pending case relations to a web service on a background thread, then
 * marks the cases the service accepted as uploaded in the local database. StartHandle copies its
 * arguments into static fields and starts a thread that runs Job. Job derives per-level counts
 * from the colon-separated ratio and picks the two-level or three-level uploader by the number of
 * parts. It then compacts the database and raises CompleteEvent. Both uploaders walk rows grouped
 * by Lv3Code, build one relation per case, send the relations in batches of 50 and set UpLoadState
 * only for the cases in each accepted batch. Progress and the final status reach the host only
 * through the two static events, which are raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarlaZa.BLL;
using GarlaZa.Model;

namespace GarlaZa.DK
{
    public class DataUploadingGalvarix
    {
        #region 变量

        /// <summary>
        /// Database kind passed to every BLL object this class creates. StartHandle sets it before
        /// the worker starts.
        /// </summary>
        private static DBType DBType;
        private static Thread thread;
        /// <summary>
        /// True from the start of Job until Job, or the thread's catch, ends the run, so a host can
        /// check it to see whether an upload is in progress.
        /// </summary>
        public static bool exitJob = false;
        /// <summary>
        /// Job overwrites these from the ratio before each upload; the initial values hold only
        /// until the first run.
        /// </summary>
        public static int Lv1GradePackageNumbers = 1;
        public static int Lv2GradePackageNumbers = 6;
        public static int Lv3GradePackageNumbers = 9;
        public static int Lv4GradePackageNumbers = 9;
        /// <summary>
        /// Every run parameter lives in a static field, so a second StartHandle during a run
        /// replaces values that the running job still reads.
        /// </summary>
        static string orderSN = "";
        static string orderNO = "";
        static string batchNO = "";
        static string productID = "";
        static string packingRatio = "";
        static string webserviceUrl = "";

        #endregion

        #region  委托

        public delegate void MessageEventHandler(string info);
        /// <summary>
        /// Carries progress and error text and may fire many times in one run.
        /// </summary>
        public static event MessageEventHandler MessageEvent;
        public delegate void CompleteEventHandler(string info);
        /// <summary>
        /// Fires once per run with a normal-end or failed-end text, either from Job or from the
        /// thread's catch.
        /// </summary>
        public static event CompleteEventHandler CompleteEvent;

        #endregion
               
        #region 方法

        /// <summary>
        /// 启动事件
        /// </summary>
        public static void StartHandle(string orderSn, string orderNo, string batchNo, string productId,string ratio, DBType dbType, string webserviceurl)
        {
            // Job reads these fields rather than arguments, so they must all be set before
            // thread.Start.
            DataUploadingGalvarix.DBType = dbType;
            orderSN = orderSn;
            orderNO = orderNo;
            batchNO = batchNo;
            productID = productId;
            packingRatio = ratio;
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
            // Returns at once; the outcome arrives later through CompleteEvent.
            thread.Start();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// ab'c becomes ab''c, and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private static void Job()
        {
            exitJob = true;
            // A missing product, or one whose Id is null, goes to the else branch and ends with a
            // failed status.
            Reference.ProductInfo productInfo = Reference.ProductManager.SelectDataById(productID);
            if (productInfo != null && productInfo.Id != null)
            {
                // The ratio comes from the StartHandle argument, not from the product record;
                // "12:1" splits into two parts and "24:6:1" into three.
                string[] ratios = packingRatio.Split(':');
                if (ratios.Length < 2)
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                if (ratios.Length == 2)
                {
                    // With two parts, items per case is the first number divided by the second;
                    // for example "12:1" gives 12. Integer division truncates, and a zero divisor
                    // or a non-numeric part ends the run as a failed one.
                    Lv1GradePackageNumbers = Convert.ToInt32(ratios[0]) / Convert.ToInt32(ratios[1]);
                    MessageEvent?.Invoke("正在上传关联数据..");
                    // The product's Description is parsed as the numeric key sent as FKProductID.
                    // A non-numeric value throws, and the thread's catch reports a failed run.
                    UpLoadLv2Lv3DataToGalvarix(Lv1GradePackageNumbers, Convert.ToInt32(productInfo.Description));
                    MessageEvent?.Invoke("关联数据上传完成..");
                }
                else if (ratios.Length == 3)
                {
                    // With three parts, items per carton is part 0 divided by part 1, and cartons
                    // per case is part 1 divided by part 2; "24:6:1" gives 4 and 6.
                    Lv1GradePackageNumbers = Convert.ToInt32(ratios[0]) / Convert.ToInt32(ratios[1]);
                    Lv2GradePackageNumbers = Convert.ToInt32(ratios[1])/ Convert.ToInt32(ratios[2]);
                    MessageEvent?.Invoke("正在上传关联数据..");
                    UpLoadLv1Lv2Lv3DataToGalvarix(Lv1GradePackageNumbers,Lv2GradePackageNumbers, Convert.ToInt32(productInfo.Description));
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
                // Runs after either uploader returns, even when some batches failed, so a
                // normal-end status means the pass finished, not that every case was accepted.
                gdOrder.VacuumDB();
                CompleteEvent?.Invoke("数据上传正常结束..");
                DataUploadingGalvarix.exitJob = false;
            }
            else
            {
                MessageEvent?.Invoke("系统中不存在此产品." + productID);
                CompleteEvent?.Invoke("数据上传异常结束..");
                DataUploadingGalvarix.exitJob = false;
            }
        }
        #endregion

        #region 上传关联数据
        /// <summary>
        /// 上传关联理管数据
        /// </summary>
        private static void UpLoadLv2Lv3DataToGalvarix(int lv1Ratio,int PKId)
        {
            // Rows with UpLoadState 1 are left out, so cases from batches that failed earlier are
            // picked up again on the next run.
            BLL.SC_Lv2Lv3Table table2 = new BLL.SC_Lv2Lv3Table(DBType);
            //由箱号查询中箱号
            Model.SC_Lv2Lv3Table[] records = table2.GetModelList_FromStrWhere(" OrderSN='" + SqlText(orderSN) + "' and UpLoadState!=1");
            if (records != null && records.Length > 0)
            {
                List<InterfaceDockingGalvarix.SmallPackingRelationEntity> list = new List<InterfaceDockingGalvarix.SmallPackingRelationEntity>();
                List<InterfaceDockingGalvarix.SmallCodeEntity> smallList = new List<InterfaceDockingGalvarix.SmallCodeEntity>();
                List<string> lv3List = new List<string>();
                // lv3Code is the case being gathered, smallList holds its entries, list holds
                // finished cases not yet sent, and lv3List holds their codes for marking.
                string lv3Code = "";
                int uploadCount = 0;
                for (int i = 0; i < records.Length; i++)
                {
                    Model.SC_Lv2Lv3Table tableInfo = records[i];
                    // Seeding lv3Code from the first row keeps that row from closing an empty
                    // case.
                    if (i == 0)
                    {
                        lv3Code = tableInfo.Lv3Code;

                    }
                    // A change of case closes the previous one, so rows must arrive grouped by
                    // Lv3Code. For example, the order A, A, B closes A with two entries when the B
                    // row arrives, and the last-row branch closes B.
                    if (lv3Code != tableInfo.Lv3Code)
                    {
                        lv3List.Add(lv3Code);

                        // ToArray copies the entries, which matters because smallList is cleared
                        // and reused for the next case. The scale is "1:0:" plus the
                        // items-per-case count, for example "1:0:12".
                        list.Add(new InterfaceDockingGalvarix.SmallPackingRelationEntity()
                        {
                            BigCode = lv3Code,
                            ScaleStr = "1:0:" + lv1Ratio.ToString(),
                            ProductNO = productID,
                            FKProductID = PKId,                           
                            SmallCodeList = smallList.ToArray()
                        });
                        // Sends as soon as 50 cases are waiting, so no request carries more than
                        // 50 cases.
                        if (list.Count >= 50)
                        {
                            uploadCount++;
                            string backValue;
                            bool isSuccessful = InterfaceDockingGalvarix.PackingRelation(webserviceUrl, list, out backValue);
                            if (isSuccessful)
                            {
                                list.Clear();
                                MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                                if (lv3List.Count > 0)
                                {
                                    BLL.SC_Lv2Lv3Table bllOpLv2Lv3 = new BLL.SC_Lv2Lv3Table(DBType);
                                    // Only an accepted batch has its cases marked uploaded, by
                                    // Lv3Code.
                                    bllOpLv2Lv3.UpdateUpLoadStateByLv3Code(true, lv3List);
                                    lv3List.Clear();
                                }
                            }
                            else
                            {
                                MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + backValue);
                                // A failed batch is dropped without marking, so its rows keep
                                // UpLoadState != 1 and are sent again on a later run; the loop
                                // goes on gathering the next batch.
                                list.Clear();
                                lv3List.Clear();
                            }

                        }

                        lv3Code = tableInfo.Lv3Code;
                        smallList.Clear();
                    }
                    // Each row adds one entry, its Lv2Code, with FWPwd sent empty.
                    smallList.Add(new InterfaceDockingGalvarix.SmallCodeEntity() { SmallCode = tableInfo.Lv2Code, FWPwd = "" });


                    //判断最后一条是否与上一条一致，如果不一致则保存
                    if (i + 1 == records.Length)
                    {
                        // The last row closes the case in progress whether or not its code
                        // changed; a single row gives one case with one entry.
                        lv3List.Add(lv3Code);

                        list.Add(new InterfaceDockingGalvarix.SmallPackingRelationEntity()
                        {
                            BigCode = lv3Code,
                            ScaleStr = "1:0:" + lv1Ratio.ToString(),
                            ProductNO = productID,
                            FKProductID = PKId,                         
                            SmallCodeList = smallList.ToArray()
                        });

                    }
                }
                // Sends the remaining cases. For example, 120 cases go out as 50, 50 and 20,
                // numbered 1 to 3 in the messages.
                if (list.Count > 0)
                {
                    uploadCount++;
                    string backValue;
                    bool isSuccessful = InterfaceDockingGalvarix.PackingRelation(webserviceUrl, list, out backValue);
                    if (isSuccessful)
                    {
                        list.Clear();
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                        if (lv3List.Count > 0)
                        {
                            BLL.SC_Lv2Lv3Table bllOpLv2Lv3 = new BLL.SC_Lv2Lv3Table(DBType);
                            bllOpLv2Lv3.UpdateUpLoadStateByLv3Code(true, lv3List);                         
                            lv3List.Clear();
                        }
                    }
                    else
                    {
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + backValue);
                        list.Clear();
                        lv3List.Clear();
                    }
                }
            }
            else
            {
                // An order with nothing pending only reports this message; Job still compacts the
                // database and raises a normal end.
                MessageEvent?.Invoke("本地未查询到工单:"+orderNO+"的未上传数据！");
            }

        }

        private static void UpLoadLv1Lv2Lv3DataToGalvarix(int lv1Ratio,int lv2Ratio, int PKId)
        {
            // Uses the same grouping, batching and marking as the two-level uploader, but each Lv2
            // row becomes a carton with its own item codes.
            BLL.SC_Lv2Lv3Table table2 = new BLL.SC_Lv2Lv3Table(DBType);
            //由箱号查询中箱号
            Model.SC_Lv2Lv3Table[] records = table2.GetModelList_FromStrWhere(" OrderSN='" + SqlText(orderSN) + "' and UpLoadState!=1");
            if (records != null && records.Length > 0)
            {
                List<InterfaceDockingGalvarix.PackingRelationEntity> list = new List<InterfaceDockingGalvarix.PackingRelationEntity>();               
                List<InterfaceDockingGalvarix.MiddleCodeEntity> middleList = new List<InterfaceDockingGalvarix.MiddleCodeEntity>();
                List<string> lv3List = new List<string>();
                string lv3Code = "";
                int uploadCount =0;
                for (int i = 0; i < records.Length; i++)
                {
                    Model.SC_Lv2Lv3Table tableInfo = records[i];
                    if(i==0)
                    {
                        lv3Code = tableInfo.Lv3Code;                        
                       
                    }
                    if (lv3Code != tableInfo.Lv3Code)
                    {                     
                        lv3List.Add(lv3Code);
                        
                        // The scale is "1:" plus cartons per case plus ":" plus items per carton;
                        // "24:6:1" gives "1:6:4".
                        list.Add(new InterfaceDockingGalvarix.PackingRelationEntity()
                        {
                            BigCode = lv3Code,
                            ScaleStr = "1:"+ lv2Ratio.ToString()+":" + lv1Ratio.ToString(),
                            ProductNO = productID,
                            FKProductID = PKId,
                            MiddleCodeList= middleList.ToArray()
                        });
                        if (list.Count >= 50)
                        {
                            uploadCount++;
                            string backValue;
                            bool isSuccessful = InterfaceDockingGalvarix.PackingRelation(webserviceUrl, list, out backValue);
                            if (isSuccessful)
                            {
                                list.Clear();
                                MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                                if (lv3List.Count > 0)
                                {
                                    BLL.SC_Lv2Lv3Table bllOpLv2Lv3 = new BLL.SC_Lv2Lv3Table(DBType);
                                    bllOpLv2Lv3.UpdateUpLoadStateByLv3Code(true, lv3List);
                                    lv3List.Clear();
                                }
                            }
                            else
                            {
                                MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + backValue);
                                list.Clear();
                                lv3List.Clear();
                            }

                        }

                        lv3Code = tableInfo.Lv3Code;
                        middleList.Clear();
                    }
                    // Makes one lookup per carton row. A null or empty result still adds the
                    // carton, with no items.
                    BLL.SC_Lv1Lv2Table bllOplv1lv2 = new BLL.SC_Lv1Lv2Table(DBType);
                    string[] lv1Codes = bllOplv1lv2.Get_Lv1Code_FromLv2Code(tableInfo.Lv2Code);
                    List<InterfaceDockingGalvarix.SmallCodeEntity> smallList = new List<InterfaceDockingGalvarix.SmallCodeEntity>();
                    if (lv1Codes != null && lv1Codes.Length > 0)
                    {
                        foreach (string code in lv1Codes)
                        {
                            smallList.Add(new InterfaceDockingGalvarix.SmallCodeEntity() { SmallCode = code, FWPwd = "" });
                        }
                    }
                    // ToArray copies the items here and middleList is copied in the same way at
                    // case close, since middleList is cleared for every new case.
                    middleList.Add(new InterfaceDockingGalvarix.MiddleCodeEntity() {MiddleCode= tableInfo.Lv2Code,SmallCodeList=smallList.ToArray() });
                    
                    
                    //判断最后一条是否与上一条一致，如果不一致则保存
                    if (i + 1 == records.Length)
                    {                       
                        lv3List.Add(lv3Code);
                       
                        list.Add(new InterfaceDockingGalvarix.PackingRelationEntity()
                        {
                            BigCode = lv3Code,
                            ScaleStr = "1:" + lv2Ratio.ToString() + ":" + lv1Ratio.ToString(),
                            ProductNO = productID,
                            FKProductID = PKId,
                            MiddleCodeList = middleList.ToArray()
                        });

                    }
                }
                // Sends the batch left after the loop, which holds up to 50 cases.
                if (list.Count > 0)
                {
                    uploadCount++;
                    string backValue;
                    bool isSuccessful = InterfaceDockingGalvarix.PackingRelation(webserviceUrl, list, out backValue);
                    if (isSuccessful)
                    {
                        list.Clear();
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                        if (lv3List.Count > 0)
                        {
                            BLL.SC_Lv2Lv3Table bllOpLv2Lv3 = new BLL.SC_Lv2Lv3Table(DBType);
                            bllOpLv2Lv3.UpdateUpLoadStateByLv3Code(true, lv3List);
                            lv3List.Clear();
                        }
                    }
                    else
                    {
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + backValue);
                        list.Clear();
                        lv3List.Clear();
                    }
                }
            }
            else
            {
                MessageEvent?.Invoke("本地未查询到工单:" + orderNO + "的未上传数据！");
            }

        }
        #endregion
    }
}
