using System;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 文件预翻译结果结构
    /// </summary>
    [Serializable]
    public class PreTranslateFileResult
    {
        /// <summary>
        /// 切分条数，0表示无需运行“切分范例和上下文片段” IFileParseService.AddMgrFromPreTranslate
        /// </summary>
        public int SplitCount { get; set; }

        /// <summary>
        /// 待上传翻译的源文件，含全路径
        /// </summary>
        public string SrcPath { get; set; }
    }
}
