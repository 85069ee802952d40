// Stand-in for HandyDevice's SimpleServer: listens on a TCP port and raises its events with the
// client's socket and the bytes received.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace HandyDevice
{
    public class SimpleServer
    {
        public delegate void MessageHandler(Socket socket);
        public delegate void ReceiveHandler(Socket socket, byte[] data);
        public delegate void SendOutHandler(Socket socket, String text);
        public delegate void ErrorHandler(Socket socket, string errInfo, int errCode);
        public delegate void ListenHandler();

        public event MessageHandler ConnectEvent;
        public event MessageHandler DisconnectEvent;
        public event ReceiveHandler ReceiveEvent;
        public event SendOutHandler SendTextEvent;
        public event MessageHandler SendFileEvent;
        public event ErrorHandler ErrorEvent;
        public event ListenHandler ListenEvent;

        public int Port { get; }

        private TcpListener listener;
        private readonly List<Socket> clients = new List<Socket>();

        public SimpleServer(int port)
        {
            Port = port;
        }

        public void Active()
        {
            listener = new TcpListener(IPAddress.Any, Port);
            listener.Start();
            ListenEvent?.Invoke();
            new Thread(AcceptLoop) { IsBackground = true }.Start(listener);
        }

        public void DeActive()
        {
            listener?.Stop();
            lock (clients)
            {
                foreach (var client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        private void AcceptLoop(object state)
        {
            var current = (TcpListener)state;
            while (true)
            {
                Socket client;
                try
                {
                    client = current.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients) clients.Add(client);
                ConnectEvent?.Invoke(client);
                new Thread(ReceiveLoop) { IsBackground = true }.Start(client);
            }
        }

        private void ReceiveLoop(object state)
        {
            var client = (Socket)state;
            var buffer = new byte[4096];
            string error = null;
            try
            {
                int count;
                while ((count = client.Receive(buffer)) > 0)
                {
                    var data = new byte[count];
                    Array.Copy(buffer, data, count);
                    ReceiveEvent?.Invoke(client, data);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            // A socket that DeActive closed has left the list already and raises nothing.
            lock (clients)
                if (!clients.Remove(client)) return;
            if (error != null) ErrorEvent?.Invoke(client, error, -1);
            DisconnectEvent?.Invoke(client);
            client.Close();
        }
    }
}
