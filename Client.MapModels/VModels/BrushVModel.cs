/*
 * Bindable brush entry with Name and Value strings and an Index; each setter goes through Prism's
 * SetProperty, which raises PropertyChanged only when the value changes.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 画刷
    /// </summary>
    public class BrushVModel : BindableBase
    {
        /// <summary>
        /// The brush mapper does not copy Index, so the caller sets it.
        /// </summary>
        private int _Index;
        public int Index { get { return _Index; } set { SetProperty(ref _Index, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _Value;
        public string Value { get { return _Value; } set { SetProperty(ref _Value, value); } }
    }
}
