using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 翻译文本
    /// </summary>
    [Serializable]
    public class TranslateTextsParam
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid? UserId { get; set; }

        /// <summary>
        /// 机构（公司）Id
        /// </summary>
        public Guid? OrganizationId { get; set; }

        /// <summary>
        /// 双语类型
        /// </summary>
        public EBilingualType EBilingualType{ get; set; }

        /// <summary>
        /// 源文本
        /// </summary>
        public string SrcContent { get; set; }

        /// <summary>
        /// 源语言类型
        /// </summary>
        public LanguageType SrcLanguageType { get; set; }

        /// <summary>
        /// 目标语言类型
        /// </summary>
        public LanguageType TgtLanguageType { get; set; }
    }
}
