/*
 * Serializable request that sends source and target text pairs, in a single language direction,
 * into the memory library given by MemoryLibId.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 请求同步平台，把本地范例（由本地TM导出）导入平台的种子库
    /// </summary>
    [Serializable]
    public class ImportCorpusPairs
    {
        public ulong MemoryLibId { get; set; }

        /// <summary>
        /// 源语言：网络字符集
        /// </summary>
        public LanguageType SrcLanguage { get; set; }

        /// <summary>
        /// 目标语言： 网络字符集
        /// </summary>
        public LanguageType TgtLanguage { get; set; }

        /// <summary>
        /// Each item holds one source segment and its matching target; the single language pair
        /// above applies to every item.
        /// </summary>
        public List<CorpusPairContent> Items { get; set; }
    }

    [Serializable]
    public class CorpusPairContent
    {
        /// <summary>
        /// 源语言内容
        /// </summary>
        public string SrcContent { get; set; }

        /// <summary>
        /// 目标语言内容
        /// </summary>
        public string TgtContent { get; set; }
    }
}
