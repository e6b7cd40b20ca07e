/*
 * Serializable settings for converting a PDF to other formats, carrying the file, block size,
 * fallback language, output type, mode and fix settings.
 */
using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// PDF转换Word/Excel/Html等参数
    /// </summary>
    [Serializable]
    public class PdfConvertParam
    {
        /// <summary>
        /// PDF转换文件名，含全路径
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 工作集合大小
        /// </summary>
        public int BlockSize { get; set; }

        /// <summary>
        /// 文件语言类型，当无法自动识别时使用
        /// </summary>
        public LanguageType Language { get; set; }

        /// <summary>
        /// PDF转换类型
        /// </summary>
        public PdfConvertType PdfConvertType { get; set; }

        public PdfConvertMode PdfConvertMode { get; set; }

        public PdfFixSettings PdfFixSettings { get; set; }

        /// <summary>
        /// ToString lists only type, mode and fix settings; file name, block size and language are
        /// left out, and a null PdfFixSettings prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(PdfConvertType)}:{PdfConvertType}, {nameof(PdfConvertMode)}:{PdfConvertMode}, {nameof(PdfFixSettings)}:{PdfFixSettings}";
        }
    }
}
