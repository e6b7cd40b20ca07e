/*
 * Declares two enums that Newtonsoft.Json reads and writes by member name instead of by number.
 */
using Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// Because the JSON carries names such as "Ok_MachineCodeFirstBound", renaming a member changes
    /// the wire format, even if its number stays the same.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LoginOkType
    {
        Ok = 0,
        Ok_MachineCodeFirstBound = 1
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum LoginApp
    {
        TELBEZO = 0,
        TELBEZO_LSPs = 1,
        TELBEZO_MiAE = 2,
        Convertor = 3,
    }
}
