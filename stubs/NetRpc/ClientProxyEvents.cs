// Stand-in for NetRpc's client proxy contract and event arguments.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NetRpc
{
    public class EventArgsT<T> : EventArgs
    {
        public EventArgsT(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public interface IClientProxy : IDisposable
    {
        bool IsConnected { get; }

        IDictionary<string, object> AdditionHeader { get; set; }

        Task HeartbeatAsync();

        void StartHeartbeat(bool isImmediate);

        void StopHeartBeat();
    }
}
