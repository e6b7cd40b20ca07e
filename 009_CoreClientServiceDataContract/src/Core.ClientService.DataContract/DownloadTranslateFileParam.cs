/*
 * A serializable parameter for fetching translation output. It names a file, which output kind
 * (DownloadType), source or target side (DownloadPart), and which split piece (Index). ToString
 * prints all four, e.g. "FileId:7, DownloadType:Pair, DownloadPart:Src, Index:0".
 */
using System;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 下载翻译文件参数，FileId为0时取当前会话最近的文件
    /// </summary>
    [Serializable]
    public class DownloadTranslateFileParam
    {
        public ulong FileId { get; set; }
        public DownloadType DownloadType { get; set; }
        public DownloadPart DownloadPart { get; set; }

        /// <summary>
        /// 切分文件序号
        /// </summary>
        public uint Index { get; set; }

        public override string ToString()
        {
            return $"{nameof(FileId)}:{FileId}, {nameof(DownloadType)}:{DownloadType}, {nameof(DownloadPart)}:{DownloadPart}, {nameof(Index)}:{Index}";
        }
    }

    public enum DownloadType
    {
        /// <summary>
        /// 切分后的源文件
        /// </summary>
        SrcSplit1,
        /// <summary>
        /// 切分文件的译文
        /// </summary>
        TgtFile,
        /// <summary>
        /// 合并后的译文
        /// </summary>
        TgtMerged,
        Tgt,
        /// <summary>
        /// 双语对照
        /// </summary>
        Pair,
        Goal
    }

    public enum DownloadPart
    {
        Src,
        Tgt
    }
}
