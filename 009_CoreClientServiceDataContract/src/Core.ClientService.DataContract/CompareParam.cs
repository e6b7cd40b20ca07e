/*
 * Serializable compare request carrying a file name, sensitivity and type; ToString shows only
 * FileName, e.g. FileName:a.pdf.
 */
using System;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class CompareParam
    {
        public string FileName { get; set; }
        public int Sensitivity { get; set; }
        public string Type { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileName)}:{FileName}";
        }
    }
}
