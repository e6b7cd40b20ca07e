/*
 * Serializable memory sentence pairs. MemoryItem is a stored pair with its languages and creation
 * time. MemoryItemForAdd has only the two texts for a new pair.
 */
using System;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 记忆库句对
    /// </summary>
    [Serializable]
    public class MemoryItem
    {
        public ulong Id { get; set; }

        public string SrcContent { get; set; }

        public string TgtContent { get; set; }

        public LanguageType SrcLanguageType { get; set; }

        public LanguageType TgtLanguageType { get; set; }

        public DateTimeOffset CreateTime { get; set; }
    }

    [Serializable]
    public class MemoryItemForAdd
    {
        public string SrcContent { get; set; }

        public string TgtContent { get; set; }
    }
}
