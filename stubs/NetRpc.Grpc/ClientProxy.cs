// Stand-in for NetRpc.Grpc's client side: NetRpcManager, GrpcClientOptions and ClientProxy<T> over the loopback Wire.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace NetRpc.Grpc
{
    public class GrpcClientOptions
    {
        public string Host { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// PublicKey and SslTargetName are stored but never read. This stub connects over plain TCP
        /// with no TLS, whereas the NetRpc.Grpc client uses them to set up a secured gRPC channel.
        /// </summary>
        public string PublicKey { get; set; }
        public string SslTargetName { get; set; }
    }

    public static class NetRpcManager
    {
        public static ClientProxy<TService> CreateClientProxy<TService>(GrpcClientOptions options, int timeoutInterval = 1200000, int hearbeatInterval = 10000)
        {
            return new ClientProxy<TService>(options, timeoutInterval, hearbeatInterval);
        }
    }

    public sealed class ClientProxy<TService> : IClientProxy
    {
        readonly GrpcClientOptions _options;
        readonly int _timeoutInterval, _hearbeatInterval;
        Timer _timer;

        public ClientProxy(GrpcClientOptions options, int timeoutInterval, int hearbeatInterval)
        {
            _options = options;
            _timeoutInterval = timeoutInterval;
            _hearbeatInterval = hearbeatInterval;
            Proxy = (TService)new CallProxy(this).GetTransparentProxy();
        }

        public TService Proxy { get; }

        public IDictionary<string, object> AdditionHeader { get; set; } = new Dictionary<string, object>();

        public bool IsConnected { get; private set; }

        public event Func<IClientProxy, Task> Heartbeat;

        public event EventHandler Connected;

        public event EventHandler DisConnected;

        public event EventHandler<EventArgsT<Exception>> ExceptionInvoked;

        public async Task HeartbeatAsync()
        {
            var handlers = Heartbeat;
            if (handlers == null)
            {
                return;
            }
            foreach (Func<IClientProxy, Task> h in handlers.GetInvocationList())
            {
                await h(this);
            }
        }

        public void StartHeartbeat(bool isImmediate)
        {
            StopHeartBeat();
            _timer = new Timer(async _ =>
            {
                try
                {
                    await HeartbeatAsync();
                }
                catch
                {
                }
            }, null, isImmediate ? 0 : _hearbeatInterval, _hearbeatInterval);
        }

        public void StopHeartBeat()
        {
            Interlocked.Exchange(ref _timer, null)?.Dispose();
        }

        public void Dispose()
        {
            StopHeartBeat();
        }

        void SetConnected(bool connected)
        {
            if (IsConnected == connected)
            {
                return;
            }
            IsConnected = connected;
            (connected ? Connected : DisConnected)?.Invoke(this, EventArgs.Empty);
        }

        async Task<object> CallAsync(MethodInfo method, object[] args)
        {
            try
            {
                var r = await CallCoreAsync(method, args);
                SetConnected(true);
                return r;
            }
            catch (Exception e)
            {
                if (e is FaultException)
                {
                    SetConnected(true);
                }
                else if (e is SocketException || e is IOException)
                {
                    SetConnected(false);
                }
                ExceptionInvoked?.Invoke(this, new EventArgsT<Exception>(e));
                throw;
            }
        }

        async Task<object> CallCoreAsync(MethodInfo method, object[] args)
        {
            var ps = method.GetParameters();
            var token = CancellationToken.None;
            Stream upload = null;
            var callbacks = new Dictionary<int, Delegate>();
            var jArgs = new JArray();
            for (var i = 0; i < ps.Length; i++)
            {
                var t = ps[i].ParameterType;
                if (t == typeof(CancellationToken))
                {
                    token = (CancellationToken)args[i];
                    jArgs.Add(JValue.CreateNull());
                }
                else if (typeof(Stream).IsAssignableFrom(t))
                {
                    upload = (Stream)args[i];
                    jArgs.Add(new JValue(upload != null));
                }
                else if (Wire.IsCallback(t))
                {
                    if (args[i] != null)
                    {
                        callbacks[i] = (Delegate)args[i];
                    }
                    jArgs.Add(new JValue(args[i] != null));
                }
                else
                {
                    jArgs.Add(Wire.ToToken(args[i]));
                }
            }
            token.ThrowIfCancellationRequested();
            var call = new JObject
            {
                ["M"] = method.Name,
                ["A"] = jArgs,
                ["H"] = Wire.ToToken(AdditionHeader == null ? new Dictionary<string, object>() : new Dictionary<string, object>(AdditionHeader))
            };

            using (var client = new TcpClient())
            using (var timeout = new CancellationTokenSource(_timeoutInterval))
            using (var linked = CancellationTokenSource.CreateLinkedTokenSource(token, timeout.Token))
            {
                // This stub opens a new TCP connection for every call and sends hand-made JSON
                // frames over it. A real gRPC client keeps one channel and runs its calls over
                // that channel instead.
                await client.ConnectAsync(_options.Host, _options.Port);
                using (var wire = new Wire(client.GetStream()))
                {
                    await wire.WriteJsonAsync(FrameKind.Call, call);
                    if (upload != null)
                    {
                        await wire.WriteStreamAsync(upload);
                    }
                    using (linked.Token.Register(() => wire.WriteAsync(FrameKind.Cancel, new byte[0]).ContinueWith(_ => { })))
                    {
                        while (true)
                        {
                            var f = await wire.ReadAsync() ?? throw new IOException($"Connection closed during {method.Name}.");
                            var body = f.Item1 == FrameKind.Data || f.Item1 == FrameKind.DataEnd ? null : Wire.Parse(f.Item2);
                            switch (f.Item1)
                            {
                                case FrameKind.Callback:
                                    await InvokeCallbackAsync(callbacks[(int)body["I"]], body["V"]);
                                    break;
                                case FrameKind.Result:
                                    return await ReadResultAsync(wire, method, body);
                                case FrameKind.Fault:
                                    throw ToException(body, token);
                                default:
                                    throw new IOException($"Unexpected frame {f.Item1}.");
                            }
                        }
                    }
                }
            }
        }

        static async Task InvokeCallbackAsync(Delegate cb, JToken value)
        {
            var argType = cb.GetType().GetGenericArguments()[0];
            try
            {
                if (cb.DynamicInvoke(Wire.FromToken(value, argType)) is Task t)
                {
                    await t;
                }
            }
            catch
            {
            }
        }

        static async Task<object> ReadResultAsync(Wire wire, MethodInfo method, JObject body)
        {
            var declared = Wire.TaskResultType(method.ReturnType);
            if (declared == null)
            {
                return null;
            }
            var typeName = (string)body["T"];
            var type = typeName == null ? declared : Type.GetType(typeName, true);
            if (typeof(Stream).IsAssignableFrom(type))
            {
                return await wire.ReadStreamAsync();
            }
            var value = Wire.FromToken(body["V"], type);
            if ((bool)body["S"])
            {
                var stream = await wire.ReadStreamAsync();
                Wire.StreamProperty(type).SetValue(value, stream);
            }
            return value;
        }

        static Exception ToException(JObject body, CancellationToken token)
        {
            var type = Type.GetType((string)body["T"], false);
            var message = (string)body["V"];
            if (type != null && typeof(OperationCanceledException).IsAssignableFrom(type))
            {
                return token.IsCancellationRequested ? new OperationCanceledException(token) : new TaskCanceledException(message);
            }
            if (type == null || !typeof(Exception).IsAssignableFrom(type))
            {
                return new FaultException(message, new Exception(message));
            }
            Exception detail;
            try
            {
                detail = (Exception)Activator.CreateInstance(type, message);
            }
            catch (MissingMethodException)
            {
                detail = (Exception)Activator.CreateInstance(type);
            }
            return (Exception)Activator.CreateInstance(typeof(FaultException<>).MakeGenericType(type), detail);
        }

        static async Task<T> As<T>(Task<object> task)
        {
            return (T)await task;
        }

        static readonly MethodInfo AsMethod = typeof(ClientProxy<TService>).GetMethod(nameof(As), BindingFlags.NonPublic | BindingFlags.Static);

        sealed class CallProxy : RealProxy
        {
            readonly ClientProxy<TService> _owner;

            public CallProxy(ClientProxy<TService> owner) : base(typeof(TService))
            {
                _owner = owner;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                var task = _owner.CallAsync(method, call.Args);
                var resultType = Wire.TaskResultType(method.ReturnType);
                object ret = resultType == null ? task : AsMethod.MakeGenericMethod(resultType).Invoke(null, new object[] { task });
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
