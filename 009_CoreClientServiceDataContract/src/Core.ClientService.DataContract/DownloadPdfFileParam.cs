/*
 * A serializable parameter naming one file by its id; ToString gives "FileId:7" for log output.
 */
using System;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class DownloadPdfFileParam
    {
        public ulong FileId { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileId)}:{FileId}";
        }
    }
}
