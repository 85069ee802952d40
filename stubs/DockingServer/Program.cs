// Stand-in for the partners' web services: starts DockingServer on 127.0.0.1.
// Usage: mono DockingServer.exe PORT [DATA.json]   (the data file defaults to sample-data.json)
using System;
using System.IO;
using System.Threading;

namespace DockingServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.WriteLine("usage: DockingServer PORT [DATA.json]");
                return 2;
            }
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.json");
            using (var server = new Server(port, DockingData.Load(file)))
            {
                server.Start();
                Console.WriteLine("Docking stand-in listening on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
