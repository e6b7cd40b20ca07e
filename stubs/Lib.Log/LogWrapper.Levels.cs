// Stand-in for the maker's Lib.Log: the LogWrapper constructor that also takes the file and console level ranges.
using Microsoft.Extensions.Logging;

namespace Lib.Log
{
    public partial class LogWrapper
    {
        public LogWrapper(string name, bool async, LogLevel fileMinLevel, LogLevel fileMaxLevel, LogLevel consoleMinLevel, LogLevel consoleMaxLevel)
            : this(name, async)
        {
        }
    }
}
