/*
 * Wraps a file download as a WCF message: the length travels in a header and the stream is the
 * body, so the size can be read before the stream.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Lib.Update.DataContract
{
    /// <summary>
    /// 下载结果-消息结果
    /// </summary>
    [MessageContract]
    public class DownLoadResult:IDisposable
    {
        /// <summary>
        /// 流数据的长度
        /// </summary>
        [MessageHeader] 
        public long StreamLength{ set; get; }
        
        /// <summary>
        /// 文件流
        /// </summary>
        [MessageBodyMember]public Stream Stream { get; set; }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // The null-conditional call means disposing without a stream does nothing.
            Stream?.Dispose();
        }
    }
}
