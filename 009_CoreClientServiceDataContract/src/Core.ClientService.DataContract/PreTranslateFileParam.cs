/*
 * Serializable request describing one file translation: the source file, language pair, output
 * type for PDF or image input, bilingual layout, run and translate modes, engine codes and page
 * splitting hints. PreviousPages and SplitPages are nullable, so an unset value stays null rather
 * than becoming zero.
 */
using System;
using Core.Model;
using NetRpc;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 文件翻译
    /// </summary>
    [Serializable]
    public class PreTranslateFileParam
    {
        /// <summary>
        /// 文件名，含全路径
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Pdf或图像翻译时目标文件类型
        /// </summary>
        public TgtFileTypeForPdfOrImage TgtFileTypeForPdfOrImage { get; set; }

        /// <summary>
        /// 双语类型
        /// </summary>
        public EBilingualType BilingualType { get; set; }

        /// <summary>
        /// 翻译方式
        /// </summary>
        public RunMode RunMode { get; set; }

        /// <summary>
        /// 是否检测源语言
        /// </summary>
        public bool IsDetectSrcLanguage { get; set; }

        /// <summary>
        /// 文件切分页建议值，自动切分时其值在1到20页，有时后台会重新调整，手动切分时无须填写
        /// </summary>
        [Example(10)]
        public int? PreviousPages { get; set; }

        public TranslateMode TranslateMode { get; set; }

        /// <summary>
        /// 客户端翻译引擎代码
        /// </summary>
        [Example("TransmartMachine, TransmartService")] 
        public string TranslateEngineType { get; set; }

        /// <summary>
        /// 源语言类型
        /// </summary>
        public LanguageType SrcLanguageType { get; set; }

        /// <summary>
        /// 目标语言类型
        /// </summary>
        public LanguageType TgtLanguageType { get; set; }

        /// <summary>
        /// 实际切分页数，手动切分时此参数无用
        /// </summary>
        [Example(20)] 
        public int? SplitPages { get; set; }

        /// <summary>
        /// Puts the language direction first as Src=&gt;Tgt, then the file name and options;
        /// TranslateEngineType is not included, and a null PreviousPages or SplitPages prints as an
        /// empty value after its colon.
        /// </summary>
        public override string ToString()
        {
            return $"{SrcLanguageType}=>{TgtLanguageType}," +
                   $" {FileName}, {nameof(TgtFileTypeForPdfOrImage)}:{TgtFileTypeForPdfOrImage}, " +
                   $"{nameof(BilingualType)}:{BilingualType}, {nameof(RunMode)}:{RunMode}, {nameof(IsDetectSrcLanguage)}:{IsDetectSrcLanguage}, " +
                   $"{nameof(PreviousPages)}:{PreviousPages}, {nameof(SplitPages)}:{SplitPages}, {nameof(TranslateMode)}:{TranslateMode}";
        }
    }
}
