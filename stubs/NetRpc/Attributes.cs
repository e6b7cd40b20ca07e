// Stand-in for the NetRpc contract attributes (faults, api keys, routes, examples) that service contracts carry.
using System;

namespace NetRpc
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = true)]
    public class FaultExceptionDefineAttribute : Attribute
    {
        public FaultExceptionDefineAttribute(Type detailType, int statusCode, int errorCode = 0)
        {
            DetailType = detailType;
            StatusCode = statusCode;
            ErrorCode = errorCode;
        }

        public Type DetailType { get; }

        public int StatusCode { get; }

        public int ErrorCode { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = true)]
    public class FaultExceptionAttribute : Attribute
    {
        public FaultExceptionAttribute(Type detailType, int statusCode = 400, int errorCode = 0)
        {
            DetailType = detailType;
            StatusCode = statusCode;
            ErrorCode = errorCode;
        }

        public Type DetailType { get; }

        public int StatusCode { get; }

        public int ErrorCode { get; }
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = true)]
    public class SecurityApiKeyDefineAttribute : Attribute
    {
        public SecurityApiKeyDefineAttribute(string key, string name, string description)
        {
            Key = key;
            Name = name;
            Description = description;
        }

        public string Key { get; }

        public string Name { get; }

        public string Description { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = true)]
    public class SecurityApiKeyAttribute : Attribute
    {
        public SecurityApiKeyAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Class)]
    public class HttpRouteAttribute : Attribute
    {
        public HttpRouteAttribute(string template = null, bool trimActionAsync = false)
        {
            Template = template;
            TrimActionAsync = trimActionAsync;
        }

        public string Template { get; }

        public bool TrimActionAsync { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Class)]
    public class GrpcIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Class)]
    public class TracerIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class ExampleAttribute : Attribute
    {
        public ExampleAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
