/*
 * Carries the id given to an uploaded file.
 */
using System;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 文件上传结果
    /// </summary>
    [Serializable]
    public class UploadFileResult
    {
        public ulong FileId { get; set; }
    }
}
