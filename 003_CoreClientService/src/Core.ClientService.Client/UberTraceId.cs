/*
 * Scopes a Jaeger trace header to a shared request-header dictionary. The constructor adds a fresh
 * sampled "uber-trace-id" context, and Dispose removes it, so it suits a using block around one
 * call.
 */
using Jaeger;
using NetRpc;
using System;
using System.Collections.Generic;

namespace Core.ClientService.Client
{
    internal sealed class UberTraceId : IDisposable
    {
        private const string UberTraceIdStr = "uber-trace-id";

        /// <summary>
        /// 初始化构造
        /// </summary>
        /// <param name="header"></param>
        public UberTraceId(Dictionary<string, object> header)
        {
            _header = header;

            var traceId = TraceId.NewUniqueId(false);
            var parentSpanId = new SpanId(traceId);
            // Each instance starts a new unique trace. The Sampled flag marks it for recording.
            var jaegerSpanContext = new SpanContext(traceId, parentSpanId, new SpanId(0),
                SpanContextFlags.Sampled);
            var context = jaegerSpanContext.ContextAsString();
            // Dictionary.Add throws ArgumentException if the key is already present, so two
            // instances must not be live on the same dictionary at once.
            _header.Add(UberTraceIdStr, context);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Remove is a no-op when the key is absent, so a second Dispose does no harm.
            _header.Remove(UberTraceIdStr);
        }

        /// <summary>
        /// 请求头
        /// </summary>
        private readonly Dictionary<string, object> _header = null;
    }
}
