/*
 * A serializable file-library entry: id, name, file type, source and target languages,
 * sentence-pair count and creation time.
 */
using System;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 文件库（历史文件）
    /// </summary>
    [Serializable]
    public class File
    {
        public ulong Id { get; set; }

        public string Name { get; set; }

        public FileType FileType { get; set; }

        public LanguageType SrcLanguageType { get; set; }

        public LanguageType TgtLanguageType { get; set; }

        public int MemoryCount { get; set; }

        public DateTimeOffset CreateTime { get; set; }
    }
}
