/*
 * Holds the bindable state for a control-preview screen. The constructor seeds Models with one
 * TextBlockModel and one ButtonModel, while ColorModel, ColorModels and Themes stay null until
 * something assigns them. ColorModel pairs a name with a checkable flag.
 */
using Client.Common.ViewModel;
using Client.MapModels;
using Client.Modules.LoginV2.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Client.Modules.LoginV2.ViewModels
{
    public class CreateUIViewModel : ViewModelBase
    {
        private ObservableCollection<ControlModel> _models;

        public ObservableCollection<ControlModel> Models
        {
            get { return _models; }
            set
            {
                _models = value;
                RaisePropertyChanged("Models");
            }
        }

        private ColorModel _ColorModel;

        public ColorModel ColorModel
        {
            get { return _ColorModel; }
            set
            {
                _ColorModel = value;
                RaisePropertyChanged("ColorModel");
            }
        }

        private ObservableCollection<ColorModel> _colorModels;

        public ObservableCollection<ColorModel> ColorModels
        {
            get { return _colorModels; }
            set { _colorModels = value; RaisePropertyChanged("ColorModels"); }
        }

        public List<StyleToColor> Themes { get; set; }
        public RelayCommand ThemeChangedCommand { get; set; }

        public CreateUIViewModel()
        {
            // Items are gathered in a local collection and then copied, so Models is assigned once
            // through its setter and raises a single "Models" change rather than being filled item
            // by item after binding.
            ObservableCollection<ControlModel> models = new ObservableCollection<ControlModel>();
            models.Add(new TextBlockModel { Name = "TextBlock" });

            models.Add(new ButtonModel { Name = "Button" });


            Models = new ObservableCollection<ControlModel>(models);

            ThemeChangedCommand = new RelayCommand((obj) =>
            {

            });

        }
    }

    public class ColorModel : ViewModelBase
    {
        private bool _checked;

        /// <summary>
        /// Only Checked raises a change notification; Name is a plain auto-property, so changing it
        /// after binding does not raise a change.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                RaisePropertyChanged("Checked");
            }
        }
        public string Name { get; set; }
    }
}
