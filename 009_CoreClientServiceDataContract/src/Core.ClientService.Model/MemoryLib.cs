/*
 * A serializable memory library with its id, name and one direction entry per language pair. Each
 * direction entry holds the number of sentence pairs for that pair.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 记忆库
    /// </summary>
    [Serializable]
    public class MemoryLib
    {
        public ulong Id { get; set; }

        public string Name { get; set; }

        public List<MemoryLibDirection> Directions { get; set; }
    }

    /// <summary>
    /// 记忆库中一个语言方向的句对数
    /// </summary>
    [Serializable]
    public class MemoryLibDirection
    {
        public LanguageType SrcLanguageType { get; set; }

        public LanguageType TgtLanguageType { get; set; }

        public int Count { get; set; }
    }
}
