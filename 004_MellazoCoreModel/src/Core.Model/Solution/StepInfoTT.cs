/*
 * A StepInfo that exposes its name as the enum Step and returns its child node as StepInfoT<T>.
 */
using System;
using System.Runtime.Serialization;
using Core.Model;

namespace Core.Model
{
    [Serializable]
    [KnownType(typeof(StepInfo))]
    public class StepInfo<T> : StepInfo, IDisposable where T : Enum
    {
        public StepInfo()
        {
        }

        public StepInfo(T step, double percent)
        {
            Name = step.ToString();
            Percent = percent;
        }

        public StepInfo(StepInfo step)
        {
            Index = step.Index;
            Name = step.Name;
            Percent = step.Percent;
            Child = step.Child == null ? null : new StepInfoT<T>(step.Child);
        }

        public T Step => InnerHelper.ToEnumFromName<T>(Name);

        public new StepInfoT<T> Child
        {
            // Each read builds a new wrapper around the stored child, so changing the returned
            // object's index, name or percent leaves the stored child unchanged.
            get => base.Child == null ? null : new StepInfoT<T>(base.Child);
            set => base.Child = value;
        }

        public void Dispose()
        {
        }
    }
}
