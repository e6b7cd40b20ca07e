/*
 * Splits 0–100 overall progress into consecutive segments, one per stage, and maps a stage's own
 * 0–100 percent onto the overall scale. The constructor fixes each segment's width, and Convert
 * adds the widths of earlier stages to the scaled share of the current one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public class ProgCounter
    {
        public ProgCounter(IEnumerable<double> rates) : this(rates.ToList().ConvertAll(i => (double?) i))
        {
        }

        private readonly List<double> _rate = new List<double>();

        public ProgCounter(IEnumerable<double?> rates)
        {
            var list = rates.ToList();
            var withRate = list.FindAll(i => i.HasValue);
            var used = withRate.Sum().Value;
            var left = 100 - used;
            var missing = list.Count - withRate.Count;
            // Stages without a rate share what remains of 100 equally: rates {20, null, null} give
            // used 20, left 80 and missing 2, so each null becomes 40.
            var nullRate = left / missing;
            _rate.AddRange(list.ConvertAll(i => i ?? nullRate));
        }

        public double Convert(int index, double percent)
        {
            var last = 0.0;
            for (var i = 0; i < index; i++)
            {
                last += _rate[i];
            }

            var rate = _rate[index] / 100;
            var progress = rate * percent;
            var result = last + progress;
            // With widths {20, 40, 40}, Convert(1, 50) gives 20 + 0.4 × 50 = 40, and any result
            // above 100 is capped.
            if (result > 100) result = 100;
            return result;
        }

        public static ProgCounter CreateProgCounter(int count)
        {
            double rate = 100.0 / count;
            var list = new List<double>();
            for (var i = 0; i < count; i++)
            {
                list.Add(rate);
            }

            return new ProgCounter(list);
        }
    }
}
