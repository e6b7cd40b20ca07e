/*
 * Serializable import request pairing a memory library id with an input file; ToString gives the
 * file name or empty.
 */
using System;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class ImportMemoryLibParam
    {
        public ulong MemoryLibId { get; set; }
        public string InputFileName { get; set; }

        public override string ToString()
        {
            return InputFileName ?? "";
        }
    }
}
