using System;

namespace Core.Model
{
    /// <summary>
    /// 用户语种
    /// </summary>
    [Serializable]
    public class LanguageTypeInfo
    {
        /// <summary>
        /// 语种代码（LanguageType 名称）
        /// </summary>
        public string Value { get; set; }
    }
}
