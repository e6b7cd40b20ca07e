/*
 * Serializable snapshot of a progress path: each node holds a step's index, name and percent, and
 * Child links to the next step down the active path.
 */
using System;

namespace Core.Model
{
    [Serializable]
    public class StepInfo
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public double Percent { get; set; }
        public StepInfo Child { get; set; }

        public StepInfo<T> To<T>() where T : Enum
        {
            return new StepInfo<T>(this);
        }

        public StepInfo GetLeaf()
        {
            var step = this;
            while (true)
            {
                if (step.Child == null) return step;
                step = step.Child;
            }
        }

        public override string ToString()
        {
            // Example output: "[1]Upload:40.00", or "[1]40.00" when there is no name; the child's
            // text follows after ", ".
            var text = string.IsNullOrEmpty(Name)
                ? string.Format("[{0}]{1:N2}", Index, Percent)
                : string.Format("[{0}]{1}:{2:N2}", Index, Name, Percent);
            if (Child != null)
            {
                text = text + ", " + Child;
            }

            return text;
        }
    }
}
