// Stand-in for HandyDevice's SimpleClient and ReceiveResult: a TCP client that keeps connecting
// again while the server is away or the link drops, sends bytes and raises ReceiveEvent.
using System;
using System.Net.Sockets;
using System.Threading;

namespace HandyDevice
{
    public class SimpleClient
    {
        public delegate void MessageHandler(Socket socket);
        public delegate void ReconnectHandler(string message);
        public delegate void ReceiveHandler(Socket socket, byte[] data);
        public delegate void SendOutHandler(Socket socket, string text);
        public delegate void ErrorHandler(Socket socket, string errInfo, int errCode);

        public event MessageHandler ConnectEvent;
        public event ReconnectHandler ReconnectEvent;
        public event MessageHandler DisconnectEvent;
        public event ReceiveHandler ReceiveEvent;
        public event MessageHandler SendDataEvent;
        public event SendOutHandler SendTextEvent;
        public event MessageHandler SendFileEvent;
        public event ErrorHandler ErrorEvent;

        public string Address { get; }
        public int Port { get; }
        public bool Connected => socket != null && socket.Connected;

        private Socket socket;
        private volatile bool running;

        public SimpleClient(string address, int port)
        {
            Address = address;
            Port = port;
        }

        /// <summary>
        /// Starts a background loop that connects, reads, and connects again after a drop.
        /// </summary>
        public void Connect()
        {
            running = true;
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            running = false;
            socket?.Close();
        }

        public void SendData(byte[] data)
        {
            try
            {
                socket.Send(data);
                SendDataEvent?.Invoke(socket);
            }
            catch (Exception ex)
            {
                ErrorEvent?.Invoke(socket, ex.Message, -1);
            }
        }

        private void Run()
        {
            bool first = true;
            while (running)
            {
                if (!first)
                {
                    ReconnectEvent?.Invoke("重新连接");
                    Thread.Sleep(1000);
                    if (!running) break;
                }
                first = false;
                var current = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    current.Connect(Address, Port);
                }
                catch (Exception ex)
                {
                    ErrorEvent?.Invoke(current, ex.Message, -1);
                    current.Close();
                    continue;
                }
                socket = current;
                ConnectEvent?.Invoke(current);
                var buffer = new byte[4096];
                try
                {
                    int count;
                    while (running && (count = current.Receive(buffer)) > 0)
                    {
                        var data = new byte[count];
                        Array.Copy(buffer, data, count);
                        ReceiveEvent?.Invoke(current, data);
                    }
                }
                catch (Exception) { }
                current.Close();
                DisconnectEvent?.Invoke(current);
            }
        }
    }

    /// <summary>
    /// One request and its reply.
    /// </summary>
    public class ReceiveResult
    {
        public bool Result { get; set; }
        public string Symbol { get; set; }
        public byte[] SendByte { get; set; }
        public byte[] ReadByte { get; set; }
        public string Message { get; set; }
    }
}
