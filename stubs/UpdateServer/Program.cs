// Stand-in update server: start with `mono UpdateServer.exe 127.0.0.1 <port> [dataFolder]` (dataFolder/<tag>/<version>/ holds each version's files).
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using Lib.Update.DataContract;
using Lib.Wcf.Service;

namespace UpdateServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[1], out var port))
            {
                Console.Error.WriteLine("usage: UpdateServer <ip> <port> [dataFolder]");
                return 2;
            }
            var dataFolder = args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["DataFolder"] ?? "data";
            dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFolder);
            using (var host = new ServiceHost<IUpdateService>(new UpdateService(dataFolder), args[0], port))
            {
                host.Open();
                Console.WriteLine($"UpdateServer: {args[0]}:{host.Port}, data {dataFolder}");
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
