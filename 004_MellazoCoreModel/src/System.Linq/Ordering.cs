using Newtonsoft.Json;
using System;

namespace System.Linq
{
    /// <summary>
    /// 排序方向
    /// </summary>
    [Serializable]
    public enum OrderingDirection { Asc, Desc }
}
