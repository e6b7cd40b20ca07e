/*
 * Serializable request naming a file to turn into PDF; ToString prints it as FileName:value.
 */
using System;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class ToPdfParam
    {
        public string FileName { get; set; }
        public override string ToString()
        {
            return $"{nameof(FileName)}:{FileName}";
        }
    }
}
