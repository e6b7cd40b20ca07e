/*
 * Serializable file result; FileName reads and writes TgtFileName, and the Stream's backing field
 * is skipped by serialization.
 */
using System;
using System.IO;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class FileResult
    {
        public string TgtFileName { get; set; }
        public string FileName { get => TgtFileName; set => TgtFileName = value; }
        [field: NonSerialized] 
        public Stream Stream { get; set; }
    }
}
