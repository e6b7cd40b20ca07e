namespace Core.Model
{
    /// <summary>
    /// 通过缓存翻译CheckCache
    /// </summary>
    public class TranslateByCacheResult
    {
        /// <summary>
        /// TGT翻译后文本
        /// </summary>
        public string TgtContent { get; set; }

        /// <summary>
        /// 正向还是反向
        /// </summary>
        public bool? IsForward { get; set; }

        /// <summary>
        /// 调用的翻译引擎类型
        /// </summary>
        public TranslateEngineType? TranslateEngineType { get; set; }
    }
}
