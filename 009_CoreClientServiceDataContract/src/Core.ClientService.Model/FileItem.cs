/*
 * Serializable sentence pairs of a file-library entry. UpdateFileItem carries only the id and a
 * new target text.
 */
using System;
using Core.Model;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 文件库句对
    /// </summary>
    [Serializable]
    public class FileItem
    {
        public ulong Id { get; set; }

        public string SrcContent { get; set; }

        public string TgtContent { get; set; }

        public TranslateEngineType EngineType { get; set; }
    }

    [Serializable]
    public class UpdateFileItem
    {
        public ulong Id { get; set; }

        public string TgtContent { get; set; }
    }
}
