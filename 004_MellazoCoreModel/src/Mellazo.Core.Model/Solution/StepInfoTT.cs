using System;
using System.Runtime.Serialization;
using Core.Model;

namespace Core.Model
{
    [Serializable]
    [KnownType(typeof(StepInfo))]
    public class StepInfo<T> : StepInfo where T : Enum
    {
        public StepInfo()
        {
        }

        public StepInfo(StepInfo step)
        {
            Index = step.Index;
            Name = step.Name;
            Percent = step.Percent;
            Child = step.Child == null ? null : new StepInfoT<T>(step.Child);
        }

        public new StepInfoT<T> Child
        {
            get => base.Child == null ? null : new StepInfoT<T>(base.Child);
            set => base.Child = value;
        }
    }
}
