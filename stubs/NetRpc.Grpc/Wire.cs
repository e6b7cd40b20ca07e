// Stand-in for NetRpc's gRPC channel: a small framed protocol over one loopback TCP connection per call.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace NetRpc.Grpc
{
    internal enum FrameKind : byte
    {
        Call = 1,
        Data = 2,
        DataEnd = 3,
        Cancel = 4,
        Callback = 5,
        Result = 6,
        Fault = 7
    }

    /// <summary>
    /// Frame: kind (1 byte), length (4 bytes), payload. Call/Callback/Result/Fault payloads are JSON.
    /// </summary>
    internal sealed class Wire : IDisposable
    {
        const int ChunkSize = 81920;
        readonly Stream _stream;
        readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        public static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ContractResolver = new NoStreamResolver()
        });

        public Wire(Stream stream)
        {
            _stream = stream;
        }

        public async Task WriteAsync(FrameKind kind, byte[] payload)
        {
            var head = new byte[5];
            head[0] = (byte)kind;
            BitConverter.GetBytes(payload.Length).CopyTo(head, 1);
            await _writeLock.WaitAsync();
            try
            {
                await _stream.WriteAsync(head, 0, 5);
                await _stream.WriteAsync(payload, 0, payload.Length);
                await _stream.FlushAsync();
            }
            finally
            {
                _writeLock.Release();
            }
        }

        public Task WriteJsonAsync(FrameKind kind, JToken token)
        {
            return WriteAsync(kind, System.Text.Encoding.UTF8.GetBytes(token.ToString(Formatting.None)));
        }

        public async Task WriteStreamAsync(Stream source)
        {
            var buffer = new byte[ChunkSize];
            int n;
            while ((n = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                var chunk = new byte[n];
                Array.Copy(buffer, chunk, n);
                await WriteAsync(FrameKind.Data, chunk);
            }
            await WriteAsync(FrameKind.DataEnd, new byte[0]);
        }

        /// <summary>Returns null at the end of the connection.</summary>
        public async Task<Tuple<FrameKind, byte[]>> ReadAsync()
        {
            var head = await ReadExactAsync(5);
            if (head == null)
            {
                return null;
            }
            var payload = await ReadExactAsync(BitConverter.ToInt32(head, 1));
            if (payload == null)
            {
                throw new EndOfStreamException("Connection closed inside a frame.");
            }
            return Tuple.Create((FrameKind)head[0], payload);
        }

        public async Task<MemoryStream> ReadStreamAsync()
        {
            var ms = new MemoryStream();
            while (true)
            {
                var f = await ReadAsync() ?? throw new EndOfStreamException("Connection closed inside a stream.");
                if (f.Item1 == FrameKind.DataEnd)
                {
                    break;
                }
                ms.Write(f.Item2, 0, f.Item2.Length);
            }
            ms.Position = 0;
            return ms;
        }

        async Task<byte[]> ReadExactAsync(int count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = await _stream.ReadAsync(buffer, read, count - read);
                if (n == 0)
                {
                    return read == 0 ? null : throw new EndOfStreamException();
                }
                read += n;
            }
            return buffer;
        }

        public static JObject Parse(byte[] payload)
        {
            return JObject.Parse(System.Text.Encoding.UTF8.GetString(payload));
        }

        public static JToken ToToken(object value)
        {
            return value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer);
        }

        public static object FromToken(JToken token, Type type)
        {
            return token == null || token.Type == JTokenType.Null ? (type.IsValueType ? Activator.CreateInstance(type) : null) : token.ToObject(type, Serializer);
        }

        /// <summary>The property that carries a stream beside the JSON of a result, if any.</summary>
        public static PropertyInfo StreamProperty(Type type)
        {
            return type?.GetProperties().FirstOrDefault(p => typeof(Stream).IsAssignableFrom(p.PropertyType) && p.CanWrite);
        }

        public static Type TaskResultType(Type returnType)
        {
            return returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>) ? returnType.GetGenericArguments()[0] : null;
        }

        public static bool IsCallback(Type type)
        {
            return typeof(Delegate).IsAssignableFrom(type) && type.IsGenericType && type.GetGenericArguments().Length <= 2;
        }

        public void Dispose()
        {
            _stream.Dispose();
        }

        sealed class NoStreamResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                if (typeof(Stream).IsAssignableFrom(p.PropertyType))
                {
                    p.Ignored = true;
                }
                return p;
            }
        }
    }
}
