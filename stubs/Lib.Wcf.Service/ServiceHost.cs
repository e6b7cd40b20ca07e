// Stand-in for the maker's Lib.Wcf.Service library: binding types and a loopback TCP host for a [ServiceContract] interface.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;

namespace Lib.Wcf.Service
{
    public enum ClientBindingType
    {
        NetTcp
    }

    public class ServiceHost<T> : IDisposable where T : class
    {
        private readonly T _service;
        private readonly TcpListener _listener;

        public ServiceHost(T service, string ip, int port)
        {
            _service = service;
            _listener = new TcpListener(IPAddress.Parse(ip), port);
        }

        /// <summary>
        /// 实际监听的端口（传入0时由系统分配）
        /// </summary>
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Open()
        {
            _listener.Start();
            Task.Run(AcceptLoopAsync);
        }

        public void Close()
        {
            _listener.Stop();
        }

        public void Dispose()
        {
            Close();
        }

        private async Task AcceptLoopAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException)
                {
                    return;
                }
                var _ = Task.Run(() => HandleAsync(client));
            }
        }

        private async Task HandleAsync(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new BinaryReader(stream);
                var writer = new BinaryWriter(stream);
                string name;
                try
                {
                    name = reader.ReadString();
                }
                catch (EndOfStreamException)
                {
                    return; // 仅连接检查
                }
                var method = typeof(T).GetMethods().First(m => m.Name == name);
                var args = method.GetParameters().Select(p => Wire.ReadValue(reader, p.ParameterType, null)).ToArray();
                var resultType = Wire.ResultType(method);
                object result;
                try
                {
                    result = method.Invoke(_service, args);
                    if (result is Task task)
                    {
                        await task;
                        result = resultType == typeof(void) ? null : task.GetType().GetProperty("Result").GetValue(task);
                    }
                }
                catch (Exception ex)
                {
                    var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    writer.Write(false);
                    writer.Write(inner.Message);
                    writer.Flush();
                    return;
                }
                using (result as IDisposable)
                {
                    writer.Write(true);
                    if (resultType != typeof(void))
                    {
                        Wire.WriteValue(writer, resultType, result);
                    }
                    writer.Flush();
                }
            }
        }
    }
}
