/*
 * Bindable color scheme entry: name, path, core color string, checked state and whether it is
 * user-defined. ExtendStyleToColorMapper copies all five properties to and from PaletteModel.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 配色
    /// </summary>
    public class PaletteModelVModel : BindableBase
    {
        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _Path;
        public string Path { get { return _Path; } set { SetProperty(ref _Path, value); } }

        /// <summary>
        /// Kept as a string; no parsing into a color happens here.
        /// </summary>
        private string _CoreColor;
        public string CoreColor { get { return _CoreColor; } set { SetProperty(ref _CoreColor, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }

        private bool _IsCustom;
        public bool IsCustom { get { return _IsCustom; } set { SetProperty(ref _IsCustom, value); } }
    }
}
