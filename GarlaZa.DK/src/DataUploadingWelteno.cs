/*
 * Uploads one order's work order and then its item-to-box code links to a web service on a worker
 * thread. StartHandle copies its arguments into static fields; Job checks that the product and
 * work order exist and that the product's ratio has exactly two parts, sends the work order,
 * derives the package numbers, then calls UpLoadLv1Lv2Data and VacuumDB. UpLoadLv1Lv2Data sends
 * the items of each box in their own call, queues one box-level record for each accepted box, and
 * sends all box records together at the end. Items are marked as uploaded in SC_Lv1Lv2Table only
 * after that final call succeeds, so one failed box call leaves every item of the run pending.
 * Progress goes out through MessageEvent and the end of the run through CompleteEvent.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace GarlaZa.DK
{
    /// <summary>
    /// 数据上传
    /// </summary>
    public class DataUploadingWelteno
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
        /// Order parameters set by StartHandle and read by the worker thread; they are static and
        /// shared by every caller.
        /// </summary>
        private static DBType DBType;
        private static string orderSN = "";
        private static string orderNO = "";
        private static string productID = "";
        private static string webserviceUrl = "";
        private static Thread thread;


        /// <summary>
        /// 开始处理
        /// </summary>
        public static void StartHandle(string orderSn, string orderNo, string productId, DBType dbType, string webserviceurl)
        {
            // Assigned before the thread starts, so Job and the upload methods see this call's
            // values.
            DBType = dbType;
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
                    // Reset here because an exception skips the resets inside Job.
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
            exitJob = true;
            Reference.ProductInfo productInfo = Reference.ProductManager.SelectDataById(productID);
            Model.GD_WorkOrder workOrder = new BLL.GD_WorkOrder(DBType).GetCodeModels_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "'");
            if (productInfo != null && productInfo.Id != null && workOrder != null)
            {
                // "12:2" passes; a single part, or three or more parts, ends the run before
                // anything is sent.
                string[] sub = productInfo.RelationPackages.Split(':');
                if (sub.Length < 2)
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                else if (sub.Length == 2)
                {
                    // Sent before the ratio is parsed, so the work order goes out even if the
                    // division below throws; a refusal is only reported and the code upload still
                    // runs.
                    UpLoadWorkOrder(workOrder);
                    // Integer division of the "a:b" ratio; a zero or non-numeric part ends the run
                    // as a failed one.
                    Lv1GradePackageNumbers = Convert.ToInt32(sub[0]) / Convert.ToInt32(sub[1]);
                    // Neither package number is read in this file; the upload groups items by box
                    // code and does not check counts.
                    Lv2GradePackageNumbers = Convert.ToInt32(sub[0]) / Convert.ToInt32(sub[1]);

                    MessageEvent?.Invoke("正在上传关联数据..");
                    UpLoadLv1Lv2Data();
                    MessageEvent?.Invoke("关联数据上传完成..");
                }
                else
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                // Reached only from the two-part branch, as the other branches return.
                new BLL.GD_WorkOrder(DBType).VacuumDB();
                CompleteEvent?.Invoke("数据上传正常结束..");
                exitJob = false;
                return;
            }
            else
            {
                MessageEvent?.Invoke("系统中不存在此产品." + productID);
                CompleteEvent?.Invoke("数据上传异常结束..");
                exitJob = false;
                return;
            }
        }

        /// <summary>
        /// 上传工单
        /// </summary>
        /// <param name="workOrder"></param>
        private static void UpLoadWorkOrder(Model.GD_WorkOrder workOrder)
        {
            // Both dates are sent as "yyyy-MM-dd HH:mm:ss" strings; the user field is filled from
            // OtherAttribute.
            InterfaceDockingWelteno.AddProduceOrderCmd addProduceOrder = new InterfaceDockingWelteno.AddProduceOrderCmd()
            {
                orderno = workOrder.OrderNo,
                batchno = workOrder.BatchNo,
                product_code = workOrder.ProductCode,
                line_code = workOrder.LineCode,
                team_code = workOrder.TeamCode,
                plan_date = workOrder.ProduceDate.ToString("yyyy-MM-dd HH:mm:ss"),
                period_date = workOrder.ExpiredDate.ToString("yyyy-MM-dd HH:mm:ss"),
                plan_number = workOrder.PlanNumber,
                create_user = workOrder.OtherAttribute,
            };
            string msg;
            // The result affects only the message; Job continues in both cases.
            if (InterfaceDockingWelteno.UpLoadOrderInfo(webserviceUrl, addProduceOrder, out msg))
            {
                MessageEvent?.Invoke("工单:" + workOrder.OrderNo + "上传成功..");
            }
            else
            {
                MessageEvent?.Invoke("工单:" + workOrder.OrderNo + "上传失败,原因为：" + msg);
            }
        }
        /// <summary>
        /// 二级瓶码与三级箱码十条码关系上传
        /// </summary>
        private static void UpLoadLv1Lv2Data()
        {
            // "order by Lv2Code" is appended to the filter so that rows of one box are next to
            // each other, which the grouping below depends on.
            Model.SC_Lv1Lv2Table[] rows = new BLL.SC_Lv1Lv2Table(DBType).GetModelList_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "' and UpLoadState!=1 order by Lv2Code");
            if (rows == null || rows.Length == 0)
            {//只对未上传的数据进行处理
                MessageEvent?.Invoke("本地未查询到工单:" + orderNO + "的未上传数据！");
                return;
            }
            /***二级瓶码与三级箱码十条码关系上传***/
            List<InterfaceDockingWelteno.UploadQrCodeCmd> uploadQrCodeCmds = new List<InterfaceDockingWelteno.UploadQrCodeCmd>();
            List<InterfaceDockingWelteno.UploadQrCodeCmd> uploadQrCodeCmdsBox = new List<InterfaceDockingWelteno.UploadQrCodeCmd>();
            // lv2Code is the box now being collected, uploadCount counts the calls made, and
            // itemCount counts the items in the current box. lv1Sent holds the items of accepted
            // boxes, marked once the box records are accepted too.
            List<string> lv1Code = new List<string>(); List<string> lv1Sent = new List<string>(); string lv2Code = "";int uploadCount = 0;int itemCount = 0;
            for (int i = 0; i < rows.Length; i++)
            {
                Model.SC_Lv1Lv2Table item = rows[i];
                // The first row sets the current box, so the change check below does not fire on
                // it.
                if (lv2Code=="") { lv2Code=item.Lv2Code; }
                // A new box code means the previous box is complete; for rows A, A, B, the two
                // items of box A are sent when B is reached, and box A's record gets
                // child_relation 2.
                if (item.Lv2Code!= lv2Code)
                {
                    // This call carries only the current box's item records, each pointing to the
                    // box through parent_qrcode.
                    bool result = InterfaceDockingWelteno.UpLoadProduction(webserviceUrl, uploadQrCodeCmds.ToArray(), out string info);
                    uploadCount++;
                    if (result)
                    {
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                        // The box record is queued only when its items were accepted;
                        // child_relation carries that box's item count, and the rest comes from
                        // the box's own last row, not from the next box's first.
                        uploadQrCodeCmdsBox.Add(new InterfaceDockingWelteno.UploadQrCodeCmd
                        {
                            orderno = rows[i - 1].OrderNo,
                            batchno = rows[i - 1].BatchNo,
                            product_code = rows[i - 1].ProductCode,
                            qrcode = lv2Code,
                            packing_unit_levle = 2,
                            child_relation = itemCount,
                            parent_qrcode = "",
                            create_user = "",
                            produce_time = rows[i - 1].CodeDate.ToString("yyyy-MM-dd HH:mm:ss")
                        });
                        uploadQrCodeCmds.Clear();
                        if (lv1Code.Count > 0)
                        {//只对未上传的数据进行上传完标记
                            lv1Sent.AddRange(lv1Code);
                            lv1Code.Clear();
                        }
                    }
                    else
                    {
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + info);
                        // On refusal, the box's items and its box record are dropped, so they stay
                        // pending for a later run.
                        uploadQrCodeCmds.Clear();
                        lv1Code.Clear();
                    }
                    // Starts collecting the new box, whose first item is added just below.
                    lv2Code = item.Lv2Code;
                    itemCount = 0;
                }
                // Added after any flush, so the item lands in the box it belongs to.
                lv1Code.Add(item.Lv1Code);
                uploadQrCodeCmds.Add(new InterfaceDockingWelteno.UploadQrCodeCmd
                {
                    orderno = item.OrderNo,
                    batchno = item.BatchNo,
                    product_code = item.ProductCode,
                    qrcode = item.Lv1Code,
                    packing_unit_levle = 1,
                    child_relation = 1,
                    parent_qrcode = item.Lv2Code,
                    create_user = "",
                    produce_time = item.CodeDate.ToString("yyyy-MM-dd HH:mm:ss")
                });
                itemCount++;
                // The last row sends the current box, including a box whose only item is that last
                // row.
                if (i+1== rows.Length)
                {
                    bool result = InterfaceDockingWelteno.UpLoadProduction(webserviceUrl, uploadQrCodeCmds.ToArray(), out string info);
                    uploadCount++;
                    if (result)
                    {
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传成功..", uploadCount));
                        uploadQrCodeCmdsBox.Add(new InterfaceDockingWelteno.UploadQrCodeCmd
                        {
                            orderno = item.OrderNo,
                            batchno = item.BatchNo,
                            product_code = item.ProductCode,
                            qrcode = lv2Code,
                            packing_unit_levle = 2,
                            child_relation = itemCount,
                            parent_qrcode = "",
                            create_user = "",
                            produce_time = item.CodeDate.ToString("yyyy-MM-dd HH:mm:ss")
                        });
                        uploadQrCodeCmds.Clear();
                        if (lv1Code.Count > 0)
                        {//只对未上传的数据进行上传完标记
                            lv1Sent.AddRange(lv1Code);
                            lv1Code.Clear();
                        }
                    }
                    else
                    {
                        MessageEvent?.Invoke(string.Format("第{0}次数据上传失败,原因为：", uploadCount) + info);
                        uploadQrCodeCmds.Clear();
                        lv1Code.Clear();
                    }
                }
            }
            // All accepted box records are sent in a single call at the end. Their items are marked
            // as sent only when it succeeds, so after a failure the next run sends both again.
            if (uploadQrCodeCmdsBox.Count>0)
            {
                if (InterfaceDockingWelteno.UpLoadProduction(webserviceUrl, uploadQrCodeCmdsBox.ToArray(), out string info))
                {
                    MessageEvent?.Invoke("箱码数据上传成功..");
                    // lv1Sent covers the items of every accepted box in this run, so they are all
                    // marked together.
                    new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv1Code(true, lv1Sent);
                }
                else
                {
                    // On failure, nothing is marked, and a later run sends these items and box
                    // records again.
                    MessageEvent?.Invoke(string.Format("箱码数据上传失败,原因为：") + info);
                }
            }
        }
    }
}
