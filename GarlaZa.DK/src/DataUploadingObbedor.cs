/*
 * Uploads a work order's carton-to-item relations to a web service, one carton per request, and
 * marks accepted cartons in SC_Lv1Lv2Table. StartHandle stores the run parameters in static fields
 * and runs Job on a new thread. Job requires a three-part ratio from the product record, takes the
 * item count from the first part and the middle scale value from the second, then calls the
 * uploader, compacts the database and raises CompleteEvent. UpLaodMethod performs the same upload
 * synchronously from its own arguments and writes to DebugHelper instead of raising events. A
 * carton is sent only when its pending item count equals the first ratio part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using HandyFrame;
using GarlaZa.BLL;
using GarlaZa.Model;

namespace GarlaZa.DK
{
    public class DataUploadingObbedor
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
        /// These static fields are shared by every run, so a second StartHandle during a run
        /// replaces values that Job still reads.
        /// </summary>
        static string orderSN = "";
        static string orderNO = "";       
        static string productID = "";
        static string webserviceUrl = "";

        #endregion

        #region  委托

        public delegate void MessageEventHandler(string info);
        /// <summary>
        /// Carries per-carton progress and error text, raised on the worker thread.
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
        public static void StartHandle(string orderSn, string orderNo,string productId, DBType dbType, string webserviceurl)
        {
            DataUploadingObbedor.DBType = dbType;
            orderSN = orderSn;
            orderNO = orderNo;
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

        /// <summary>
        /// 启动事件(测试用）
        /// </summary>
        public static void UpLaodMethod(string orderSn, string orderNo, string productId, DBType dbType, string webserviceurl)
        {
            // Reads productId and dbType from its arguments, not from the static fields. An
            // unknown product returns with no output.
            Reference.ProductInfo productInfo = Reference.ProductManager.SelectDataById(productId);
            if (productInfo != null && productInfo.Id != null)
            {
                string[] ratios = productInfo.RelationPackages.Split(':');
                // Fewer than three parts are refused, so "10:5" ends the call.
                if (ratios.Length <= 2)
                {
                    DebugHelper.WriteLine("产品包装比例不对." + productInfo.RelationPackages);
                    DebugHelper.WriteLine("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                if (ratios.Length == 3)
                {
                    // Unlike the two other uploaders, the parts are used as they stand, not
                    // divided; "10:5:1" gives 10 items per carton and the scale "1:5:10".
                    int Lv1ratio = Convert.ToInt32(ratios[0]);
                    int Lv2ratio = Convert.ToInt32(ratios[1]);
                    BLL.SC_Lv1Lv2Table bllOp = new BLL.SC_Lv1Lv2Table(dbType);
                    string[] lv2Codes = bllOp.Get_Lv2Code_FromStrWhere(" OrderSN='"+SqlText(orderSn)+"' and UpLoadState!=1");
                    if (lv2Codes != null && lv2Codes.Length > 0)
                    {

                        DebugHelper.WriteLine("本地查询到可以上传的关联数据:" + lv2Codes.Length.ToString());
                        List<string> uploadList = new List<string>();
                        for (int i = 0; i < lv2Codes.Length; i++)
                        {
                          InterfaceDockingObbedor.PackingRelationEntity entity = new InterfaceDockingObbedor.PackingRelationEntity
                            {
                                MiddleCode = lv2Codes[i],
                                Scale = "1:" + Lv2ratio.ToString() + ":" + Lv1ratio.ToString()
                            };

                            // Makes one query per carton, for that carton's pending item rows.
                            Model.SC_Lv1Lv2Table[] records = bllOp.GetModelList_FromStrWhere(" OrderSN='" + SqlText(orderSn) + "'  and UpLoadState!=1 and Lv2Code='" + SqlText(lv2Codes[i]) + "'");
                            // A carton whose count differs from the first ratio part is skipped
                            // without any message and stays pending.
                            if (records.Length == Lv1ratio)
                            {
                                StringBuilder sb = new StringBuilder();
                                // Joins the item codes with commas, so three items give a,b,c.
                                for (int j = 0; j < records.Length; j++)
                                {
                                    if (j == 0)
                                    {
                                        sb.Append(records[j].Lv1Code);
                                    }
                                    else
                                    {
                                        sb.Append("," + records[j].Lv1Code);
                                    }
                                }
                                entity.SmallCode = sb.ToString();
                                string backValue;
                                bool isSuccessful = InterfaceDockingObbedor.PackingRelation(webserviceurl, entity, out backValue);
                                if (isSuccessful)
                                {
                                    DebugHelper.WriteLine("第" + (i + 1).ToString() + "箱:" + lv2Codes[i] + "上传成功..");
                                    uploadList.Add(lv2Codes[i]);
                                }
                                else
                                {
                                    DebugHelper.WriteLine("第" + (i + 1).ToString() + "箱:" + lv2Codes[i] + "上传失败,原因为：" + backValue);
                                }
                            }

                        }
                        // Marks every accepted carton in one call after the loop; an exception
                        // before this point leaves all cartons of the call pending.
                        if (uploadList.Count > 0)
                        {
                            new BLL.SC_Lv1Lv2Table(dbType).UpdateUpLoadStateByLv2Code(true, uploadList);
                        }
                        DebugHelper.WriteLine("关联数据上传完成..");
                    }
                }
                else
                {
                    DebugHelper.WriteLine("产品包装比例不对." + productInfo.RelationPackages);
                    DebugHelper.WriteLine("数据上传异常结束..");
                    return;
                }
            }
        }

        private static void Job()
        {
            exitJob = true;
            Reference.ProductInfo productInfo = Reference.ProductManager.SelectDataById(productID);
            if (productInfo != null && productInfo.Id != null)
            {
                // The ratio is taken from the product record's RelationPackages.
                string[] ratios = productInfo.RelationPackages.Split(':');
                if (ratios.Length <= 2)
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                if (ratios.Length == 3)
                {
                    Lv1GradePackageNumbers = Convert.ToInt32(ratios[0]);
                    Lv2GradePackageNumbers = Convert.ToInt32(ratios[1]);
                    MessageEvent?.Invoke("正在上传关联数据..");
                    UpLoadLv1Lv2DataToObbedor(Lv1GradePackageNumbers, Lv2GradePackageNumbers);
                    MessageEvent?.Invoke("关联数据上传完成..");
                }
                else
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }

                //重新整理数据库
                BLL.GD_WorkOrder gdOrder = new BLL.GD_WorkOrder(DBType);
                // Runs even when cartons failed or were skipped, so a normal end means the pass
                // finished.
                gdOrder.VacuumDB();
                CompleteEvent?.Invoke("数据上传正常结束..");
                DataUploadingObbedor.exitJob = false;
            }
            else
            {
                MessageEvent?.Invoke("系统中不存在此产品." + productID);
                CompleteEvent?.Invoke("数据上传异常结束..");
                DataUploadingObbedor.exitJob = false;
            }
        }
        #endregion

        #region 上传关联数据
        /// <summary>
        /// 上传关联理管数据
        /// </summary>
        private static void UpLoadLv1Lv2DataToObbedor(int Lv1Ratio,int Lv2Ratio)
        {
            BLL.SC_Lv1Lv2Table table2 = new BLL.SC_Lv1Lv2Table(DBType);
            //由箱号查询中箱号
            string[] middles = table2.Get_Lv2Code_FromStrWhere(" OrderSN='"+SqlText(orderSN)+"' and UpLoadState!=1 ");
            if (middles != null && middles.Length > 0)
            {
                List<string> list = new List<string>();
                for (int i = 0; i < middles.Length; i++)
                {                   
                    // The entity is built before the carton's items are known, and SmallCode is
                    // filled only for a carton that is sent.
                    InterfaceDockingObbedor.PackingRelationEntity entity = new InterfaceDockingObbedor.PackingRelationEntity { MiddleCode = middles[i], Scale = "1:" + Lv2Ratio.ToString() + ":" + Lv1Ratio.ToString() };
                    //由中箱查询小箱
                    Model.SC_Lv1Lv2Table[] records = table2.GetModelList_FromStrWhere(" OrderSN='" + SqlText(orderSN) + "'  and UpLoadState!=1 and Lv2Code='" + SqlText(middles[i]) +"'");
                    // As in UpLaodMethod, a carton whose pending item count differs from the
                    // ratio, such as a partly filled one, is skipped and stays unmarked.
                    if (records.Length == Lv1Ratio)
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int j = 0; j < records.Length; j++)
                        {
                            if (j == 0)
                            {
                                sb.Append(records[j].Lv1Code);
                            }
                            else
                            {
                                sb.Append("," + records[j].Lv1Code);
                            }
                        }
                        entity.SmallCode = sb.ToString();
                        string backValue;
                        // Each qualifying carton costs one request.
                        bool isSuccessful = InterfaceDockingObbedor.PackingRelation(webserviceUrl, entity, out backValue);
                        if (isSuccessful)
                        {
                            MessageEvent?.Invoke("第" + (i + 1).ToString() + "箱:" + middles[i]+  "上传成功..");
                            list.Add(middles[i]);
                        }
                        else
                        {
                            // A failed carton is not added to list, so it stays pending for the
                            // next run.
                            MessageEvent?.Invoke("第" + (i + 1).ToString() + "箱:" + middles[i] + "上传失败,原因为：" + backValue);
                        }
                        // Marks in chunks once more than 500 accepted cartons are waiting, that is
                        // at 501, then starts a new list. Cartons marked here stay marked even if
                        // a later request throws.
                        if (list.Count > 500)
                        {
                            BLL.SC_Lv1Lv2Table op = new BLL.SC_Lv1Lv2Table(DBType);
                            op.UpdateUpLoadStateByLv2Code(true, list);
                            list = new List<string>();
                        }
                    }
                    
                }
                // Marks the accepted cartons left over after the last chunk.
                if (list.Count > 0)
                {
                    BLL.SC_Lv1Lv2Table op = new BLL.SC_Lv1Lv2Table(DBType);
                    op.UpdateUpLoadStateByLv2Code(true, list);
                }
            }
            else
            {
                // Only reports the message; Job still compacts the database and raises a normal
                // end.
                MessageEvent?.Invoke("本地不存在工单序列:"+orderSN+";工单编号:"+orderNO+"的数据!");
            }

        }
        #endregion
    }
}
