/*
 * VersionModel starts with EnabledAni true and an empty rather than null dictionary; ProcessInfo
 * pairs an ID with a type and extension string.
 */
using System.Collections.Generic;

namespace Client.EntityModels.Login
{
    public class VersionModel
    {
        public string UILanguage { get; set; }
        public bool EnabledAni { get; set; } = true;
        public Dictionary<string, int> DVersionToGuids { get; set; } = new Dictionary<string, int>();
    }

    public class ProcessInfo
    {
        public int ID { get; set; }
        public string DominType { get; set; }
        public string ExtendInfo { get; set; }
    }
}
