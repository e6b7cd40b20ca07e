using System;
using System.Collections.Generic;
using Core.ClientService.DataContract;
using Core.Model;

namespace Core.ClientService.Client
{
    /// <summary>
    /// 翻译参数
    /// </summary>
    public class TranslateParam
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        public Guid MessageId { get; set; }
        /// <summary>
        /// 源文件完整路径
        /// </summary>
        public string SrcFullPath { get; set; }
        /// <summary>
        /// 检测是否可以自动检测其自身语言
        /// </summary>
        public bool IsDetectSrcLanguage { get; set; }
        /// <summary>
        /// 目标文件目录
        /// </summary>
        public string TgtDir { get; set; }
        /// <summary>
        /// PDF或者图片分析结果转为什么文件
        /// </summary>
        public TgtFileTypeForPdfOrImage TgtFileTypeForPdfOrImage { get; set; }
        /// <summary>
        /// 翻译的源语言
        /// </summary>
        public LanguageType SrcLanguageType { get; set; }
        /// <summary>
        /// 翻译的目标语言
        /// </summary>
        public LanguageType TgtLanguageType { get; set; }
        /// <summary>
        /// 双语类型，适用于Word的输出
        /// </summary>
        public EBilingualType BilingualType { get; set; }
        /// <summary>
        /// 引擎类型
        /// 1. Google谷歌
        /// 2. 公司，机器人引擎
        /// 3. stranaslate 
        /// 4. ali
        /// 5. 百度
        /// 6. 腾讯 
        /// </summary>
        public string EngineType { get; set; }
        /// <summary>
        /// 运行模式
        /// </summary>
        public RunMode RunMode { get; set; }
        /// <summary>
        /// 翻译模式
        /// </summary>
        public TranslateMode TranslateMode { get; set; }
        /// <summary>
        /// 拆分的页数，适用于PDF
        /// </summary>
        public int? SplitPages { get; set; }
        /// <summary>
        /// 前面几页，适用于PDF
        /// </summary>
        public int? PreviousPages { get; set; }
        /// <summary>
        /// Read-only aliases of SrcLanguageType and TgtLanguageType, so they always match the
        /// settable properties. Option copies the same two values.
        /// </summary>
        public LanguageType SrcLang => SrcLanguageType;
        public LanguageType TgtLang => TgtLanguageType;
        /// <summary>
        /// 翻译选项
        /// </summary>
        public PreTranslateFileParam Option => new PreTranslateFileParam
        {
            FileName = SrcFullPath, TgtFileTypeForPdfOrImage = TgtFileTypeForPdfOrImage, BilingualType = BilingualType, RunMode = RunMode,
            IsDetectSrcLanguage = IsDetectSrcLanguage, PreviousPages = PreviousPages, TranslateMode = TranslateMode, TranslateEngineType = EngineType,
            SrcLanguageType = SrcLanguageType, TgtLanguageType = TgtLanguageType, SplitPages = SplitPages
        };
        /// <summary>
        /// Option does not carry this value, nor TgtDir, MessageId, SrcSplitFullPathList or FileId.
        /// Option is also rebuilt on every read, so changes made to a returned instance never come
        /// back to this object.
        /// </summary>
        public string TrtConfig { get; set; }
        /// <summary>
        /// 切分后的源文件完整路径
        /// </summary>
        public List<string> SrcSplitFullPathList { get; set; }
        /// <summary>
        /// 服务端文件Id
        /// </summary>
        public ulong FileId { get; set; }
    }
}
