// Stand-in for HandyDevice's Scanner and ProtocolModel: reads codes from a TCP peer or a serial
// port and raises ReceiveEvent once per code (ended by CR or LF).
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HandyDevice
{
    public class ProtocolModel
    {
        public bool RS232_ProtocolEnable { get; set; }
        public string ComPort { get; set; }
        public int Baudrate { get; set; }
        public string IPAdress { get; set; }
        public int IPPort { get; set; }
    }

    public class Scanner
    {
        public delegate void ReceiveHandler(string data);
        public event ReceiveHandler ReceiveEvent;

        public string Message { get; private set; } = "";

        private TcpClient tcpClient;
        private SerialPort serialPort;
        private Stream stream;
        private volatile bool running;

        public bool OpenConnect(string comPort, int baudrate, int dataBits)
        {
            try
            {
                serialPort = new SerialPort(comPort, baudrate, Parity.None, dataBits, StopBits.One);
                serialPort.Open();
                stream = serialPort.BaseStream;
                return true;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return false;
            }
        }

        public bool OpenConnect(string ipAddress, int port)
        {
            try
            {
                tcpClient = new TcpClient();
                tcpClient.Connect(ipAddress, port);
                stream = tcpClient.GetStream();
                return true;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return false;
            }
        }

        public void StartJob()
        {
            running = true;
            new Thread(ReadLoop) { IsBackground = true }.Start(stream);
        }

        public void StopJob()
        {
            running = false;
        }

        public void CloseConnect()
        {
            running = false;
            tcpClient?.Close();
            serialPort?.Close();
        }

        private void ReadLoop(object state)
        {
            var source = (Stream)state;
            var code = new StringBuilder();
            var buffer = new byte[1024];
            try
            {
                int count;
                while (running && (count = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    foreach (char c in Encoding.UTF8.GetString(buffer, 0, count))
                    {
                        if (c != '\r' && c != '\n')
                            code.Append(c);
                        else if (code.Length > 0)
                        {
                            if (running) ReceiveEvent?.Invoke(code.ToString());
                            code.Clear();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
            }
        }
    }
}
