/*
 * A serializable parameter giving a file-library id with translate and run modes; ToString lists
 * the three for logging.
 */
using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 把文件库（历史文件）导出为临时源文件再翻译
    /// </summary>
    [Serializable]
    public class TranslateMemoryFileParam
    {
        public ulong FileLibId { get; set; }
        public TranslateMode TranslateMode { get; set; }
        public RunMode RunMode { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileLibId)}:{FileLibId}, {nameof(TranslateMode)}:{TranslateMode}, {nameof(RunMode)}:{RunMode}";
        }
    }
}
