/*
 * Runs `TransportClient` against `TransportServer`, or against a plain `TcpListener` on a free
 * loopback port, and runs the scanner against a listener that plays the device. The client keeps
 * each outgoing entity as a file in the `Transfer` subfolder named by `OpenConnect` and sends it.
 * A file goes away only once the other side answers, so entities queued during an outage, or left
 * from an earlier run, still arrive. The server raises `DataEvent` per entity, with
 * `TransportData` as a `JObject`. Frames begin with 0x02 and end with 0x0D.
 */
using GarlaZa.Transport;
using HandyDevice;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TransportType = GarlaZa.Transport.TransportType;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 10 (transport client and server) and job 11 (scanner).
    /// </summary>
    public class TransportTests
    {
        public static int FreePort()
        {
            // Binding port 0 lets the system choose a free port. It is read and then released for
            // the caller.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static TransportEntity Relation(string parent)
        {
            return new TransportEntity
            {
                Type = TransportType.InsertRelation,
                TransportData = new InsertRelationEntity { ParentCode = parent, SubCode = new[] { "S1", "S2" }, OrderSN = "订单1" }
            };
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EntitiesReachTheServerIncludingOnesLeftFromAnEarlierRun(bool unicode)
        {
            int port = FreePort();
            var received = new BlockingCollection<TransportEntity>();
            // The theory runs once with the `Unicode` flag off and once on, always set the same on
            // server and client.
            var server = new TransportServer(port) { Unicode = unicode };
            server.DataEvent += entity => received.Add(entity);
            server.Active();

            string folder = "Queue" + Guid.NewGuid().ToString("N");
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transfer", folder);
            Directory.CreateDirectory(dir);
            // A file written into the queue folder before `OpenConnect`, holding one serialized
            // entity per line, must be delivered before the new entity.
            File.WriteAllText(Path.Combine(dir, "old_InsertRelation_1.Transfer"), Newtonsoft.Json.JsonConvert.SerializeObject(Relation("P-OLD")) + Environment.NewLine);

            var client = new TransportClient("127.0.0.1", port) { Unicode = unicode };
            Assert.True(client.OpenConnect(folder));
            client.TransferData(Relation("P-NEW"));
            try
            {
                // Both waits allow 15 s. The old relation must arrive first and the new one
                // second.
                Assert.True(received.TryTake(out var first, 15000));
                Assert.True(received.TryTake(out var second, 15000));
                Assert.Equal("P-OLD", ((JObject)first.TransportData)["ParentCode"].ToString());
                Assert.Equal(TransportType.InsertRelation, second.Type);
                Assert.Equal("P-NEW", ((JObject)second.TransportData)["ParentCode"].ToString());
                Assert.Equal("订单1", ((JObject)second.TransportData)["OrderSN"].ToString());
                // Once both are delivered, the queue folder must end up empty.
                Assert.True(Ui.WaitFor(() => Directory.GetFiles(dir).Length == 0));
            }
            finally
            {
                client.CloseConnect();
                server.DeActive();
            }
        }

        [Fact]
        public void ARelationSentWhileTheServerIsDownArrivesOnceAfterItsRestart()
        {
            int port = FreePort();
            var received = new BlockingCollection<TransportEntity>();
            var server = new TransportServer(port);
            server.DataEvent += entity => received.Add(entity);
            server.Active();
            string folder = "Queue" + Guid.NewGuid().ToString("N");
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transfer", folder);
            var client = new TransportClient("127.0.0.1", port);
            client.OpenConnect(folder);
            try
            {
                // Waiting for `Connected` before stopping the server ensures that `TransferData`
                // runs against a dropped connection.
                Assert.True(Ui.WaitFor(() => client.Connected));
                server.DeActive();
                client.TransferData(Relation("P-DOWN"));
                // After 4 s without a server, the relation must still be queued as one file.
                System.Threading.Thread.Sleep(4000);
                Assert.Single(Directory.GetFiles(dir));
                server.Active();
                Assert.True(received.TryTake(out var entity, 15000));
                Assert.Equal("P-DOWN", ((JObject)entity.TransportData)["ParentCode"].ToString());
                Assert.True(Ui.WaitFor(() => Directory.GetFiles(dir).Length == 0));
                // No second delivery may arrive within 4 s after the file is gone.
                Assert.False(received.TryTake(out _, 4000));
            }
            finally
            {
                client.CloseConnect();
                server.DeActive();
            }
        }

        [Fact]
        public void AFileStaysQueuedUntilTheServerAcknowledges()
        {
            int port = FreePort();
            // A plain listener lets the test read raw frames and choose each reply byte by byte.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            string folder = "Queue" + Guid.NewGuid().ToString("N");
            var client = new TransportClient("127.0.0.1", port);
            client.OpenConnect(folder);
            var big = Relation("P-BIG");
            ((InsertRelationEntity)big.TransportData).SubCode = Enumerable.Range(0, 600).Select(i => "S" + i.ToString("D19")).ToArray();
            client.TransferData(big);
            try
            {
                using (var peer = listener.AcceptSocket())
                {
                    peer.ReceiveTimeout = 10000;
                    // A relation of over 10 KB comes whole in one frame.
                    string first = Frame(peer);
                    Assert.True(first.Length > 12000);
                    // Cutting the text at `OrderSN` shows the array ends with the last code
                    // followed by `ParentCode`, so the whole array came in one frame.
                    Assert.EndsWith("S0000000000000000599\"],\"ParentCode\":\"P-BIG\"", first.Substring(0, first.IndexOf(",\"OrderSN")));
                    // A work order queued while the relation waits for its answer goes to the head;
                    // the answer takes the relation off the queue, not the work order.
                    client.TransferData(new TransportEntity { Type = TransportType.InsertOrder, TransportData = new InsertOrderEntity { OrderSN = "SN9" } });
                    // This reply is sent while the work order waits behind the relation.
                    peer.Send(new byte[] { 0x02, 0x03, 0x0D });
                    Assert.Contains("SN9", Frame(peer));
                    peer.Send(new byte[] { 0x02, 0x15, 0x0D });
                    // The pause gives the client time to handle the 0x15 reply. Exactly one file
                    // must remain afterwards.
                    System.Threading.Thread.Sleep(500);
                    Assert.Single(Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transfer", folder)));
                }
            }
            finally
            {
                client.CloseConnect();
                listener.Stop();
            }
        }

        /// <summary>
        /// The payload of the next frame a peer receives.
        /// </summary>
        private static string Frame(Socket peer)
        {
            var frame = new MemoryStream();
            var buffer = new byte[4096];
            // Reads until the last byte received is 0x0D. The first byte must be 0x02, and both
            // end bytes are dropped from the payload.
            while (frame.Length == 0 || frame.GetBuffer()[frame.Length - 1] != 0x0D)
                frame.Write(buffer, 0, peer.Receive(buffer));
            Assert.Equal(0x02, frame.GetBuffer()[0]);
            return Encoding.UTF8.GetString(frame.GetBuffer(), 1, (int)frame.Length - 2);
        }

        [Fact]
        public void ScannerRaisesOneEventPerCode()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var codes = new BlockingCollection<string>();
            ScannerNormal.ScannerDataFinished handler = data => codes.Add(data);
            ScannerNormal.ScannerDataEvent += handler;
            try
            {
                // `ScannerNormal` is static, so its event handler is removed in `finally`.
                Assert.True(ScannerNormal.OpenConnect(new ProtocolModel { IPAdress = "127.0.0.1", IPPort = ((IPEndPoint)listener.LocalEndpoint).Port }));
                using (var device = listener.AcceptSocket())
                {
                    // The second code is split across two sends. It must arrive as one event,
                    // B200, after A100, with no third event.
                    device.Send(Encoding.ASCII.GetBytes("A100\r\nB2"));
                    device.Send(Encoding.ASCII.GetBytes("00\r\n"));
                    Assert.True(codes.TryTake(out var first, 5000));
                    Assert.True(codes.TryTake(out var second, 5000));
                    Assert.Equal("A100", first);
                    Assert.Equal("B200", second);
                    Assert.False(codes.TryTake(out _, 300));
                }
                ScannerNormal.CloseConnect();
            }
            finally
            {
                ScannerNormal.ScannerDataEvent -= handler;
                listener.Stop();
            }
            // With nothing listening on the port, the connect fails and `Message` begins with the
            // device-connection failure text.
            Assert.False(ScannerNormal.OpenConnect(new ProtocolModel { IPAdress = "127.0.0.1", IPPort = FreePort() }));
            Assert.StartsWith("连接验证设备失败", ScannerNormal.Message);
        }
    }
}
