/*
 * Queues outgoing records as JSON files in a local folder and uploads them one at a time through
 * SimpleClient, deleting each only after it is acknowledged. TransferData writes a file and puts
 * its path in fileList, with work orders placed at the head. OpenConnect queues files left from
 * earlier runs, then starts a thread that connects and calls SendData about every three seconds.
 * SendData frames the head file's text between Prefix and Suffix, sends it and blocks on
 * ReceiveReset. SymbolHandle sets that event once the receive callback has collected a complete
 * frame in buffer, handing the reply over through the shared result field.
 */
using HandyDevice;
using HandyFrame;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GarlaZa.Transport
{
    /// <summary>
    /// 传输对象
    /// </summary>
    public class TransportClient
    {
        /// <summary>
        /// 是否上传Unicode
        /// </summary>
        public bool Unicode { get; set; }
        /// <summary>
        /// 错误信息返回
        /// </summary>
        public string Message { get; set; } = "";
        /// <summary>
        /// 连接状态
        /// </summary>
        public bool Connected
        {
            get
            {
                return simpleClient.Connected;
            }
        }
        /// <summary>
        /// Formats as Address-Port and is used here only to tag log lines.
        /// </summary>
        public string HostInfo
        {
            get
            {
                return string.Format("{0}-{1}", simpleClient.Address, simpleClient.Port);
            }
        }
        /// <summary>
        /// Set by OpenConnect and cleared by CloseConnect. SendDataCycle checks it once per loop,
        /// so clearing it stops the loop only after any SendData in progress has returned.
        /// </summary>
        private bool isRun;
        /// <summary>
        /// Manual-reset, so it stays signalled until SendData resets it before the next send.
        /// SymbolHandle is the only place that sets it.
        /// </summary>
        private readonly ManualResetEvent ReceiveReset;
        private readonly SimpleClient simpleClient;

        #region 协议规定(不可变动)
        /// <summary>
        /// An outgoing packet is Prefix, payload, Suffix, and an incoming frame runs from Prefix to
        /// Suffix. An upload counts as accepted only when the reply frame's content is the single
        /// byte Ackfix.
        /// </summary>
        private const Byte Prefix = 0x02;
        private const Byte Suffix = 0x0D;
        private const Byte Ackfix = 0x03;
        /// <summary>
        /// In milliseconds, so SendData waits up to 50 seconds for a reply to each packet.
        /// </summary>
        private const Int32 timeout = 50000;
        #endregion

        #region 缓存数据以便推送
        /// <summary>
        /// Paths of pending .Transfer files in send order; index 0 is sent next. TransferData only
        /// adds and SendData is the only remover, so the head exists for every attempt SendData has
        /// counted.
        /// </summary>
        private readonly List<string> fileList = new List<string>();
        #endregion

        #region 通讯报文接收
        /// <summary>
        /// Caps the incoming frame buffer; an outgoing packet is sized to its payload.
        /// </summary>
        private readonly int bufferSize = 10 * 1024;
        private byte[] buffer;
        /// <summary>
        /// Number of payload bytes collected since the last Prefix. Only a Prefix resets it, not a
        /// Suffix.
        /// </summary>
        private int bufferFlag;
        /// <summary>
        /// Replaced by SendData before each send and filled in by SymbolHandle. It is null before
        /// the first send, and replies arriving then only set the event.
        /// </summary>
        private ReceiveResult result;
        /// <summary>
        /// Empty until OpenConnect sets it, so a TransferData call made earlier writes its file
        /// relative to the current directory, because Path.Combine with an empty first part returns
        /// the name alone.
        /// </summary>
        private string RootDir = "";
        #endregion

        #region 客户端构造
        /// <summary>
        /// 客户端构造
        /// </summary>
        /// <param name="ipAddr">IP地址</param>
        /// <param name="port">端口号</param>
        public TransportClient(string ipAddr, int port)
        {
            bufferFlag = 0;
            buffer = new byte[bufferSize];
            ReceiveReset = new ManualResetEvent(false);
            simpleClient = new SimpleClient(ipAddr, port);
            // Only ReceiveEvent does real work; the other handlers just write log lines. Nothing
            // connects until the thread started by OpenConnect calls Connect.
            simpleClient.ConnectEvent += SimpleClient_ConnectEvent;
            simpleClient.ReconnectEvent += SimpleClient_ReconnectEvent;
            simpleClient.DisconnectEvent += SimpleClient_DisconnectEvent;
            simpleClient.ReceiveEvent += SimpleClient_ReceiveEvent;
            simpleClient.SendDataEvent += SimpleClient_SendDataEvent;
            simpleClient.SendTextEvent += SimpleClient_SendTextEvent;
            simpleClient.SendFileEvent += SimpleClient_SendFileEvent;
            simpleClient.ErrorEvent += SimpleClient_ErrorEvent;
        }
        #endregion

        #region 客户端SimpleClient服务发送，接收和连接回调
        private void SimpleClient_ErrorEvent(Socket socket, string errInfo, int errCode)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]连接出现错误:错误代码-{1},错误信息-{2}", HostInfo, errCode, errInfo);
        }
        private void SimpleClient_SendFileEvent(Socket socket)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]发送文件成功!", HostInfo);
        }
        private void SimpleClient_SendTextEvent(Socket socket, string text)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]发送文本成功!", HostInfo);
        }
        private void SimpleClient_SendDataEvent(Socket socket)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]发送数据成功!", HostInfo);
        }
        /// <summary>
        /// buffer persists between calls, so a frame split across receives is joined: Prefix and A
        /// in one call, then B and Suffix in the next, give SymbolHandle the two bytes AB. Bytes
        /// beyond the 10 KB cap are dropped, and bytes arriving before any Prefix are kept.
        /// </summary>
        private void SimpleClient_ReceiveEvent(Socket socket, byte[] data)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]接收数据:{1}", HostInfo, System.Text.Encoding.UTF8.GetString(data));
            foreach (Byte item in data)
            {
                if (item == Prefix)
                {
                    // A Prefix starts a new frame and discards any unfinished one.
                    Array.Clear(buffer, 0, bufferSize);
                    bufferFlag = 0;
                }
                else if (item == Suffix)
                {
                    // Copies only the collected bytes, so an empty frame (Prefix directly followed
                    // by Suffix) passes a zero-length array.
                    byte[] bytes = new byte[bufferFlag];
                    Array.Copy(buffer, bytes, bufferFlag);
                    SymbolHandle(bytes);
                }
                else if (bufferFlag < bufferSize)
                {
                    buffer[bufferFlag] = item;
                    bufferFlag++;
                }
            }
        }
        private void SimpleClient_DisconnectEvent(Socket socket)
        {
            DebugHelper.WriteLine("本地对服务端[{0}]断开连接!", HostInfo);
        }
        private void SimpleClient_ReconnectEvent(string message)
        {
            DebugHelper.WriteLine("本地对服务端[{0}]{1}!", HostInfo, message);
        }
        private void SimpleClient_ConnectEvent(Socket socket)
        {
            DebugHelper.WriteLine("本地对服务端[{0}]连接成功!", HostInfo);
        }
        #endregion

        #region 打开停止通行
        /// <summary>
        /// 打开连接
        /// </summary>
        /// <param name="path">数据文件缓存目录：LevelData、ReconstructData</param>
        public bool OpenConnect(string path = "LevelData")
        {
            // With the default path this is the base directory plus Transfer\LevelData\, created
            // if it is missing.
            RootDir = AppDomain.CurrentDomain.BaseDirectory + "\\Transfer\\" + path + "\\";
            if (!Directory.Exists(RootDir)) Directory.CreateDirectory(RootDir);
            // isRun is set before the thread starts, so the loop's first check passes.
            isRun = true;
            // Runs before the sending thread starts, so the sender sees the files left from
            // earlier runs on its first pass.
            LocalDataFile();
            // Each call starts a new foreground thread, which keeps the process alive until isRun
            // is cleared and the loop ends. The method returns true in every case.
            Thread thread = new Thread(SendDataCycle);
            thread.Start();
            return true;
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void CloseConnect()
        {
            // The 300 ms pause gives the loop time to see isRun, but a SendData that is waiting
            // for a reply can outlast it. Errors from Disconnect are ignored.
            isRun = false;
            Thread.Sleep(300);
            try
            {
                simpleClient.Disconnect();
            }
            catch (Exception) { }
        }
        #endregion

        #region 传输数据到缓存文件
        /// <summary>
        /// 传输数据
        /// </summary>
        public void TransferData(TransportEntity entity)
        {
            // The name is a 15-digit timestamp, the entity type and a GUID, as in
            // yyMMddHHmmssfff_<type>_<guid>.Transfer. The GUID keeps names unique even within one
            // millisecond.
            string file = Path.Combine(RootDir, string.Format("{0}_{1}_{2}.Transfer", System.DateTime.Now.ToString("yyMMddHHmmssfff"), entity.Type, Guid.NewGuid().ToString()));
            // The file is written before its path is queued, so the record survives a restart and
            // LocalDataFile queues it again.
            using (StreamWriter writer = new StreamWriter(file, false))
            {
                writer.WriteLine(JsonConvert.SerializeObject(entity));
                writer.Close();
            }
            lock (fileList)
            {
                // Work orders go ahead of everything already queued. Of two work orders queued in
                // a row, the later one is sent first.
                if (entity.Type == TransportType.InsertOrder)
                    fileList.Insert(0, file);
                else
                    fileList.Add(file);
            }
        }
        #endregion

        #region 数据上传循环
        /// <summary>
        /// 数据发送循环
        /// </summary>
        private void SendDataCycle()
        {
            //连接服务端
            simpleClient.Connect();
            // lastSend starts at the current time, so the first upload comes about three seconds
            // after connecting. It is also reset when the client is not connected, so the check
            // repeats every three seconds either way.
            DateTime lastSend = DateTime.Now;
            while (isRun)
            {
                if ((DateTime.Now - lastSend).TotalMilliseconds > 3000)
                {
                    //上传数据
                    if (simpleClient.Connected) SendData();
                    lastSend = DateTime.Now;
                }
                // The 5 ms sleep keeps the loop from spinning while still noticing a cleared isRun
                // quickly.
                Thread.Sleep(5);
            }
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        private void SendData()
        {
            // fileList is read and changed under its lock, as TransferData inserts into it from
            // other threads.
            int count;
            // Only the count is taken under the lock, and it is capped at 30 attempts per pass.
            // With 45 files queued, one pass makes 30 attempts, and files queued meanwhile wait
            // for a later pass.
            lock (fileList) count = fileList.Count;
            if (count <= 0) return;
            if (count > 30) count = 30;
            for (int i = 0; i < count; i++)
            {
                try
                {
                    string str = "";
                    // Always works on the head of the queue; a file is removed only after an
                    // Ackfix reply or when its content is empty or missing, so a failing file is
                    // retried and blocks those behind it. It is removed by name, since a work
                    // order may have been put at the head while it was being sent.
                    string file;
                    // Only the path is read under the lock, so the send and the wait of up to 50
                    // seconds do not block TransferData.
                    lock (fileList) file = fileList[0];
                    if (File.Exists(file))
                    {
                        StreamReader reader = new StreamReader(file);
                        str = reader.ReadLine();
                        reader.Close();
                    }
                    DebugHelper.WriteLine("本地对服务端[{0}]上传数据:{1}", HostInfo, str);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Unicode) str = str.GetUnicodeByString();
                        //组包处理
                        Byte[] bytes = new Byte[System.Text.Encoding.UTF8.GetByteCount(str) + 2];
                        // index walks the packet. For str AB the UTF-8 count is 2, so bytes has 4
                        // slots, the packet is Prefix, A, B, Suffix, and index ends at 4.
                        int index = 0;
                        bytes[index] = Prefix; index++;
                        foreach (var item in System.Text.Encoding.UTF8.GetBytes(str))
                        {
                            bytes[index] = item; index++;
                        }
                        bytes[index] = Suffix; index++;
                        byte[] sends = new byte[index];
                        Array.Copy(bytes, sends, index);
                        // Result starts false, so a wait that ends by timeout is distinguishable
                        // from one ended by a reply.
                        result = new ReceiveResult();
                        result.Result = false;
                        result.Symbol = "Send";
                        result.SendByte = sends;
                        // Reset before sending, so a reply that comes back at once is not lost.
                        ReceiveReset.Reset();
                        //发送数据
                        simpleClient.SendData(sends);
                        //等待响应
                        ReceiveReset.WaitOne(timeout);
                        // Result stays false when WaitOne times out. continue then starts the next
                        // attempt, which takes the same head file again.
                        if (result.Result)
                        {
                            // Any other reply, such as two bytes or a different single byte, is
                            // logged as a failure and leaves the file at the head for the next
                            // attempt.
                            if (result.ReadByte.Length == 1 && result.ReadByte[0] == Ackfix)
                            {
                                DebugHelper.WriteLine("本地对服务端[{0}]上传数据成功!", HostInfo);
                                // The path is removed from the queue before the file is deleted. A
                                // failed delete is ignored and leaves the file on disk, where a
                                // later OpenConnect would queue it again.
                                lock (fileList) fileList.Remove(file);
                                Thread.Sleep(5);
                                try
                                {
                                    File.Delete(file);
                                }
                                catch (Exception) { }
                            }
                            else DebugHelper.WriteLine("本地对服务端[{0}]上传数据失败!", HostInfo);
                        }
                        else continue;
                    }
                    else
                    {
                        // An empty or missing file is dropped without being sent. An exception
                        // from File.Delete here goes to the catch below.
                        lock (fileList) fileList.Remove(file);
                        Thread.Sleep(5);
                        File.Delete(file);
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    // Logs the error and moves on to the next attempt; the file stays queued.
                    DebugHelper.WriteException("Position " + System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName + "." + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + "  " + ex.ToString(), ex.GetType().ToString());
                }
            }
        }
        /// <summary>
        /// 获取本地文件
        /// </summary>
        private void LocalDataFile()
        {
            // The names are not sorted, so leftover files keep the order Directory.GetFiles
            // returns rather than their timestamp order.
            string[] files = Directory.GetFiles(RootDir, "*.Transfer");
            foreach (var item in files)
            {
                // The test looks at the whole path, so any path containing InsertOrder goes to the
                // head. Among several such files, the last one found ends up first.
                if (item.Contains("InsertOrder")) fileList.Insert(0, item);
                else fileList.Add(item);
            }
        }
        #endregion

        #region 报文处理
        private void SymbolHandle(byte[] bytes)
        {
            // Message gets the reply decoded as ASCII, while SendData judges success by the raw
            // bytes in ReadByte.
            var str = System.Text.Encoding.ASCII.GetString(bytes);
            if (result != null)
            {
                result.Result = true;
                result.ReadByte = bytes;
                result.Message = str;
            }
            ReceiveReset.Set();
        }
        #endregion

    }

    /// <summary>
    /// 传输实体类
    /// </summary>
    public class TransportEntity
    {
        /// <summary>
        /// TransferData serialises the whole object with JsonConvert, including TransportData with
        /// the properties of whatever object it holds. Type decides both the file name part and the
        /// queue position.
        /// </summary>
        public TransportType Type { get; set; }
        public object TransportData { get; set; }
    }

    #region 服务器数据类
    /// <summary>
    /// A plain property bag with no logic; nothing in this file fills it or reads it.
    /// </summary>
    public class InsertOrderEntity
    {
        /// <summary>
        /// （1）工单标识号：POAP自动填充，实体工单的唯一标识；
        /// </summary>
        public string OrderSN { get; set; }
        /// <summary>
        /// （2）工单号：POAP自动填充，防止重复生产；
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// （3）批次：POAP自动填充；
        /// </summary>
        public string BatchNo { get; set; }
        /// <summary>
        /// （6）产品代码：POAP自动填充；
        /// </summary>
        public string ProductCode { get; set; }
        /// <summary>
        /// （9）包装比例：POAP填充，内部包装与包装层级数量的映射关系；
        /// </summary>
        public string PackingRatio { get; set; }
        /// <summary>
        /// （12）创建日期：POAP自动填充
        /// </summary>
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// （15）生产日期：POAP自动填充
        /// </summary>
        public DateTime ProduceDate { get; set; }
        /// <summary>
        /// （16）有效日期：POAP自动填充
        /// </summary>
        public DateTime ExpiredDate { get; set; }
        /// <summary>
        /// （17）生产类型：POAP自动填充；
        /// </summary>
        public int ProduceType { get; set; }
        /// <summary>
        /// （18）计划数量：POAP自动填充；
        /// </summary>
        public int PlanNumber { get; set; }
        /// <summary>
        /// （19）是否超产-工单状态：0 强制停止【手动选择】，1生产中，2 正常完成【满足计划数量】
        /// </summary>
        public int OrderState { get; set; }
        /// <summary>
        /// （20）操作数量：系统自动填充，互斥锁控制，累加值；
        /// </summary>
        public int HandleCount { get; set; }
        /// <summary>
        /// （21）公司代码，独立生产线能对接情况，一条生产线具备多种任务能力；
        /// </summary>
        public string CompanyCode { get; set; }
        /// <summary>
        /// （22）工厂代码，一个公司有多个工厂；
        /// </summary>
        public string FactoryCode { get; set; }
        /// <summary>
        /// （23）车间代码，一个工厂有多个车间；
        /// </summary>
        public string ShopCode { get; set; }
        /// <summary>
        /// （24）产线代码，一个车间具备多个生产线；
        /// </summary>
        public string LineCode { get; set; }
        /// <summary>
        /// （25）班次代码，用于追溯生产班组
        /// </summary>
        public string TeamCode { get; set; }
        /// <summary>
        /// （26）其他属性，POAP填充为空；
        /// </summary>
        public string OtherAttribute { get; set; }
    }
    /// <summary>
    /// Holds several SubCode values under one ParentCode. Nothing here checks that SubCode is
    /// non-null or non-empty.
    /// </summary>
    public class InsertRelationEntity
    {
        /// <summary>
        /// （4）子ICR编码，如：盒条码
        /// </summary>
        public string[] SubCode { get; set; }
        /// <summary>
        /// （5）父ICR编码，如：箱码
        /// </summary>
        public string ParentCode { get; set; }
        /// <summary>
        /// （7）工单标识号，实体工单的唯一标识；
        /// </summary>
        public string OrderSN { get; set; }
        /// <summary>
        /// （8）工单号，防止重复生产；
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// （10）批次编号
        /// </summary>
        public string BatchNo { get; set; }
        /// <summary>
        /// （11）产品代码
        /// </summary>
        public string ProductCode { get; set; }
        /// <summary>
        /// （13）创建日期：当前组合生产时间
        /// </summary>
        public DateTime CodeDate { get; set; }
        /// <summary>
        /// （14）生产日期：产品生产日期，可不填
        /// </summary>
        public DateTime ProduceDate { get; set; }
        /// <summary>
        /// （15）有效日期：产品有效日期，可不填
        /// </summary>
        public DateTime ExpiredDate { get; set; }
        /// <summary>
        /// （16）处理状态：是否被处理的过，默认为0表示未处理，1表示已被处理【更换地址等因素】。
        /// </summary>
        public Boolean HandleState { get; set; }
        /// <summary>
        /// （17）上传标志：True已上传，False 未上传
        /// </summary>
        public Boolean UpLoadState { get; set; }
        /// <summary>
        /// （18）其他属性：可以为多条信息拼接、JSON类型数组、XML数据等。
        /// </summary>
        public string OtherAttribute { get; set; }
    }
    /// <summary>
    /// A single SubCode and ParentCode pair, unlike the SubCode array in InsertRelationEntity.
    /// </summary>
    public class DeleteRelationEntity
    {
        /// <summary>
        /// （8）删除码
        /// </summary>
        public string SubCode { get; set; }
        /// <summary>
        /// （9）母码
        /// </summary>
        public string ParentCode { get; set; }
    }
    #endregion
}
