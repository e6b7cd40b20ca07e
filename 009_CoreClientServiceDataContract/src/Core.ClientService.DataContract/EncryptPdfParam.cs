/*
 * Serializable request to encrypt a PDF with open and modify passwords; ToString shows only
 * FileName, so neither password appears.
 */
using System;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class EncryptPdfParam
    {
        public string FileName { get; set; }
        public string OpenPwd { get; set; }
        public string ModifyPwd { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileName)}:{FileName}";
        }
    }
}
