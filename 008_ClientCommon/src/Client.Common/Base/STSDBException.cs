/*
 * Wraps a failure to open the local database, keeping the original message and the inner
 * exception.
 */
using System;

namespace Client.Common.Base
{
    /// <summary>
    /// 本地数据库无法打开（文件损坏等）
    /// </summary>
    public class STSDBException : Exception
    {
        public STSDBException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
