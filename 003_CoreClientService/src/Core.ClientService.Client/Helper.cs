/*
 * Runs an optional typed step callback: it converts the untyped StepInfo with To<T>() and awaits
 * it. A null callback does nothing.
 */
using Core.Model;
using System;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Core.ClientService.Client
{
    internal static class Helper
    {
        public static async Task InvokeStep<T>(this Func<StepInfo<T>, Task> func, StepInfo step) where T : Enum
        {
            if (func == null)
            {
                return;
            }

            await func(step.To<T>());
        }
    }
}
