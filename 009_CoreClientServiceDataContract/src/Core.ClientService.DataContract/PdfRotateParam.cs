/*
 * Serializable request naming a PDF and a list of page rotations to apply; ToString shows only
 * FileName.
 */
using System;
using System.Collections.Generic;
using Core.Model.PdfConvert;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class PdfRotateParam
    {
        public string FileName { get; set; }
        public List<PdfPageRotate> RotateList { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileName)}:{FileName}";
        }
    }
}
