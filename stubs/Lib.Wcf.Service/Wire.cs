// Stand-in for the maker's Lib.Wcf.Service library: how calls, values and streamed message bodies travel on the loopback transport.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Lib.Wcf.Service
{
    public static class Wire
    {
        private const int ChunkSize = 81920;

        /// <summary>
        /// 操作的结果类型（Task&lt;T&gt;取T）
        /// </summary>
        public static Type ResultType(MethodInfo method)
        {
            var type = method.ReturnType;
            if (type == typeof(Task))
            {
                return typeof(void);
            }
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>) ? type.GetGenericArguments()[0] : type;
        }

        public static bool HasStream(Type type)
        {
            return Members(type).Any(p => typeof(Stream).IsAssignableFrom(p.PropertyType));
        }

        public static void WriteValue(BinaryWriter writer, Type type, object value)
        {
            writer.Write(value != null);
            if (value == null)
            {
                return;
            }
            if (!type.IsDefined(typeof(MessageContractAttribute), false))
            {
                var ms = new MemoryStream();
                new DataContractSerializer(type).WriteObject(ms, value);
                writer.Write((int)ms.Length);
                writer.Write(ms.GetBuffer(), 0, (int)ms.Length);
                return;
            }
            Stream body = null;
            var hasBody = false;
            foreach (var p in Members(type))
            {
                if (typeof(Stream).IsAssignableFrom(p.PropertyType))
                {
                    body = (Stream)p.GetValue(value);
                    hasBody = true;
                }
                else
                {
                    WriteValue(writer, p.PropertyType, p.GetValue(value));
                }
            }
            if (hasBody)
            {
                var buffer = new byte[ChunkSize];
                int read;
                while (body != null && (read = body.Read(buffer, 0, buffer.Length)) > 0)
                {
                    writer.Write(read);
                    writer.Write(buffer, 0, read);
                }
                writer.Write(0);
            }
        }

        /// <summary>
        /// 读取一个值；消息体中的流由返回的流对象继续从连接读取，释放时关闭owner
        /// </summary>
        public static object ReadValue(BinaryReader reader, Type type, IDisposable owner)
        {
            if (!reader.ReadBoolean())
            {
                return null;
            }
            if (!type.IsDefined(typeof(MessageContractAttribute), false))
            {
                var length = reader.ReadInt32();
                return new DataContractSerializer(type).ReadObject(new MemoryStream(reader.ReadBytes(length)));
            }
            var value = Activator.CreateInstance(type);
            foreach (var p in Members(type))
            {
                p.SetValue(value, typeof(Stream).IsAssignableFrom(p.PropertyType)
                    ? new ChunkReadStream(reader, owner)
                    : ReadValue(reader, p.PropertyType, owner));
            }
            return value;
        }

        private static PropertyInfo[] Members(Type type)
        {
            return type.GetProperties()
                .Where(p => p.IsDefined(typeof(MessageHeaderAttribute), false) || p.IsDefined(typeof(MessageBodyMemberAttribute), false))
                .OrderBy(p => typeof(Stream).IsAssignableFrom(p.PropertyType))
                .ThenBy(p => p.MetadataToken)
                .ToArray();
        }

        private class ChunkReadStream : Stream
        {
            private readonly BinaryReader _reader;
            private readonly IDisposable _owner;
            private int _remaining;
            private bool _ended;

            public ChunkReadStream(BinaryReader reader, IDisposable owner)
            {
                _reader = reader;
                _owner = owner;
            }

            public override bool CanRead => true;

            public override bool CanSeek => false;

            public override bool CanWrite => false;

            public override long Length => throw new NotSupportedException();

            public override long Position
            {
                get => throw new NotSupportedException();
                set => throw new NotSupportedException();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (_ended || count == 0)
                {
                    return 0;
                }
                if (_remaining == 0)
                {
                    _remaining = _reader.ReadInt32();
                    if (_remaining == 0)
                    {
                        _ended = true;
                        return 0;
                    }
                }
                var read = _reader.BaseStream.Read(buffer, offset, Math.Min(count, _remaining));
                if (read == 0)
                {
                    throw new EndOfStreamException("Connection closed before the end of the stream.");
                }
                _remaining -= read;
                return read;
            }

            public override void Flush()
            {
            }

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();

            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _owner?.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
