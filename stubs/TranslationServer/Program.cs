// Stand-in translation server: start with `mono TranslationServer.exe <port> [httpPort] [dataDir]` (HTTP web-app API on httpPort, default port+1).
using System;
using System.IO;
using System.Threading;

namespace TranslationServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: TranslationServer <port> [httpPort] [dataDir]");
                return 2;
            }
            var httpPort = args.Length > 1 ? int.Parse(args[1]) : port + 1;
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var dataDir = args.Length > 2 ? args[2] : Path.Combine(baseDir, "data");
            using (var server = new Server(Path.Combine(baseDir, "TranslationServer.json"), dataDir))
            {
                server.Start(port, httpPort);
                Console.WriteLine($"TranslationServer: rpc 127.0.0.1:{port}, http://127.0.0.1:{httpPort}/, data {dataDir}");
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.Wait();
            }
            return 0;
        }
    }
}
