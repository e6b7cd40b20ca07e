// Stand-in for NetRpc's fault exceptions: a server-side exception surfaced on the client.
using System;

namespace NetRpc
{
    public class FaultException : Exception
    {
        public FaultException(string message, Exception detail) : base(message, detail)
        {
        }
    }

    public class FaultException<T> : FaultException where T : Exception
    {
        public FaultException(T detail) : base(detail.Message, detail)
        {
            Detail = detail;
        }

        public T Detail { get; }
    }
}
