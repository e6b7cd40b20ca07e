/*
 * Builds progress callbacks for sequential sub-tasks, each forwarding to one outer callback after
 * mapping its own 0–100 value into its slice.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core.Model
{
    public class ProgFunc
    {
        private readonly Func<double, Task> _outProgCallback;

        private readonly List<(Func<double, Task> Func, double Rate)> _callbacks =
            new List<(Func<double, Task> progFunc, double rate)>();

        public ProgFunc(Func<double, Task> outProgCallback)
        {
            _outProgCallback = outProgCallback;
        }

        public Func<double, Task> CreateProgCallback(double rate)
        {
            // The slice's offset is the sum of the rates of callbacks created earlier, so creation
            // order decides placement: with rates 30 then 70, the second callback reporting 50
            // sends 30 + 35 = 65.
            var lastProgress = 0.0;
            _callbacks.ForEach(i => { lastProgress += i.Rate; });
            async Task Hook(double i)
            {
                var currentRate = (rate / 100);
                var v = i * currentRate;
                var percent = lastProgress + v;
                await _outProgCallback(percent);
            }

            _callbacks.Add((Hook, rate));
            return Hook;
        }
    }
}
