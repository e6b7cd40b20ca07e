/*
 * Runs an action only when a bool is true (TrueAction) or only when it is false (FalseAction), and
 * returns the same bool so both can be chained, as in ok.TrueAction(a).FalseAction(b).
 */
using System;

namespace Client.Common.Extessions
{
    public static class BoolExtessions
    {
        public static bool TrueAction(this bool value, Action action)
        {
            if (value)
            {
                action();
            }
            return value;
        }

        public static bool FalseAction(this bool value, Action action)
        {
            if (!value)
            {
                action();
            }
            return value;
        }
    }
}
