// Stand-in for the maker's Lib.Wcf.Client library: a client proxy for a [ServiceContract] interface over the loopback TCP transport.
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading.Tasks;
using Lib.Wcf.Service;

namespace Lib.Wcf.Client
{
    public class ClientResetProxy<T> where T : class
    {
        private readonly string _ip;
        private readonly int _port;

        public ClientResetProxy(string ip, ClientBindingType bindingType, int port)
        {
            _ip = ip;
            _port = port;
        }

        public T Proxy { get; private set; }

        /// <summary>
        /// 检查服务可达并（重新）建立代理
        /// </summary>
        public void Connect()
        {
            using (new TcpClient(_ip, _port))
            {
            }
            Proxy = (T)new CallProxy(_ip, _port).GetTransparentProxy();
        }

        private class CallProxy : RealProxy
        {
            private static readonly MethodInfo CallAsyncMethod = typeof(CallProxy).GetMethod(nameof(CallAsync), BindingFlags.NonPublic | BindingFlags.Instance);
            private readonly string _ip;
            private readonly int _port;

            public CallProxy(string ip, int port) : base(typeof(T))
            {
                _ip = ip;
                _port = port;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                var resultType = Wire.ResultType(method);
                try
                {
                    object result;
                    if (method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>))
                    {
                        result = CallAsyncMethod.MakeGenericMethod(resultType).Invoke(this, new object[] { method, call.Args });
                    }
                    else
                    {
                        result = Call(method, call.Args);
                    }
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception ex)
                {
                    return new ReturnMessage(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex, call);
                }
            }

            private Task<TR> CallAsync<TR>(MethodInfo method, object[] args)
            {
                return Task.Run(() => (TR)Call(method, args));
            }

            private object Call(MethodInfo method, object[] args)
            {
                var client = new TcpClient(_ip, _port);
                var handedOver = false;
                try
                {
                    var stream = client.GetStream();
                    var writer = new BinaryWriter(stream);
                    writer.Write(method.Name);
                    var parameters = method.GetParameters();
                    for (var i = 0; i < parameters.Length; i++)
                    {
                        Wire.WriteValue(writer, parameters[i].ParameterType, args[i]);
                    }
                    writer.Flush();
                    var reader = new BinaryReader(stream);
                    if (!reader.ReadBoolean())
                    {
                        throw new FaultException(reader.ReadString());
                    }
                    var resultType = Wire.ResultType(method);
                    if (resultType == typeof(void))
                    {
                        return null;
                    }
                    var result = Wire.ReadValue(reader, resultType, client);
                    handedOver = result != null && Wire.HasStream(resultType);
                    return result;
                }
                finally
                {
                    if (!handedOver)
                    {
                        client.Close();
                    }
                }
            }
        }
    }
}
