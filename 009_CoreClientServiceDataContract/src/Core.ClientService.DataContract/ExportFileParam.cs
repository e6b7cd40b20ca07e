/*
 * A serializable parameter naming a file-library entry to export, with its bilingual layout, run
 * mode and translate mode; ToString lists all four for logging.
 */
using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 按文件库Id导出（翻译）文件
    /// </summary>
    [Serializable]
    public class ExportFileParam
    {
        public ulong FileLibId { get; set; }

        public EBilingualType BilingualType { get; set; }

        public RunMode RunMode { get; set; }

        public TranslateMode TranslateMode { get; set; }

        public override string ToString()
        {
            return $"{nameof(FileLibId)}:{FileLibId}, {nameof(BilingualType)}:{BilingualType}, {nameof(RunMode)}:{RunMode}, {nameof(TranslateMode)}:{TranslateMode}";
        }
    }
}
