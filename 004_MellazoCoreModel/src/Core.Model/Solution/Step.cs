/*
 * Models a task as a tree of weighted steps whose progress rolls up to the root. Each parent keeps
 * a ProgCounter built from its children's rates. Setting a child's Percent converts it through
 * that counter into the parent's Percent, and this repeats up to the root while CurrentChild
 * records the path taken. Set returns a StepInfo snapshot of that path from the root down. Steps
 * passed to the public add methods are deep-cloned, so the caller's tree is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public class Step
    {
        private ProgCounter _counter;
        private double _percent;

        private Step(int index, string name, double? rate)
        {
            Rate = rate;
            Index = index;
            Name = name;
        }

        public Step()
        {
        }

        public double? Rate { get; private set; }
        public int Index { get; private set; }
        public string Name { get; protected set; }

        public double Percent
        {
            get => _percent;
            // With child rates {20, null, null}, setting child 1 to 50 makes the parent 20 + 0.4 ×
            // 50 = 40, and the parent then updates its own parent in the same way.
            private set
            {
                _percent = value;
                if (Parent != null)
                {
                    Parent.Percent = Parent._counter.Convert(Index, value);
                    Parent.CurrentChild = this;
                }
            }
        }

        public Step this[int index] => Children[index];
        /// <summary>
        /// First throws InvalidOperationException when no child has that name.
        /// </summary>
        public Step this[string name] => Children.First(i => i.Name == name);
        public Step this[Enum name] => this[name.ToString()];

        public Step Root
        {
            get
            {
                var step = this;
                while (true)
                {
                    if (step.Parent == null) return step;
                    step = step.Parent;
                }
            }
        }

        public Step Parent { get; private set; }

        public IReadOnlyList<Step> Children => _children;
        public Step CurrentChild { get; set; }

        public StepInfo Set(StepInfo stepInfo)
        {
            var step = stepInfo;
            var parent = this;
            while (step.Child != null)
            {
                step = step.Child;
                // The walk follows Child indexes starting below this step, so the index of the
                // StepInfo passed in is not used; an index with no matching child throws
                // ArgumentOutOfRangeException.
                parent = parent.Children[step.Index];
            }

            parent.Set(step.Percent);
            return RootToStepInfo();
        }

        public StepInfo Set(double percent = 0)
        {
            Percent = percent;
            // Clearing CurrentChild after the update makes the snapshot end at this step, even if
            // one of its children reported earlier.
            CurrentChild = null;
            return RootToStepInfo();
        }

        public Step Add(string name, double? rate)
        {
            var step = new Step(_children.Count, name, rate);
            InnerAdd(step);
            // The counter is rebuilt after every addition because null rates are recomputed from
            // what is left of 100 across all children.
            ResetCounter();
            return step;
        }

        public void Merge(Step step)
        {
            AddRange(step.DeepClone().Children);
        }

        public void AddRange(IEnumerable<Step> steps)
        {
            foreach (var i in steps)
            {
                InnerAdd(i.DeepClone());
            }

            ResetCounter();
        }


        public void Add(Step step)
        {
            InnerAdd(step.DeepClone());
            ResetCounter();
        }

        public void Add(Step step, double? rate)
        {
            var s = step.DeepClone();
            s.Rate = rate;
            InnerAdd(s);
            ResetCounter();
        }

        public void Link(int index, Step step)
        {
            var singleStep = step.DeepClone();
            // The replacement keeps the slot's rate and name, so the existing counter still
            // matches and is not rebuilt.
            singleStep.Rate = this[index].Rate;
            singleStep.Name = this[index].Name;
            singleStep.Parent = this;
            singleStep.Index = index;
            _children[index] = singleStep;
        }

        public override string ToString()
        {
            return RootToStepInfo().ToString();
        }

        public Step DeepClone()
        {
            // Only index, name, rate and children are copied; Percent, Parent and CurrentChild
            // start empty in the clone.
            var root = new Step(Index, Name, Rate);
            foreach (var i in Children)
            {
                root.Add(i.DeepClone());
            }

            return root;
        }

        private void InnerAdd(Step step)
        {
            step.Parent = this;
            // Index is taken from the position in the list, replacing any index the step carried.
            step.Index = _children.Count;
            _children.Add(step);
        }

        private readonly List<Step> _children = new List<Step>();

        private void ResetCounter()
        {
            var rates = _children.ConvertAll(i => i.Rate);
            _counter = new ProgCounter(rates);
        }

        private StepInfo RootToStepInfo()
        {
            return Root.ToStepInfo();
        }

        private StepInfo ToStepInfo()
        {
            var step = new StepInfo
            {
                Index = Index,
                Name = Name,
                Percent = Percent
            };
            if (CurrentChild != null)
            {
                step.Child = CurrentChild.ToStepInfo();
            }

            return step;
        }
    }

    public class Step<T> : Step where T : Enum
    {
        public Step(params double?[] rates)
        {
            Name = typeof(T).Name;
            var items = InnerHelper.ToEnumList<T>();
            for (var i = 0; i < items.Count; i++)
            {
                // Rates pair with items by position; items beyond the end of rates get null and
                // share the leftover percentage.
                Add(items[i].ToString(), i < rates.Length ? rates[i] : null);
            }
        }

        public Step this[T name] => base[name.ToString()];
    }
}
