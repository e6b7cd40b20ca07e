/*
 * A StepInfo node that exposes Name as the enum T while the base class stores it as a string.
 */
using System;
using System.Runtime.Serialization;
using Core.Model;

namespace Core.Model
{
    [Serializable]
    [KnownType(typeof(StepInfo))]
    public class StepInfoT<T> : StepInfo where T : Enum
    {
        public StepInfoT()
        {
        }

        public new T Name
        {
            get => InnerHelper.ToEnumFromName<T>(base.Name);
            set => base.Name = value.ToString();
        }

        public StepInfoT(StepInfo step)
        {
            Index = step.Index;
            Name = InnerHelper
                .ToEnumFromName<T>(step.Name);
            Percent = step.Percent;
            // Child is copied as the same reference, with no conversion.
            Child = step.Child;
        }
    }
}
