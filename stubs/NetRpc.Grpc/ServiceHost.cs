// Stand-in for NetRpc's service host: serves one implementation of a contract interface on 127.0.0.1:port over the Wire.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace NetRpc.Grpc
{
    /// <summary>
    /// The headers of the call being served (the client's AdditionHeader).
    /// </summary>
    public static class ServiceContext
    {
        static readonly AsyncLocal<IDictionary<string, object>> CurrentHeader = new AsyncLocal<IDictionary<string, object>>();

        public static IDictionary<string, object> Header => CurrentHeader.Value ?? new Dictionary<string, object>();

        internal static void Set(IDictionary<string, object> header)
        {
            CurrentHeader.Value = header;
        }
    }

    public sealed class ServiceHost<TService> : IDisposable
    {
        readonly TService _service;
        readonly TcpListener _listener;
        readonly Dictionary<string, MethodInfo[]> _methods;

        public ServiceHost(TService service, int port)
        {
            _service = service;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _methods = new[] { typeof(TService) }.Concat(typeof(TService).GetInterfaces())
                .SelectMany(i => i.GetMethods())
                .GroupBy(m => m.Name)
                .ToDictionary(g => g.Key, g => g.ToArray());
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoopAsync);
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        async Task AcceptLoopAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var _ = Task.Run(() => ServeAsync(client));
            }
        }

        async Task ServeAsync(TcpClient client)
        {
            using (client)
            using (var wire = new Wire(client.GetStream()))
            using (var cts = new CancellationTokenSource())
            {
                try
                {
                    var f = await wire.ReadAsync();
                    if (f == null || f.Item1 != FrameKind.Call)
                    {
                        return;
                    }
                    var call = Wire.Parse(f.Item2);
                    var jArgs = (JArray)call["A"];
                    var method = _methods.TryGetValue((string)call["M"], out var ms) ? ms.FirstOrDefault(m => m.GetParameters().Length == jArgs.Count) : null;
                    if (method == null)
                    {
                        await SendFaultAsync(wire, new NotSupportedException($"{call["M"]} is not served."));
                        return;
                    }
                    var ps = method.GetParameters();
                    var args = new object[ps.Length];
                    for (var i = 0; i < ps.Length; i++)
                    {
                        var t = ps[i].ParameterType;
                        if (t == typeof(CancellationToken))
                        {
                            args[i] = cts.Token;
                        }
                        else if (typeof(Stream).IsAssignableFrom(t))
                        {
                            args[i] = (bool)jArgs[i] ? await wire.ReadStreamAsync() : null;
                        }
                        else if (Wire.IsCallback(t))
                        {
                            args[i] = (bool)jArgs[i] ? MakeCallback(t, wire, i) : null;
                        }
                        else
                        {
                            args[i] = Wire.FromToken(jArgs[i], t);
                        }
                    }
                    var _ = WatchCancelAsync(wire, cts);
                    ServiceContext.Set(call["H"].ToObject<Dictionary<string, object>>());
                    object result;
                    try
                    {
                        var task = (Task)method.Invoke(_service, args);
                        await task;
                        result = Wire.TaskResultType(method.ReturnType) == null ? null : task.GetType().GetProperty("Result").GetValue(task);
                    }
                    catch (Exception e)
                    {
                        await SendFaultAsync(wire, e is TargetInvocationException ti ? ti.InnerException : e);
                        return;
                    }
                    await SendResultAsync(wire, method, result);
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
        }

        static async Task WatchCancelAsync(Wire wire, CancellationTokenSource cts)
        {
            try
            {
                var f = await wire.ReadAsync();
                if (f != null && f.Item1 == FrameKind.Cancel)
                {
                    cts.Cancel();
                }
            }
            catch (Exception)
            {
            }
        }

        static async Task SendResultAsync(Wire wire, MethodInfo method, object result)
        {
            var declared = Wire.TaskResultType(method.ReturnType);
            var type = result?.GetType();
            if (result is Stream s)
            {
                await wire.WriteJsonAsync(FrameKind.Result, new JObject { ["T"] = null, ["V"] = null, ["S"] = true });
                await wire.WriteStreamAsync(s);
                s.Dispose();
                return;
            }
            var streamProperty = Wire.StreamProperty(type);
            var stream = (Stream)streamProperty?.GetValue(result);
            await wire.WriteJsonAsync(FrameKind.Result, new JObject
            {
                ["T"] = type == null || type == declared ? null : type.AssemblyQualifiedName,
                ["V"] = Wire.ToToken(result),
                ["S"] = stream != null
            });
            if (stream != null)
            {
                await wire.WriteStreamAsync(stream);
                stream.Dispose();
            }
        }

        static Task SendFaultAsync(Wire wire, Exception e)
        {
            return wire.WriteJsonAsync(FrameKind.Fault, new JObject { ["T"] = e.GetType().AssemblyQualifiedName, ["V"] = e.Message });
        }

        static Delegate MakeCallback(Type delegateType, Wire wire, int index)
        {
            var a = delegateType.GetGenericArguments();
            var name = delegateType.GetGenericTypeDefinition() == typeof(Action<>) ? nameof(MakeAction) : nameof(MakeFunc);
            return (Delegate)typeof(ServiceHost<TService>).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(a[0]).Invoke(null, new object[] { wire, index });
        }

        static Func<T, Task> MakeFunc<T>(Wire wire, int index)
        {
            return v => wire.WriteJsonAsync(FrameKind.Callback, new JObject { ["I"] = index, ["V"] = Wire.ToToken(v) });
        }

        static Action<T> MakeAction<T>(Wire wire, int index)
        {
            return v => wire.WriteJsonAsync(FrameKind.Callback, new JObject { ["I"] = index, ["V"] = Wire.ToToken(v) }).Wait();
        }
    }
}
