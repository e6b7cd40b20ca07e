/*
 * Serializable request naming a PDF and a list of page numbers to extract; ToString shows only
 * FileName, not the pages.
 */
using System;
using System.Collections.Generic;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class ExtractPdfParam
    {
        public string FileName { get; set; }
        public List<int> PageNumList { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileName)}:{FileName}";
        }
    }
}
