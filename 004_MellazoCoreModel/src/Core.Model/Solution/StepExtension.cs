/*
 * Extension methods that update one step in a tree, turn the root snapshot into a StepInfo<T>,
 * await the given callback with it when the callback is not null, and return that snapshot.
 */
using System;
using System.Threading.Tasks;

namespace Core.Model
{
    public static class StepExtension
    {
        public static async Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, int index,
            StepInfo stepInfo)
            where T : Enum
        {
            // The StepInfo is walked from the children of the step at this position, not from the
            // root.
            var si = step[index].Set(stepInfo).To<T>();
            if (func == null) return si;
            await func(si);
            return si;
        }

        public static async Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, T stepEnum,
            StepInfo stepInfo)
            where T : Enum
        {
            var si = step[stepEnum].Set(stepInfo).To<T>();
            if (func == null) return si;
            await func(si);
            return si;
        }

        public static async Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, T stepEnum,
            double percent) where T : Enum
        {
            var si = step[stepEnum].Set(percent).To<T>();
            if (func == null) return si;
            await func(si);
            return si;
        }

        public static Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, T stepEnum)
            where T : Enum
        {
            // Reports the start of the step by setting its percent to 0.
            return func.SetAsync(step, stepEnum, 0);
        }
    }
}
