/*
 * Bindable theme with its palettes, the view-model side of StyleToColor.
 */
using Prism.Mvvm;
using System.Collections.Generic;

namespace Client.MapModels
{
    /// <summary>
    /// 主题与其配色
    /// </summary>
    public class StyleToColorVModel : BindableBase
    {
        private string _StyleName;
        public string StyleName { get { return _StyleName; } set { SetProperty(ref _StyleName, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }

        /// <summary>
        /// A plain List, so adding or removing palettes raises no collection notification; only
        /// assigning a new list does.
        /// </summary>
        private List<PaletteModelVModel> _ColorNames;
        public List<PaletteModelVModel> ColorNames { get { return _ColorNames; } set { SetProperty(ref _ColorNames, value); } }
    }
}
