using System;
using System.IO;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class FileResult
    {
        public string TgtFileName { get; set; }
        [field: NonSerialized] 
        public Stream Stream { get; set; }
    }
}
