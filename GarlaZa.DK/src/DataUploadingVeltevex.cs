/*
 * Uploads one order's pending item codes (Lv1) to a web service on a worker thread, in
 * comma-joined batches of 50. StartHandle copies its arguments into static fields and starts a
 * thread; Job checks the product, derives Lv1GradePackageNumbers from its "a:b" ratio, calls
 * UpLoadLv1Lv2DataToService, then runs VacuumDB. Each accepted batch is marked as uploaded in
 * SC_Lv1Lv2Table by item code, so a later run sends only the rest. Progress goes out through
 * MessageEvent and the end of the run through CompleteEvent.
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
    public class DataUploadingVeltevex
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
            // Assigned before the thread starts, so Job sees this call's values.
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
                    // Reset here because an exception skips the reset at the end of Job.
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
            if (productInfo != null && productInfo.Id != null)
            {
                string[] sub = productInfo.RelationPackages.Split(':');
                // Only fewer than two parts is rejected; "12:2:1" passes and uses its first two
                // parts, giving 6.
                if (sub.Length < 2)
                {
                    MessageEvent?.Invoke("产品包装比例不对." + productInfo.RelationPackages);
                    CompleteEvent?.Invoke("数据上传异常结束..");
                    exitJob = false;
                    return;
                }
                else
                {
                    // Integer division, so "12:2" gives 6 and "5:2" gives 2; a zero or non-numeric
                    // part throws and ends the run as a failed one.
                    Lv1GradePackageNumbers = Convert.ToInt32(sub[0]) / Convert.ToInt32(sub[1]);
                    MessageEvent?.Invoke("正在上传关联数据..");
                    // Job reports a normal end even when this method finds nothing to send.
                    UpLoadLv1Lv2DataToService();
                    MessageEvent?.Invoke("关联数据上传完成..");
                    new BLL.GD_WorkOrder(DBType).VacuumDB();
                    CompleteEvent?.Invoke("数据上传正常结束..");
                    exitJob = false;
                    return;
                }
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
        /// 二级十条码关系上传
        /// </summary>
        private static void UpLoadLv1Lv2DataToService()
        {
            // The work order supplies the team and product codes sent with every batch.
            Model.GD_WorkOrder workOrder = new BLL.GD_WorkOrder(DBType).GetCodeModels_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "'");
            string[] pendingLv1Codes = new BLL.SC_Lv1Lv2Table(DBType).Get_Lv1Code_FromStrWhere(" OrderSN='" + orderSN.Replace("'", "''") + "' and UpLoadState!=1");
            // Returns early when there is nothing pending or no work order, without sending
            // anything.
            if (pendingLv1Codes == null || pendingLv1Codes.Length == 0 || workOrder == null)
            {//只对未上传的数据进行处理
                MessageEvent?.Invoke("本地未查询到工单:" + orderNO + "的未上传数据！");
                return;
            }

            List<string> lv1Code = new List<string>();
            bool first = true;
            int uploadCount = 0;
            StringBuilder sb = new StringBuilder();
            InterfaceDockingEldeto.PackingRelationEntity packingRelationEntity;
            for (int i = 0; i < pendingLv1Codes.Length; i++)
            {
                lv1Code.Add(pendingLv1Codes[i]);
                // first keeps the joined string free of a leading comma and is reset after each
                // batch.
                if (first)
                {
                    sb.Append(pendingLv1Codes[i]);
                    first = false;
                }
                else
                {
                    sb.AppendFormat(",{0}", pendingLv1Codes[i]);
                }
                // A batch is sent as soon as it holds 50 codes; 120 pending codes go out as 50, 50
                // and a final 20.
                if (lv1Code.Count >= 50 && lv1Code.Count > 0)
                {
                    packingRelationEntity = new InterfaceDockingEldeto.PackingRelationEntity
                    {
                        ddno = orderNO,
                        num = lv1Code.Count.ToString(),
                        shdlid = workOrder.TeamCode,
                        proid = workOrder.ProductCode,
                        code = sb.ToString()
                    }; string msg;
                    // num carries the batch size as a string, matching the number of codes joined
                    // in code.
                    bool result = InterfaceDockingEldeto.PackingRelation(webserviceUrl, packingRelationEntity, out msg);
                    uploadCount++;
                    if (result)
                    {
                        MessageEvent?.Invoke(string.Format("第{0}数据上传成功..", uploadCount));
                        if (lv1Code.Count > 0)
                        {//只对未上传的数据进行上传完标记
                            // Marks only this batch's codes; a refused batch stays pending for the
                            // next run.
                            new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv1Code(true, lv1Code);
                        }
                    }
                    else
                    {
                        MessageEvent?.Invoke(string.Format("第{0}数据上传失败,原因为：", uploadCount) + msg);
                    }
                    // Cleared after either outcome, so a refused batch is not sent again in this
                    // run.
                    lv1Code.Clear();
                    sb.Clear();
                    first = true;
                }
            }
            // Built before the check, but sent only if codes are left over; with exactly 100
            // codes, no final call is made.
            packingRelationEntity = new InterfaceDockingEldeto.PackingRelationEntity
            {
                ddno = orderNO,
                num = lv1Code.Count.ToString(),
                shdlid = workOrder.TeamCode,
                proid = workOrder.ProductCode,
                code = sb.ToString()
            };
            if (lv1Code.Count > 0)
            {
                string msg;
                // Sends the leftover codes, which is fewer than 50.
                bool result = InterfaceDockingEldeto.PackingRelation(webserviceUrl, packingRelationEntity, out msg);
                uploadCount++;
                if (result)
                {
                    MessageEvent?.Invoke(string.Format("第{0}数据上传成功..", uploadCount));
                    if (lv1Code.Count > 0)
                    {//只对未上传的数据进行上传完标记
                        new BLL.SC_Lv1Lv2Table(DBType).UpdateUpLoadStateByLv1Code(true, lv1Code);
                    }
                }
                else
                {
                    MessageEvent?.Invoke(string.Format("第{0}数据上传失败,原因为：", uploadCount) + msg);
                }
                lv1Code.Clear();
                sb.Clear();
                return;
            }
        }
    }
}
