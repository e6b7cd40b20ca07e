// Stand-in for the Jaeger tracing client: trace/span ids and the "uber-trace-id" header text of a span context.
using System;
using System.Security.Cryptography;

namespace Jaeger
{
    [Flags]
    public enum SpanContextFlags : byte
    {
        None = 0,
        Sampled = 1,
        Debug = 2
    }

    public class TraceId
    {
        private static readonly RandomNumberGenerator Random = RandomNumberGenerator.Create();

        public TraceId(long high, long low)
        {
            High = high;
            Low = low;
        }

        public long High { get; }

        public long Low { get; }

        public static TraceId NewUniqueId(bool traceId128Bit)
        {
            return new TraceId(traceId128Bit ? NextLong() : 0, NextLong());
        }

        internal static long NextLong()
        {
            var bytes = new byte[8];
            Random.GetBytes(bytes);
            return BitConverter.ToInt64(bytes, 0);
        }

        public override string ToString()
        {
            return High == 0 ? Low.ToString("x") : $"{High:x}{Low:x016}";
        }
    }

    public class SpanId
    {
        public SpanId(long id)
        {
            Id = id;
        }

        /// <summary>
        /// 根span：与trace id的低位相同
        /// </summary>
        public SpanId(TraceId traceId) : this(traceId.Low)
        {
        }

        public long Id { get; }

        public override string ToString()
        {
            return Id.ToString("x");
        }
    }

    public class SpanContext
    {
        public SpanContext(TraceId traceId, SpanId spanId, SpanId parentId, SpanContextFlags flags)
        {
            TraceId = traceId;
            SpanId = spanId;
            ParentId = parentId;
            Flags = flags;
        }

        public TraceId TraceId { get; }

        public SpanId SpanId { get; }

        public SpanId ParentId { get; }

        public SpanContextFlags Flags { get; }

        /// <summary>
        /// {trace-id}:{span-id}:{parent-span-id}:{flags}
        /// </summary>
        public string ContextAsString()
        {
            return $"{TraceId}:{SpanId}:{ParentId}:{(byte)Flags:x}";
        }
    }
}
