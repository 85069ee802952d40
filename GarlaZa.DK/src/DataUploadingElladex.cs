/*
 * Uploads one order's pending box codes (Lv2) to a web service on a worker thread, first in
 * comma-joined batches and then one code at a time for whatever the batch pass left unmarked.
 * StartHandle copies its arguments into static fields, then starts a thread that runs Job, which
 * calls UpLoadLv1Lv2DataToElladex and then VacuumDB. Codes are marked uploaded in SC_Lv1Lv2Table
 * only after the service accepts them, so each query for UpLoadState not equal to 1 returns just
 * the codes still pending. Progress goes out through MessageEvent and the end of the run through
 * CompleteEvent, both raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace GarlaZa.DK
{
    /// <summary>
    /// 数据上传 
    /// </summary>
    public class DataUploadingElladex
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

        /// <summary>
        /// Order parameters set by StartHandle and read by the worker thread; they are static, so
        /// every caller of this class shares them.
        /// </summary>
        private static DBType DBType;
        private static string orderSN = "";
        private static string orderNO = "";
        private static string batchNO = "";
        private static string productID = "";
        private static string webserviceUrl = "";
        private static Thread thread;


        /// <summary>
        /// 开始处理
        /// </summary>
        public static void StartHandle(string orderSn, string orderNo, string batchNo, string productId, DBType dbType, string webserviceurl)
        {
            // Assigned before the thread starts, so Job and the upload method see this call's
            // values.
            DBType = dbType;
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
                    // Cleared here because Job sets exitJob to true on entry and does not reach
                    // its own reset when it throws.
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
            // True from here until the normal end of Job, so a caller polling exitJob sees the job
            // as running.
            exitJob = true;
            MessageEvent?.Invoke("正在上传关联数据..");
            UpLoadLv1Lv2DataToElladex();
            MessageEvent?.Invoke("关联数据上传完成..");
            // Reached only if the upload finished without throwing; after an exception, VacuumDB
            // is skipped and only the failure is reported.
            new BLL.GD_WorkOrder(DBType).VacuumDB();
            CompleteEvent?.Invoke("数据上传正常结束..");
            exitJob = false;
        }

        /// <summary>
        /// 二级十条码关系上传
        /// </summary>
        private static void UpLoadLv1Lv2DataToElladex()
        {
            MessageEvent?.Invoke("进行批量上传.查询本地未上传的数据");
            // Selects codes of this order not yet marked as uploaded; single quotes in orderSN are
            // doubled so the value stays inside the SQL string literal.
            string[] pendingLv2Codes = new BLL.SC_Lv1Lv2Table(DBType).Get_Lv2Code_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "' and UpLoadState!=1 ");
            // A null or empty result skips the batch pass and falls through to the one-by-one
            // pass, which queries again.
            if(pendingLv2Codes!=null && pendingLv2Codes.Length>0)
            {
                List<string> Lv2Codes = new List<string>();
                StringBuilder stringBuilder = new StringBuilder();
                int count = 0;
                for (int i = 0; i < pendingLv2Codes.Length; i++)
                {

                    // Builds the comma-separated list sent as fwmS, with no leading comma before
                    // the first code of a batch.
                    if (stringBuilder.Length == 0)
                    {
                        stringBuilder.Append(pendingLv2Codes[i]);
                    }
                    else
                    {
                        stringBuilder.Append( "," + pendingLv2Codes[i]);
                    }
                    Lv2Codes.Add( pendingLv2Codes[i]);
                    // A batch is sent once it holds more than 50 codes, so each full batch has 51;
                    // for example 120 pending codes go out as 51, 51 and a final 18.
                    if (Lv2Codes.Count > 50)
                    {
                        count++;
                        MessageEvent?.Invoke("第" + count.ToString() + "次数据上传开始.");
                        InterfaceDockingElladex.NewGatherEntity newGatherEntity= new InterfaceDockingElladex.NewGatherEntity()
                        {
                            fwmS=stringBuilder.ToString(),
                            productSku=productID,
                            WMSPurchase=orderNO
                        };
                        if (InterfaceDockingElladex.NewGather(webserviceUrl, newGatherEntity,out string msg))
                        {
                            MessageEvent?.Invoke("第" + count.ToString() + "次数据上传成功.");
                            // Only the codes of this batch are marked; after a failure they stay
                            // pending and the one-by-one pass below tries them again.
                            new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Codes);
                        }
                        else
                        {
                            MessageEvent?.Invoke("第" + count.ToString() + "次数据上传失败." + msg);
                        }
                        // Both buffers are cleared after either outcome, so a failed batch is not
                        // resent during the batch pass.
                        Lv2Codes.Clear();
                        stringBuilder.Clear();
                    }

                }
                // Sends the codes left over after the last full batch, which is anywhere from 1 to
                // 50 codes.
                if (Lv2Codes.Count > 0)
                {
                    count++;
                    MessageEvent?.Invoke("第" + count.ToString() + "次数据上传开始.");
                    InterfaceDockingElladex.NewGatherEntity newGatherEntity = new InterfaceDockingElladex.NewGatherEntity()
                    {
                        fwmS = stringBuilder.ToString(),
                        productSku = productID,
                        WMSPurchase = orderNO
                    };
                    if (InterfaceDockingElladex.NewGather(webserviceUrl, newGatherEntity, out string msg))
                    {
                        MessageEvent?.Invoke("第" + count.ToString() + "次数据上传成功.");
                        new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Codes);
                    }
                    else
                    {
                        MessageEvent?.Invoke("第" + count.ToString() + "次数据上传失败." + msg);
                    }
                    Lv2Codes.Clear();
                }
            }
            else
            {
                MessageEvent?.Invoke("本地未找到待上传的数据，采购订单:" + orderNO + ";产品SKU:" + productID + ";");
            }
            MessageEvent?.Invoke("批量上传结束.");
            MessageEvent?.Invoke("进行逐个上传.");
            // Queries again after the batch pass, so this list holds only codes whose batch was
            // refused or that were never marked.
            pendingLv2Codes = new BLL.SC_Lv1Lv2Table(DBType).Get_Lv2Code_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "' and UpLoadState!=1 ");
            if (pendingLv2Codes != null && pendingLv2Codes.Length > 0)
            {
                List<string> Lv2Codes = new List<string>();
                for (int i = 0; i < pendingLv2Codes.Length; i++)
                {
                    MessageEvent?.Invoke("追溯码 " + pendingLv2Codes[i] + "上传开始.");
                    InterfaceDockingElladex.NewGatherEntity newGatherEntity = new InterfaceDockingElladex.NewGatherEntity()
                    {
                        fwmS = pendingLv2Codes[i],
                        productSku = productID,
                        WMSPurchase = orderNO
                    };
                    // Each code is sent alone with the same product and order fields, so one
                    // refused code does not hold back the others.
                    if (InterfaceDockingElladex.NewGather(webserviceUrl, newGatherEntity, out string msg))
                    {
                        MessageEvent?.Invoke("追溯码 " + pendingLv2Codes[i] + "上传成功.");
                        // Only accepted codes are queued for marking; refused ones stay pending
                        // for a later run.
                        Lv2Codes.Add(pendingLv2Codes[i]);
                    }
                    else
                    {
                        MessageEvent?.Invoke("追溯码 " + pendingLv2Codes[i] + "上传失败." + msg);
                    }
                    // Marks accepted codes in groups of 101, so the database is updated in chunks
                    // instead of once per code.
                    if (Lv2Codes.Count > 100)
                    {
                        new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Codes);
                        Lv2Codes.Clear();
                    }
                }
                // Marks the remaining accepted codes, which is fewer than 101.
                if (Lv2Codes.Count > 0)
                {
                    new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv2Code(true, Lv2Codes);
                    Lv2Codes.Clear();
                }
            }
            else
            {
                MessageEvent?.Invoke("本地未找到待上传的数据，采购订单:" + orderNO + ";产品SKU:" + productID + ";");
            }
            MessageEvent?.Invoke("逐个上传结束.");
        }
    }
}
