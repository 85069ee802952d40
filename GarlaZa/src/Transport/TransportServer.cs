/*
 * Listens on a TCP port through SimpleServer, logs its connection, send and error events, and
 * turns incoming bytes into framed JSON messages. Each frame starts with 0x02 and ends with 0x0D.
 * The bytes in between collect in a 10 KB buffer that persists across receive calls, so a frame
 * can arrive split over several chunks. On the end byte, a three-byte acknowledgement goes back to
 * the sender. The payload is then decoded as UTF-8, optionally run through GetStringByUnicode,
 * deserialized to TransportEntity and passed to DataEvent. Active and DeActive forward to the
 * server.
 */
using HandyDevice;
using HandyFrame;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace GarlaZa.Transport
{
    public class TransportServer
    {
        #region 构造函数和初始化函数
        readonly SimpleServer simpleServer;
        public string Message { get; set; } = "";

        /// <summary>
        /// The receive buffer is allocated once here and reused for every frame. The handlers are
        /// subscribed before any call to Active.
        /// </summary>
        public TransportServer(int port)
        {
            bufferFlag = 0;
            buffer = new byte[bufferSize];

            simpleServer = new SimpleServer(port);
            simpleServer.ConnectEvent += new SimpleServer.MessageHandler(SimpleServer_ConnectEvent);
            simpleServer.DisconnectEvent += new SimpleServer.MessageHandler(SimpleServer_DisconnectEvent);
            simpleServer.ReceiveEvent += new SimpleServer.ReceiveHandler(SimpleServer_ReceiveEvent);
            simpleServer.SendTextEvent += new SimpleServer.SendOutHandler(SimpleServer_SendTextEvent);
            simpleServer.SendFileEvent += new SimpleServer.MessageHandler(SimpleServer_SendFileEvent);
            simpleServer.ErrorEvent += new SimpleServer.ErrorHandler(SimpleServer_ErrorEvent);
            simpleServer.ListenEvent += new SimpleServer.ListenHandler(SimpleServer_ListenEvent);
        }

        private void SimpleServer_ListenEvent()
        {
            DebugHelper.WriteLine("本地服务[{0}]侦听就绪", this.simpleServer.Port);
        }

        /// <summary>
        /// Every handler builds its log tag the same way: the port alone, or "port/remoteEndPoint"
        /// while the socket is still connected.
        /// </summary>
        private void SimpleServer_ErrorEvent(Socket socket, string errInfo, int errCode)
        {
            String tag = simpleServer.Port.ToString();
            if (socket != null && socket.Connected)
            {
                tag += "/";
                tag += socket.RemoteEndPoint.ToString();
            }
            DebugHelper.WriteLine("本地服务[{0}]出现错误:错误代码-{1},错误信息-{2}", tag, errCode, errInfo);
        }

        private void SimpleServer_SendFileEvent(Socket socket)
        {
            String tag = simpleServer.Port.ToString();
            if (socket != null && socket.Connected)
            {
                tag += "/";
                tag += socket.RemoteEndPoint.ToString();
            }
            DebugHelper.WriteLine("本地服务[{0}]发送文件成功!", tag);
        }

        private void SimpleServer_SendTextEvent(Socket socket, String text)
        {
            String tag = simpleServer.Port.ToString();
            if (socket != null && socket.Connected)
            {
                tag += "/";
                tag += socket.RemoteEndPoint.ToString();
            }
            DebugHelper.WriteLine("本地服务[{0}]发送文本成功!", tag);
        }

        #region 子功能实现
        /// <summary>
        /// Prefix opens a frame and Suffix closes it. The acknowledgement sent back for each Suffix
        /// is Prefix, Ackfix, Suffix.
        /// </summary>
        private const byte Prefix = 0x02;
        private const byte Suffix = 0x0D;
        private const byte Ackfix = 0x03;
        private int bufferSize = 1024 * 10;
        byte[] buffer;
        int bufferFlag;
        /// <summary>
        /// Set once a frame outgrows bufferSize, and cleared at the next Prefix or Suffix.
        /// </summary>
        bool bufferOverflow;
        public bool Unicode { get; set; }//中文标志
        /// <summary>
        /// True only while a chunk is being parsed. It is reset in finally, even when parsing
        /// throws.
        /// </summary>
        public bool ReceiveFlag { get; set; }
        private void SimpleServer_ReceiveEvent(Socket socket, byte[] data)
        {
            string tag = simpleServer.Port.ToString();
            if (socket != null && socket.Connected)
            {
                tag += "/";
                tag += socket.RemoteEndPoint.ToString();
            }
            DebugHelper.WriteLine("本地服务[{0}]接收数据:{1}", tag, Encoding.UTF8.GetString(data));
            try
            {
                ReceiveFlag = true;
                foreach (var item in data)
                {
                    // A Prefix throws away any partial frame, so stray bytes before it never reach
                    // the parser.
                    if (item == Prefix)
                    {
                        Array.Clear(buffer, 0, bufferSize);
                        bufferFlag = 0;
                        bufferOverflow = false;
                    }
                    else if (item == Suffix)
                    {
                        //回应上位机
                        if (socket != null) socket.Send(new byte[] { Prefix, Ackfix, Suffix });
                        //处理数据
                        bool overflowed = bufferOverflow;
                        // Only the bytes actually collected are copied. For example, the chunk 02
                        // 7B 7D 0D leaves bufferFlag at 2 and gives the payload "{}".
                        byte[] payload = new byte[bufferFlag];
                        Array.Copy(buffer, payload, bufferFlag);
                        // State is reset before decoding, so a frame that fails to parse does not
                        // leak bytes into the next one.
                        bufferFlag = 0;
                        bufferOverflow = false;
                        if (overflowed)
                        {
                            DebugHelper.WriteLine("本地服务[{0}]接收数据超出缓冲区长度{1},已丢弃该帧", tag, bufferSize);
                            // An oversized frame is still acknowledged but not raised, and parsing
                            // carries on with the next byte.
                            continue;
                        }
                        string content = Encoding.UTF8.GetString(payload);
                        if (Unicode) content = content.GetStringByUnicode();
                        // A deserialization error, or an exception from a DataEvent handler, jumps
                        // to the catch below. Any remaining bytes in this chunk are then left
                        // unparsed.
                        TransportEntity entity = JsonConvert.DeserializeObject<TransportEntity>(content);
                        DataEvent?.Invoke(entity);
                    }
                    else
                    {
                        // Bytes past 10240 are not stored; the frame is only marked so it can be
                        // dropped at its Suffix.
                        if (bufferFlag < bufferSize)
                        {
                            buffer[bufferFlag] = item;
                            bufferFlag++;
                        }
                        else
                        {
                            bufferOverflow = true;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Logs the exception together with the declaring type and method name, then
                // returns without rethrowing.
                DebugHelper.WriteException("Position " + MethodBase.GetCurrentMethod().ReflectedType.FullName + "." + new StackTrace().GetFrame(0).GetMethod().Name + "  " + err.ToString(), err.GetType().ToString());
            }
            finally
            {
                ReceiveFlag = false;
            }
        }
        #endregion

        private void SimpleServer_DisconnectEvent(Socket socket)
        {
            String tag = simpleServer.Port.ToString();
            if (socket != null && socket.Connected)
            {
                tag += "/";
                tag += socket.RemoteEndPoint.ToString();
            }
            DebugHelper.WriteLine("本地服务{0}客户端断开连接!", tag);
        }

        private void SimpleServer_ConnectEvent(Socket socket)
        {
            String tag = simpleServer.Port.ToString();
            if (socket != null && socket.Connected)
            {
                tag += "/";
                tag += socket.RemoteEndPoint.ToString();
            }
            DebugHelper.WriteLine("本地服务{0}客户端连接成功!", tag);
        }
        public void Active()
        {
            this.simpleServer.Active();
        }

        public void DeActive()
        {
            // Blocks the calling thread for 100 ms before the server is stopped.
            Thread.Sleep(100);
            this.simpleServer.DeActive();
        }
        /// <summary>
        /// Raised synchronously inside the receive handler, once for each complete frame that did
        /// not overflow.
        /// </summary>
        public event DataEventHandler DataEvent;
        public delegate void DataEventHandler(TransportEntity entity);
        #endregion
    }
}
