/*
 * Wraps a single Scanner behind static members. OpenConnect opens it over serial or TCP as the
 * ProtocolModel says, then subscribes and starts its job. Received data is passed on through
 * ScannerDataEvent, and Message holds the last failure text. CloseConnect undoes these steps in
 * reverse order.
 */
using HandyDevice;

namespace GarlaZa
{
    public class ScannerNormal
    {
        /// <summary>
        /// 数据完成事件
        /// </summary>
        /// <param name="data"></param>
        public delegate void ScannerDataFinished(string data);
        public static event ScannerDataFinished ScannerDataEvent;

        private static readonly Scanner scanner = new Scanner();
        /// <summary>
        /// Set only when a connection fails, and never cleared.
        /// </summary>
        public static string Message = "";
        public static bool OpenConnect( ProtocolModel pModel)
        {
            if (pModel.RS232_ProtocolEnable)
            { 
                if (!scanner.OpenConnect(pModel.ComPort, pModel.Baudrate, 8))
                {
                    Message = "连接验证设备失败！请检查通讯." + scanner.Message;
                    return false;
                }
            }
            else
            {
                if (!scanner.OpenConnect(pModel.IPAdress, pModel.IPPort))
                {
                    Message = "连接验证设备失败！请检查通讯." + scanner.Message;
                    return false;
                }
            }
            
            // Each successful OpenConnect adds another subscription, so opening twice without
            // CloseConnect raises ScannerDataEvent twice for each piece of data.
            scanner.ReceiveEvent += Scanner_ReceiveEvent;
            scanner.StartJob();
            return true;
        }
        
        private static void Scanner_ReceiveEvent( string data)
        {
            // With no subscribers, the data is dropped.
            ScannerDataEvent?.Invoke(data);
        }

        public static void CloseConnect()
        {
            scanner.ReceiveEvent -= Scanner_ReceiveEvent;            
            scanner.StopJob();
            scanner.CloseConnect();
        }
    }
}
